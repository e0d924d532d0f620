/*
 * Refreshes the strikeout tool widget. It disables the widget without a valid license, otherwise
 * checks it exactly when the marker's annotation tool mode is 9.
 */
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
    class CreateAnnotStrikeoutUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame? frame = HpdfApp.Instance.Current;
            if (frame is null)
                return;

            // An invalid license returns before the checked state is touched.
            if (!HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = false;
                return;
            }

            if (frame.MarkerProxy.GetAnnotToolMode() == 9)
            {
                if (widget is Button)
                    (widget as Button)!.IsChecked = true;

                if (widget is MenuItemBase)
                    (widget as MenuItemBase)!.IsChecked = true;
            }
            else
            {
                if (widget is Button)
                    (widget as Button)!.IsChecked = false;

                if (widget is MenuItemBase)
                    (widget as MenuItemBase)!.IsChecked = false;
            }
        }
    }
}
