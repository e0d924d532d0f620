/*
 * Opens the batch conversion dialog with DOCX preselected and no page list, requiring only an
 * active frame. It returns true after the dialog closes.
 */
using System;
using Talretec.Controls;

namespace Hpdf.Actor
{
    using Hpdf.Dialogs;

    class ConvertPDFToOfficeDlgActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;


            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.docx;
                // ShowDialog blocks until the dialog closes, and the using block then disposes it.
                dlg.ShowDialog();
            }

            return true;
        }
        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
