/*
 * Sets a title-bar button's caption to the account name when a session is found for the drive URL,
 * or to the IDS_SignIn string otherwise. It shows or hides the button based on a NetfficeUtil
 * visibility check. Update overrides the public entry point, runs the base logic first and then
 * sets the caption. The proxy it queries is created lazily and reused for the life of this
 * updater.
 */
using System.Windows.Media;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hpdf.Controls;


namespace Hpdf.Updater
{
    class TalretecSpaceTitlebarButtonUpdater : HpdfUpdater
    {
        private TalretecOfficeModule.NetfficeUtilProxy netfficeUtilProxy;
        /// <summary>
        /// Creates the proxy on first access and returns the same instance afterwards.
        /// </summary>
        private TalretecOfficeModule.NetfficeUtilProxy NetfficeUtilProxy
        {
            get
            {
                if(netfficeUtilProxy == null)
                    netfficeUtilProxy = new TalretecOfficeModule.NetfficeUtilProxy();
                return netfficeUtilProxy;
            }
        }
        
        public override void Update(Widget widget, int flag)
        {
            base.Update(widget, flag);

            if(widget == null)
                return;

            Talretec.Controls.Widgets.Button button = widget as Button;

            // 가상드라이버 Url을 찾아서 Netfficedrive가 있는면 사용자 이름을 한쇼스페이스 버튼에 출력한다.

            if(NetfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                button.Caption = NetfficeUtilProxy.GetAccountName();
                button.FontColor = Color.FromRgb(51, 51, 51);
            }
            else
            {
                // This branch leaves FontColor unchanged, so a color set by the other branch stays
                // in place.
                button.Caption = HpdfApp.ControlEngine.StringManager.GetString("IDS_SignIn");
            }
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // The widget is Collapsed when the check fails and Visible otherwise; base.OnVisible
            // runs before either.
            if (!NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework))
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Collapsed;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }
    }
}
