/*
 * Enables the widget only while the core app reports a valid license. On becoming visible, it
 * collapses the widget unless the product profile needs user configuration. Both methods cast the
 * widget to View, so the widget must be a View or derive from one.
 */
using Hpdf;
using Hpdf.Define;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using static Talretec.Controls.AttrType;

namespace Hpdf.Updater
{
    class UserConfigDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!HpdfApp.Instance.CoreApp.IsLicenseValid())
                ((Talretec.Controls.Views.View)widget).IsEnabled = false;
            else
                ((Talretec.Controls.Views.View)widget).IsEnabled = true;
        }

        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedUserConfig())
                ((Talretec.Controls.Views.View)widget).Visibility = Visibility.Collapsed;
            else
                ((Talretec.Controls.Views.View)widget).Visibility = Visibility.Visible;
        }
    }
}
