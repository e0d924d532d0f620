/*
 * Rebuilds the recent-file list so that it keeps only entries that still exist. The list is
 * fetched and reversed, the manager is cleared, and each entry is re-added only after a check.
 * Local files are checked on disk and Netffice web paths through the protocol module; other
 * applications' entries are kept unchecked unless the frame site shares their recent list.
 */
using System.Collections.Generic;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Actions;
using TalretecOfficeModule;

namespace Hpdf.Actor
{
    class DeleteNonFileActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var list = args.Engine.RecentManager.GetRecentFileListInfos();
            list.Reverse();
            args.Engine.RecentManager.ClearRecentFileList();

            bool useOtherAppRecentFileList = args.Engine.FrameSite.UseOtherAppRecentFileList;
            foreach (var info in list)
            {
                // When other applications' lists are not shared, their entries are kept without
                // any existence check.
                if (!useOtherAppRecentFileList && info.AppName != args.Engine.PathManager.AppName)
                {
                    args.Engine.RecentManager.AddRecentFileList(info);
                    continue;
                }
                else if (Talretec.Util.PathUtil.IsWebPath(info.PathName) && info.PathName.Contains("netffice"))
                {
                    var netfficeProxy = new NetfficeUtilProxy();
                    // A Netffice entry is kept only if the module initializes, the session check
                    // returns 1 and FileExists returns 1; otherwise it is dropped without deleting
                    // any link.
                    if (netfficeProxy.InitProtocolModule() &&
                        netfficeProxy.IsSessionValid() == 1)
                    {
                        int rootLength = netfficeProxy.GetNetfficeDriveRootItem().GetUrlPath().Length;
                        string relativeFolderPath = string.Empty;
                        string fileName = string.Empty;
                        // If the root URL path is 10 characters and the entry is that root
                        // followed by "/docs/a.pdf", removing 10 characters leaves "/docs/a.pdf",
                        // whose split gives "docs" at index 1. Removing 10 + 4 + 1 characters then
                        // leaves "/a.pdf" as the name.
                        relativeFolderPath = info.PathName.Remove(0, rootLength).Split('/')[1];
                        fileName = info.PathName.Remove(0, rootLength + relativeFolderPath.Length + '/'.ToString().Length);
                        if (netfficeProxy.FileExists(relativeFolderPath, fileName) == 1)
                        {
                            args.Engine.RecentManager.AddRecentFileList(info);
                        }
                    }
                }
                else if (File.Exists(info.PathName))
                {
                    args.Engine.RecentManager.AddRecentFileList(info);
                    continue;
                }
                else
                {
                    // A missing local file is dropped, and its shortcut in the app-data recent
                    // folder, named after the file name plus ".lnk", is deleted if present.
                    string strRecentFileLink = args.Engine.PathManager.AppDataRecentDir + Path.GetFileName(info.PathName) + ".lnk";
                    if (File.Exists(strRecentFileLink))
                    {
                        File.Delete(strRecentFileLink);
                    }
                }
            }
            list.Clear();
            list = null;

            return true;
        }
    }
}
