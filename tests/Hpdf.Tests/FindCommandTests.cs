using Hpdf.Actor;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hpdf.Tests
{
    public class FindCommandTests
    {
        private class Find : FindDlgActor
        {
            public IParameterSetConverter Converter()
            {
                return OnCreateParameterSetConverter();
            }
        }

        [Fact]
        public void FindDlg_ShowsTheEngineFindTextAndOptionsAndWritesNothingBack()
        {
            TalretecParameterSet engineSet = new TalretecParameterSet(5);
            engineSet.SetString(512, "needle");
            engineSet.SetInt(513, 5, 1);
            engineSet.SetInt(514, 5, 1);
            IParameterSetConverter converter = new Find().Converter();

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal("needle", dlgSet.GetString(0));
            Assert.Equal(1, dlgSet.GetInt(1));
            Assert.Equal(1, dlgSet.GetInt(3));
            Assert.False(dlgSet.ItemExist(2));

            Assert.False(converter.ToEngineSet(dlgSet).ItemExist(512));
        }
    }
}
