using Talretec.Controls;
using Talretec.Office.Dlg;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class DocInfoDlgActor : HpdfDlgActor
    {
        #region overriden from HpdfDlgActor
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(
                2, 1,
                514, 1,
                false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                3, 1,
                515, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                7, 1,
                517, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                8, 1,
                518, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                9, 1,
                519, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                10, 1,
                520, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                11, 1,
                521, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                12, 1,
                522, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                13, 1,
                523, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                14, 1,
                524, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                15, 5,
                526, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                16, 5,
                527, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                17, 5,
                528, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                18, 5,
                529, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                19, 5,
                530, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                20, 5,
                531, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                21, 5,
                532, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                22, 5,
                533, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            return converter;
        }
        #endregion
    }
}
