/*
 * Checks the find dialog's converter. The engine's find text, option and direction appear at
 * dialog positions 0, 1 and 3, position 2 stays unset, and converting the dialog set back yields
 * no find text, so the dialog writes nothing to the engine.
 */
using Hpdf.Actor;
using Hpdf.Define;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hpdf.Tests
{
    public class FindCommandTests
    {
        /// <summary>
        /// Exists only to expose the protected converter factory.
        /// </summary>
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
            TalretecParameterSet engineSet = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_FINDREPLACE);
            engineSet.SetString((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_FIND_TEXT, "needle");
            engineSet.SetInt((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_OPTION, (int)ASC_TYPE.INT32, 1);
            engineSet.SetInt((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_DIRECTION, (int)ASC_TYPE.INT32, 1);
            IParameterSetConverter converter = new Find().Converter();

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal("needle", dlgSet.GetString(0));
            Assert.Equal(1, dlgSet.GetInt(1));
            Assert.Equal(1, dlgSet.GetInt(3));
            Assert.False(dlgSet.ItemExist(2));

            Assert.False(converter.ToEngineSet(dlgSet).ItemExist((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_FIND_TEXT));
        }
    }
}
