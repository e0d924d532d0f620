/*
 * Opens the conversion dialog preset to PNG for the pages chosen in the thumbnail view. The
 * selected range is passed straight to HpdfProperties.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

using static Hpdf.PdfToX;
using Hpdf.Dialogs;

namespace Hpdf.Actor
{
    class PdfSelPageToImageDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;

            // False only when there is no current frame.
            if (frame == null)
                return false;

            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = Format.png;

                // Already a range string, so it needs no HpdfRangeUtil step.
                string pageRange = frame.ThumbnailView.SelectedRange;

                HpdfProperties props = HpdfProperties.GetCurrentDocProperties(pageRange, dlg.DefaultFormat);

                if (props != null)
                    dlg.SourcePropertiesList.Add(props);

                dlg.ShowDialog();
            }
            
            // Returns true whatever the dialog returned.
            return true;
        }
    }
}
