using Hpdf;
using Hpdf.Define;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.AttrType;

namespace Hpdf.Updater
{
    class UserConfigDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!HpdfApp.Instance.CoreApp.IsLicenseValid())
                ((View)widget).IsEnabled = false;
            else
                ((View)widget).IsEnabled = true;
        }

        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedUserConfig())
                ((View)widget).Visibility = Visibility.Collapsed;
            else
                ((View)widget).Visibility = Visibility.Visible;
        }
    }
}
