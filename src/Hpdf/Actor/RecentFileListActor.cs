using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Logger;
using TalretecOfficeModule;
using Talretec.Office.Util;
using Talretec.Office.Dlg;

namespace Hpdf.Actor
{
    /// <summary>
    /// this actor is used to open recent file.
    /// </summary>
    internal class RecentFileListActor : HpdfFrameActor
    {
        /// <summary>
        /// Opens the chosen recent entry in the current frame; a missing file only shows a warning
        /// and still reports success.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            RecentFileList obj = args.Sender as RecentFileList;
            if (obj == null)
                return false;

            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
                return false;

            if (obj.SelectedData.IsNetffice)
            {
                bool bFileExist = false;
                //打开网盘文件，因为在启动时，会读取近期文档列表打开
                //启动时HpdfApp.NetfficeLoginSession不存在，因此应该根据NetfficeDriveUrl重新创建
                NetfficeUtilProxy netfficeProxy = new NetfficeUtilProxy();
                if (!netfficeProxy.InitProtocolModule())
                    return false;
                // With a session for the stored drive URL the file is checked at once; otherwise
                // the user must sign in first.
                if (netfficeProxy.FindSessionByNetfficeDriveUrl())
                {
                    bFileExist = PathUtil.NetfficeFileExist(obj.CurrentWebFilePath, netfficeProxy);
                }
                else
                {
                    NetfficeLoginWebViewDlg dlg = new NetfficeLoginWebViewDlg(HpdfApp.ControlEngine);
                    bool? result = dlg.ShowDialog();
                    // A cancelled or failed sign-in stops here and the command reports failure.
                    if (result != true)
                        return false;

                    bFileExist = PathUtil.NetfficeFileExist(obj.CurrentWebFilePath, netfficeProxy);

                    HpdfApp.Instance.Current.Update();
                }
                if (bFileExist)
                {
                    if (null != HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher)
                        HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                    info.OpenDocument(obj.CurrentWebFilePath);
                }
                else
                {
                    string message = HpdfApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist");
                    string warning = string.Format(message, obj.CurrentWebFilePath);
                    HpdfApp.ControlEngine.Framework.WarningMessage(warning);
                }
            }
            else
            {
                // Local entries are checked on disk before the launcher is closed, so a missing
                // file leaves it open.
                if (System.IO.File.Exists(obj.CurrentFileInfo.FullName))
                {
                    if (null != HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher)
                        HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                    info.OpenDocument(obj.CurrentFileInfo.FullName);
                }
                else
                {
                    string message = HpdfApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist");

                    string warning = null;
                    // Without a format string the warning falls back to the bare path.
                    if (message != null)
                    {
                        warning = string.Format(message, obj.CurrentFileInfo.FullName);
                    }
                    else
                    {
                        warning = obj.CurrentFileInfo.FullName;
                    }
                    HpdfApp.ControlEngine.Framework.WarningMessage(warning);
                }
            }


            return true;
        }
        
    }
}
