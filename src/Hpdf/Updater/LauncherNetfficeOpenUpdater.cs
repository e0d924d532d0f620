/*
 * Shows the widget when the product profile reports NeedNetffice and hides it otherwise; nothing
 * else about the widget is changed.
 */
namespace Hpdf.Updater
{
    class LauncherNetfficeOpenUpdater : HpdfUpdater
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
    }
}
