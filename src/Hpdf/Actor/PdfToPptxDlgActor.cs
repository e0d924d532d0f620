/*
 * Shows the PDF conversion dialog with PPTX as its default format, disposing it afterwards; Run
 * always reports success.
 */
using System;
using Talretec.Controls;

namespace Hpdf.Actor
{
    using Hpdf.Dialogs;

    class PdfToPptxDlgActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = PdfToX.Format.pptx;
                dlg.ShowDialog();
            }
            return true;
        }
        #region IDisposable 멤버

        /// <summary>
        /// Empty because the dialog is already disposed within Run.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
