/*
 * Enables the save widget only for an open document whose status is MODIFIED or NEW. It disables
 * the widget for any other status or when no document is open. With no current frame, the widget
 * is left as it was.
 */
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

            // The status is read before the open check, so GetDocStatus is called even when no
            // document is open.
            DocStatus pdfDocStatus = (DocStatus)frame.DocumentProxy.GetDocStatus();
            if (frame.DocumentProxy.IsOpened())
            {
                if (pdfDocStatus == DocStatus.MODIFIED || pdfDocStatus == DocStatus.NEW)
                    widget.IsEnabled = true;
                else
                    widget.IsEnabled = false;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }
}
