/*
 * Opens the batch conversion dialog with HTML preselected and no page list, requiring only an
 * active frame. It returns true once the dialog has closed.
 */
using System;

namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Hpdf.Dialogs;

    class SendBrowserDlgActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            // Returning false here tells the caller that no dialog was shown.
            if (frame == null) return false;

            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.html;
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
