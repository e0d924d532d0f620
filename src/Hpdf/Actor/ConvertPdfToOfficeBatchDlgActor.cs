using Talretec.Controls;
using Talretec.Controls.Presentations.Xaml;
using Talretec.Controls.Widgets;

namespace Hpdf.Actor
{
    class ConvertPdfToOfficeBatchDlgActor : HpdfDlgActor
    {
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            Talretec.Office.Dlg.ParameterSetConverter converter =
                new Talretec.Office.Dlg.ParameterSetConverter(0, this.SetId);

            converter.Add(0, 5, 512, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(1, 1, 513, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(2, 1, 514, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(3, 1, 515, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(4, 5, 516, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(5, 5, 517, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(6, 5, 518, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(7, 5, 519, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(8, 5, 520, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(9, 5, 521, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(10, 5, 522, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(11, 1, 523, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);

            return converter;

        }

    }
}
