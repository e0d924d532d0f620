/*
 * Shows the widget only when the product profile reports NeedNetffice. It enables the widget only
 * while the current frame's launcher is not loading an application and the core app's license
 * check passes.
 */
namespace Hpdf.Updater
{
    class LauncherNetfficeSaveUpdater : HpdfUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (!(HpdfApp.ProductProfile.NeedNetffice()))
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            }
            else
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // Both conditions are read fresh on each call.
            widget.IsEnabled = !HpdfApp.FrameManager.CurrentFrame.Launcher.IsAppLoading && HpdfApp.Instance.CoreApp.IsLicenseValid();
        }
    }
}
