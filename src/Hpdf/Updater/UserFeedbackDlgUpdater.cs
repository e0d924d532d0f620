/*
 * Shows the widget unless the DisableOnlineService or TFOffice option is set. TFOffice alone is
 * enough to hide it, with no LightSize check, and the product profile is not consulted.
 */
namespace Hpdf.Updater
{
    class UserFeedbackDlgUpdater : HpdfUpdater, Talretec.Controls.IOptionalVisibility
    {
        public bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget.Engine.Framework.IsOption("DisableOnlineService") || widget.Engine.Framework.IsOption("TFOffice"))
            {
                return false;
            }
            return true;
        }

        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (IsVisible(widget))
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            }
        }
    }
}
