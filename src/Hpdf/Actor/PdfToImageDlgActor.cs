/*
 * Shows the PDF conversion dialog preset to PNG output and disposes it once it closes; Run returns
 * true in every case.
 */
using System;
using Talretec.Controls;

namespace Hpdf.Actor
{
    using Hpdf.Dialogs;

    class PdfToImageDlgActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {

            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = PdfToX.Format.png;
                dlg.ShowDialog();

            }



            return true;
        }
        #region IDisposable 멤버

        /// <summary>
        /// Holds no resources; the dialog's lifetime ends inside Run.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
