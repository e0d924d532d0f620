/*
 * Sets the visibility, caption, image and enabled state of the Netffice account, language,
 * recent-file, online-connect and document-auth commands. The Netffice commands are shown only
 * when the product profile needs Netffice. Their captions and images come from a NetfficeUtilProxy
 * created afresh on each update and are resolved through the string and image managers. The three
 * document-auth updaters share one check: with an open document and a valid licence, they read an
 * auth id from the document's app data. Registration is enabled only while that id is empty, and
 * update and history only once it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Talretec.Controls.AttrType;

namespace Hpdf.Updater
{
    internal class LoadNetfficeDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedNetffice())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            // The default caption is replaced by the custom-Netffice caption when IsCustomNetffice
            // returns true. The caption is rewritten on every update, so it follows any change in
            // that result.
            string p_CaptionID = "IDS_LoadNetfficeDlg";

            TalretecOfficeModule.NetfficeUtilProxy netfficeUtil = new TalretecOfficeModule.NetfficeUtilProxy();
            if (netfficeUtil.IsCustomNetffice())
            {
                p_CaptionID = "IDS_OPEN_NETFFICE_EDU";
            }
            
            if (!string.IsNullOrEmpty(p_CaptionID))
            {
                button.Caption = HpdfApp.ControlEngine.StringManager.GetString(p_CaptionID);
            }
        }
    }

    internal class LogInNetfficeUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedNetffice())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            TalretecOfficeModule.NetfficeUtilProxy netfficeUtil = new TalretecOfficeModule.NetfficeUtilProxy();
            string p_CaptionID = string.Empty;
            // A single session lookup drives both the caption and the image. There are four
            // captions, chosen by custom versus standard Netffice and session versus no session,
            // but only two images, chosen by the session alone.
            bool hasSession = netfficeUtil.FindSessionByNetfficeDriveUrl();
            
            if(netfficeUtil.IsCustomNetffice())
            {
                if (hasSession)
                {
                    p_CaptionID = "IDS_LOGOUT_NETFFICE_EDU";
                }
                else
                {
                    p_CaptionID = "IDS_LOGIN_NETFFICE_EDU";
                }
            }
            else if (hasSession)
            {
                p_CaptionID = "IDS_LogOutNetffice";
            }
            else
            {
                p_CaptionID = "IDS_LogInNetffice";
            }
            if (hasSession)
            {
                button.Image = HpdfApp.ImageManager.GetImage("sm_logoutnetffice.png");
            }
            else
            {
                button.Image = HpdfApp.ImageManager.GetImage("sm_loginnetffice.png");
            }


            if (!string.IsNullOrEmpty(p_CaptionID))
            {
                button.Caption = HpdfApp.ControlEngine.StringManager.GetString(p_CaptionID);
            }
        }
    }

    internal class NetfficeAccountDlgUpdater : HpdfUpdater
    {
    }

    internal class LanguageDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Visibility and enablement both follow NeedLanguageConfig, so the command is either
            // shown and enabled or collapsed and disabled.
            if (HpdfApp.ProductProfile.NeedLanguageConfig())
            {
                widget.Visibility = Visibility.Visible;
            }
            else
            {
                widget.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HpdfApp.ProductProfile.NeedLanguageConfig())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class DeleteNonFileUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null && widget is MenuItemBase)
                return;

            bool use_OtherApp_RecentFile = widget.Engine.FrameSite.UseOtherAppRecentFileList;
            // When other applications' recent files are used, null is passed as the app name;
            // otherwise the list is requested for this application's AppName.
            IList<Talretec.Controls.Manager.RecentFileData> xList = use_OtherApp_RecentFile ? widget.Engine.RecentManager.GetRecentFileListInfos(null)
                                                                              : widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName);

            // The command is enabled only when the chosen list has at least one entry.
            widget.IsEnabled = (0 < xList.Count);
        }
    }

    internal class NetfficeSeparatorUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedNetffice())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }
    }

    internal class MellevanConnectDlgUpdater : HpdfUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // Visible only when TFOffice, LightSize and TFCloud are all set and
            // DisableOnlineService is not. Any single mismatch hides the command.
            if (widget.Engine.Framework.IsOption("TFOffice") && widget.Engine.Framework.IsOption("LightSize") &&
                 widget.Engine.Framework.IsOption("TFCloud") && !widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                return true;
            }

            return false;
        }

        protected override void OnVisible(Widget widget)
        {
            // base.OnVisible runs first, and the Visibility assigned afterwards from IsVisible is
            // the value that remains.
            base.OnVisible(widget);

            if (IsVisible(widget))
            {
                widget.Visibility = Visibility.Visible;
            }
            else
            {
                widget.Visibility = Visibility.Collapsed;
            }
        }
    }

    internal class DocAuthRegisterDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            // A closed document or an invalid licence disables the command before any app data is
            // read.
            if (!xFrame.DocumentProxy.IsOpened() || !HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = false;
                return;
            }

            // 인증서를 등록 하지 않았으면 활성 
            string p_AppName = HpdfAppModule.HpdfDocAuthUtil.GetAppName();
            string p_DocAuthIdLabel = HpdfAppModule.HpdfDocAuthUtil.GetDocAuthIdLabel();
            // The auth id is read under the application name and label supplied by
            // HpdfDocAuthUtil. A null or empty result means no id is stored, and that enables
            // registration.
            string p_AuthId = xFrame.DocumentProxy.GetAppData(p_AppName, p_DocAuthIdLabel);
            if (string.IsNullOrEmpty(p_AuthId))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class DocAuthUpdateDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            if (!xFrame.DocumentProxy.IsOpened() || !HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = false;
                return;
            }

            // 인증서를 등록 했으면 활성 
            string p_AppName = HpdfAppModule.HpdfDocAuthUtil.GetAppName();
            string p_DocAuthIdLabel = HpdfAppModule.HpdfDocAuthUtil.GetDocAuthIdLabel();
            string p_AuthId = xFrame.DocumentProxy.GetAppData(p_AppName, p_DocAuthIdLabel);
            // This test is the inverse of the registration test. For an open, licensed document,
            // exactly one of the register and update commands is enabled.
            if (!string.IsNullOrEmpty(p_AuthId))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class DocAuthHistoryDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            if (!xFrame.DocumentProxy.IsOpened() || !HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = false;
                return;
            }

            // 인증서를 등록 했으면 활성 
            string p_AppName = HpdfAppModule.HpdfDocAuthUtil.GetAppName();
            string p_DocAuthIdLabel = HpdfAppModule.HpdfDocAuthUtil.GetDocAuthIdLabel();
            string p_AuthId = xFrame.DocumentProxy.GetAppData(p_AppName, p_DocAuthIdLabel);
            // History uses the same test as update, so the two are enabled or disabled together
            // for the same document state.
            if (!string.IsNullOrEmpty(p_AuthId))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }
}
