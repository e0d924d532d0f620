/*
 * Shows the PDF conversion dialog with DOCX as default format, disposing it afterwards; Run
 * returns true whatever the dialog's outcome.
 */
using System;

namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Hpdf.Dialogs;

    class PdfToDocxDlgActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = PdfToX.Format.docx;
                dlg.ShowDialog();
            }

            return true;
        }
        #region IDisposable 멤버

        /// <summary>
        /// Nothing to release; the dialog is disposed within Run.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
