using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
    /// <summary>
    /// 런처의 "시작할 때 보이지 않기" 확인란: IsStartLauncherActor가 바꾸는 저장된 설정을 보인다.
    /// </summary>
    class IsStartLauncherUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Check check = widget as Check;
            // Only a Check widget receives the stored value; any other widget is left as it is.
            if (check != null)
                check.IsChecked = ((RecentManager)HpdfApp.RecentManager).GetLauncherDontShowAgain(HpdfApp.PathManager.AppName);
        }
    }
}
