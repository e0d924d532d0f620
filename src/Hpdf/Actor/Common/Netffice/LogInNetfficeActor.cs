/*
 * Toggles the Netffice session: with a session it asks whether to log out, and without one it
 * shows the login web view. Both directions are refused with a message while communication is in
 * progress. Each successful change refreshes the current frame.
 */
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using TalretecOfficeModule;

namespace Hpdf.Actor
{
    class LogInNetfficeActor : HpdfFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            var netfficeProxy = new NetfficeUtilProxy();
            if (!netfficeProxy.InitProtocolModule())
                return false;

            if (netfficeProxy.FindSessionByNetfficeDriveUrl())
            {
                // Logout
                if (CommCtrlManager.Instance.IsCommunicating())
                {
                    // Returning false here leaves the session untouched while communication is
                    // going on.
                    CommCtrlManager.Instance.MsgCommunicatingNetfficeLogout();
                    return false;
                }
                else
                {
                    string strMessage = HpdfApp.ControlEngine.StringManager.GetString("IDS_LogoutMsg", false);
                    string strTitle = HpdfApp.ControlEngine.StringManager.AppName;
                    // Logout happens only when the warning box returns OK; on Cancel it is
                    // skipped, yet the run still returns true.
                    if (HpdfApp.ControlEngine.Framework.WarningMessage(strMessage, strTitle, (int)MessageBoxButton.OKCancel) == (int)MessageBoxResult.OK)
                    {
                        netfficeProxy.NetfficeLogout();
                        HpdfApp.Instance.Current.Update(-1);
                    }
                }
            }
            else
            {
                if (CommCtrlManager.Instance.IsCommunicating())
                {
                    CommCtrlManager.Instance.MsgCommunicatingNetfficeLogin();
                    return false;
                }
                else
                {
                    var commLoginWeb = new NetfficeLoginWebViewDlg(HpdfApp.ControlEngine);
                    // A cancelled or failed login returns false, unlike the logout path.
                    if (commLoginWeb.ShowDialog() != true)
                        return false;
                    else
                        HpdfApp.Instance.Current.Update(-1);
                }
            }
            return true;
        }
    }
}
