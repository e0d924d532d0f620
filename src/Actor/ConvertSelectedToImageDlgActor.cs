using Talretec.Controls;
using Talretec.Controls.Views;

using PdfToX;
using Hpdf.Dialogs;

namespace Hpdf.Actor
{
    class ConvertSelectedToImageDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;

            if (frame == null)
                return false;

            using (HpdfConvertPdfToXDialog dlg = new HpdfConvertPdfToXDialog(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = Format.png;

                string pageRange = frame.ThumbnailView.SelectedRange;

                HpdfProperties props = HpdfProperties.GetCurrentDocProperties(pageRange, dlg.DefaultFormat);

                if (props != null)
                    dlg.SourcePropertiesList.Add(props);

                dlg.ShowDialog();
            }
            
            return true;
        }
    }
}
