/*
 * Shows the widget only when the product profile needs language configuration and IsVisible allows
 * it. IsVisible returns false when the DisableOnlineService option is set, or when TFOffice and
 * LightSize are both set; otherwise it returns true.
 */
namespace Hpdf.Updater
{
    class OfficeHoneyPotUpdater : HpdfUpdater, Talretec.Controls.IOptionalVisibility
    {
        public bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget.Engine.Framework.IsOption("DisableOnlineService")
                || (widget.Engine.Framework.IsOption("TFOffice")
                 && widget.Engine.Framework.IsOption("LightSize")))
            {
                return false;
            }
            return true;
        }

        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (!(HpdfApp.ProductProfile.NeedLanguageConfig()) || !IsVisible(widget))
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
