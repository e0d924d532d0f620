/*
 * Opens the conversion dialog preset to DOCX for the pages selected in the thumbnail view. The
 * range string is taken from the thumbnail selection as is.
 */
using Talretec.Controls;

using static Hpdf.PdfToX;
using Hpdf.Dialogs;
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
    class PdfSelPageToFileDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;

            // Only a missing frame stops the action here.
            if (frame == null)
                return false;

            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = Format.docx;

                // Used unchanged, with no conversion from indexes.
                string pageRange = frame.ThumbnailView.SelectedRange;

                HpdfProperties props = HpdfProperties.GetCurrentDocProperties(pageRange, dlg.DefaultFormat);

                if (props != null)
                    dlg.SourcePropertiesList.Add(props);

                dlg.ShowDialog();
            }

            // Returns true regardless of the dialog result.
            return true;
        }
    }
}
