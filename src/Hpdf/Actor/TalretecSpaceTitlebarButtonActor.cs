/*
 * Handles the title-bar button. Without a drive session it takes the user through login; with a
 * session it opens the button's context menu.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;


namespace Hpdf.Actor
{
    class TalretecSpaceTitlebarButtonActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Button button = args.Sender as Button;
            if (null == button)
            {
                return false;
            }

            TalretecOfficeModule.NetfficeUtilProxy proxy = new TalretecOfficeModule.NetfficeUtilProxy();
            // With no session, the run stops with a message while communication is in progress, or
            // silently when the login web view cannot be used.
            if (false == proxy.FindSessionByNetfficeDriveUrl())
            {
                if (true == CommCtrlManager.Instance.IsCommunicating())
                {
                    CommCtrlManager.Instance.MsgCommunicatingNetfficeLogin();
                    return false;
                }

                if (false == NetfficeLoginWebViewDlg.IsUsable())
                {
                    return false;
                }

                NetfficeLoginWebViewDlg dlg = new NetfficeLoginWebViewDlg(HpdfApp.ControlEngine);
                var ret = dlg.ShowDialog();
                // A null or false dialog result means the login did not complete, so nothing is
                // refreshed.
                if(null == ret || false == ret.Value)
                {
                    //현재 세션 취소 시
                    return false;
                }

                // After login the current frame is updated with -1 and the run ends; the menu
                // opens only on a later click.
                HpdfApp.Instance.Current.Update(-1);
                return true;
            }

            // The menu also needs the space config manager on the control engine; without it the
            // click does nothing but still returns true.
            if (true == proxy.FindSessionByNetfficeDriveUrl() && true == TalretecSpaceConfigUtil.HasTalretecSpaceConfigManager(HpdfApp.ControlEngine))
            {
                var contextMenu = HpdfApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceTitleBarButtonMenu", true);
                if (null != contextMenu)
                {
                    // The menu is anchored below the button's native element and kept open.
                    contextMenu.PlacementTarget = (UIElement)button.GetNativeImpl();
                    contextMenu.Placement = PlacementMode.Bottom;
                    contextMenu.StaysOpen = true;
                    contextMenu.IsOpen = true;
                }
            }

            return true;
        }
    }
}
