using System;
using Talretec.Controls;

namespace Hpdf.Actor
{
    using Hpdf.Dialogs;

    class PdfToPptxActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.pptx;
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
