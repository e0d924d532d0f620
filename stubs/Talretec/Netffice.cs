// Stand-in for the Netffice cloud service of the Talretec framework (TalretecOfficeModule,
// Talretec.Office.Dlg, Talretec.Office.Util, Talretec.Util). Sign-in is plain: the login dialog
// answers as a user who signs in. The cloud drive is a local folder named by the environment
// variable HPDF_NETFFICE_DRIVE; without it the cloud is not usable. Its files have web paths under
// http://localhost/netffice (this machine).
using System;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Panels;

namespace TalretecOfficeModule
{
    public class NetfficeUtilProxy
    {
        public const string DriveUrl = "http://localhost/netffice";

        /// <summary>The local folder that holds the cloud drive, or null.</summary>
        public static string DriveFolder
        {
            get { return Environment.GetEnvironmentVariable("HPDF_NETFFICE_DRIVE"); }
        }

        internal static bool IsLoggedIn { get; set; }

        public bool IsUsable()
        {
            return !string.IsNullOrEmpty(DriveFolder) && Directory.Exists(DriveFolder);
        }

        public bool InitProtocolModule()
        {
            return IsUsable();
        }

        /// <summary>A signed-in session for the drive exists.</summary>
        public bool FindSessionByNetfficeDriveUrl()
        {
            return IsUsable() && IsLoggedIn;
        }

        /// <summary>Ends the signed-in session (cloud and translator share it).</summary>
        public void NetfficeLogout()
        {
            IsLoggedIn = false;
        }

        public int IsSessionValid()
        {
            return FindSessionByNetfficeDriveUrl() ? 1 : 0;
        }

        public NetfficeItem GetNetfficeDriveRootItem()
        {
            return new NetfficeItem(DriveUrl);
        }

        /// <summary>Whether the drive is a customised Netffice (such as an education site); the stand-in drive is the standard one.</summary>
        public bool IsCustomNetffice()
        {
            return false;
        }

        /// <summary>1 when the file is in that folder of the drive, else 0.</summary>
        public int FileExists(string relativeFolderPath, string fileName)
        {
            return IsUsable() && File.Exists(Path.Combine(DriveFolder, relativeFolderPath, fileName)) ? 1 : 0;
        }
    }

    public class NetfficeItem
    {
        public NetfficeItem(string urlPath)
        {
            this.urlPath = urlPath;
        }

        public string GetUrlPath()
        {
            return urlPath;
        }

        private string urlPath;
    }
}

namespace Talretec.Util
{
    public static class PathUtil
    {
        public static bool IsWebPath(string path)
        {
            return path != null && (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Talretec.Office.Util
{
    using TalretecOfficeModule;

    public static class PathUtil
    {
        /// <summary>The drive file that a web path under the drive's URL names exists.</summary>
        public static bool NetfficeFileExist(string webPath, NetfficeUtilProxy proxy)
        {
            string root = proxy.GetNetfficeDriveRootItem().GetUrlPath();
            if (!webPath.StartsWith(root + "/", StringComparison.OrdinalIgnoreCase))
                return false;
            string relative = webPath.Substring(root.Length + 1);
            return proxy.FileExists(Path.GetDirectoryName(relative), Path.GetFileName(relative)) == 1;
        }
    }
}

namespace Talretec.Office.Dlg
{
    using TalretecOfficeModule;

    /// <summary>The cloud sign-in web view: plain, it answers as a user who signs in.</summary>
    public class NetfficeLoginWebViewDlg
    {
        public NetfficeLoginWebViewDlg(Engine engine)
        {
        }

        public static bool IsUsable()
        {
            return new NetfficeUtilProxy().IsUsable();
        }

        public bool? ShowDialog()
        {
            NetfficeUtilProxy.IsLoggedIn = IsUsable();
            return NetfficeUtilProxy.IsLoggedIn;
        }
    }

    public class CommonNetfficePanel : LauncherPanel
    {
        public enum NetfficeType
        {
            Open,
            Save,
        }

        public CommonNetfficePanel(Engine engine, NetfficeType type)
            : base(engine, "hpdf_lc_netffice_panel.xml")
        {
        }
    }

    /// <summary>The launcher's cloud-drive panel for opening or saving a file.</summary>
    public class LauncherNetfficePanel : CommonNetfficePanel
    {
        public LauncherNetfficePanel(Engine engine, NetfficeType type)
            : base(engine, type)
        {
        }
    }
}
