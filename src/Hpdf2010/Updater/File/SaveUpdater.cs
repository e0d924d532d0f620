using Hpdf;
using Hpdf.Define;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hpdf.Updater
{
    class SaveUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {        
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            DocStatus pdfDocStatus = frame.DocumentProxy.GetDocStatus();
            if (frame.DocumentProxy.IsOpened())
            {
                if (pdfDocStatus == DocStatus.MODIFIED || pdfDocStatus == DocStatus.NEW)
                    ((View)widget).IsEnabled = true;
                else
                    ((View)widget).IsEnabled = false;
            }
            else
            {
                ((View)widget).IsEnabled = false;
            }
        }
    }
}
