/*
 * Enables the widget only when the current frame has an open document and its user access
 * permission for printing returns true; otherwise it disables the widget. With no current frame,
 * the widget is left unchanged.
 */
using Hpdf;
using Hpdf.Define;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hpdf.Updater
{
    class PrintSelectedDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.DocumentProxy.IsOpened() && frame.DocumentProxy.GetUserAccessPermission((int)PermissionCategory.PERMISSION_PRINT) == true)
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }
}
