using System;

namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Hpdf.Dialogs;

    class PdfToDocxActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.docx;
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
