// Stand-in for the Netffice cloud service of the Talretec framework (TalretecOfficeModule,
// Talretec.Office.Dlg, Talretec.Office.Util, Talretec.Util). Sign-in is plain: the login dialog
// answers as a user who signs in, and the session's account is the one the environment variable
// HPDF_NETFFICE_ACCOUNT names; without it no session starts. The cloud drive is a local folder named
// by the environment variable HPDF_NETFFICE_DRIVE (see NetfficeDrive); without it the cloud is not
// usable. Its files have web paths under http://localhost/netffice (this machine). The cloud file
// dialog lists the drive's files; the launcher's cloud panels run the program's cloud commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace TalretecOfficeModule
{
    public class NetfficeUtilProxy
    {
        public const string DriveUrl = NetfficeDrive.Url;

        /// <summary>The local folder that holds the cloud drive, or null.</summary>
        public static string DriveFolder
        {
            get { return NetfficeDrive.Folder; }
        }

        /// <summary>The account that signing in starts a session with, or null.</summary>
        public static string AccountSetting
        {
            get { return Environment.GetEnvironmentVariable("HPDF_NETFFICE_ACCOUNT"); }
        }

        internal static bool IsLoggedIn { get; set; }
        internal static string Account { get; set; }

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
            Account = null;
        }

        /// <summary>The account of the signed-in session, or empty.</summary>
        public string GetAccountName()
        {
            return FindSessionByNetfficeDriveUrl() ? Account : string.Empty;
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

        /// <summary>1 when the file is in that folder of the drive, else 0 (a leading '/' of the name is the folder's separator).</summary>
        public int FileExists(string relativeFolderPath, string fileName)
        {
            return IsUsable() && File.Exists(Path.Combine(DriveFolder, relativeFolderPath, fileName.TrimStart('/'))) ? 1 : 0;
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

    /// <summary>Whether the title bar shows the cloud-space button: when the cloud drive is usable and online
    /// services are not turned off.</summary>
    public static class NetfficeUtil
    {
        public static bool IsVisibleDramezaSpace(Talretec.Controls.Manager.Framework framework)
        {
            return !framework.IsOption("DisableOnlineService") && new NetfficeUtilProxy().IsUsable();
        }
    }

    /// <summary>The cloud space's settings (its title-bar menu) are there while the cloud drive is usable.</summary>
    public static class TalretecSpaceConfigUtil
    {
        public static bool HasTalretecSpaceConfigManager(Engine engine)
        {
            return new NetfficeUtilProxy().IsUsable();
        }
    }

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

        /// <summary>Signs in with the account of the setting: a session starts when the drive is usable and an account is named.</summary>
        public bool? ShowDialog()
        {
            string account = NetfficeUtilProxy.AccountSetting;
            NetfficeUtilProxy.IsLoggedIn = IsUsable() && !string.IsNullOrEmpty(account);
            NetfficeUtilProxy.Account = NetfficeUtilProxy.IsLoggedIn ? account : null;
            return NetfficeUtilProxy.IsLoggedIn;
        }
    }

    /// <summary>The buttons of a framework message (the type Framework.WarningMessage takes).</summary>
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNo = 4,
    }

    /// <summary>The answer of a framework message: the button pressed.</summary>
    public enum MessageBoxResult
    {
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }

    /// <summary>The framework's tracker of transfers with the cloud server. The stand-in's transfers are copies
    /// within the drive folder, done at once, so none is ever in progress.</summary>
    public class CommCtrlManager
    {
        public static CommCtrlManager Instance { get; } = new CommCtrlManager();

        public bool IsCommunicating()
        {
            return false;
        }

        public void MsgCommunicatingNetfficeLogin()
        {
            System.Windows.MessageBox.Show("A transfer with the cloud is in progress. Sign in when it has ended.");
        }

        public void MsgCommunicatingNetfficeLogout()
        {
            System.Windows.MessageBox.Show("A transfer with the cloud is in progress. Sign out when it has ended.");
        }
    }

    /// <summary>
    /// The framework's cloud file dialog, built from its layout (CommonNetfficeFileDlg.xml): the files of the
    /// cloud drive that the chosen file type lets through, and the file name (a file chosen in the list, or a
    /// name typed). OK answers the file's web path under the drive's URL.
    /// </summary>
    public class CommonNetfficeFileDlg : Talretec.Controls.Views.Dialog
    {
        public enum NetfficeDlgType
        {
            Open,
            Save,
            Word,
        }

        public CommonNetfficeFileDlg(Engine engine, NetfficeDlgType type)
            : base(engine, "CommonNetfficeFileDlg.xml")
        {
            Caption = engine.StringManager.GetString(type == NetfficeDlgType.Save ? "IDS_SaveNetfficeDlg" : "IDS_LoadNetfficeDlg");
            fileTypeCombo = (Combo)Find("IDC_FileType");
            fileList = (List)Find("IDC_FileList");
            fileNameEdit = (Edit)Find("IDC_FileName");
        }

        protected int defaultFileTypeIndex;

        /// <summary>Adds a file type, such as "PDF documents (*.pdf)|*.pdf".</summary>
        public void AddFilter(string filter)
        {
            string[] parts = filter.Split('|');
            fileTypeCombo.AddItem(new Data(parts[0], null, parts.Length > 1 ? parts[1] : "*.*"));
        }

        public void SetDefaultExt(string extension)
        {
            defaultExt = extension;
        }

        public void SetDefaultFileName(string fileName)
        {
            fileNameEdit.Text = fileName;
        }

        /// <summary>Chooses the file type and lists the drive's files of that type.</summary>
        public void SetFileTypeComboSelectedIndex(int index)
        {
            fileTypeCombo.SelectedIndex = index;
            ListFiles();
        }

        public virtual void OnInit()
        {
            fileTypeCombo.Commanding += delegate { ListFiles(); };
            fileList.Commanding += delegate
            {
                if (fileList.SelectedIndex >= 0)
                    fileNameEdit.Text = fileList.SelectedItem.Caption;
            };
        }

        /// <summary>The web path of the chosen file, or null.</summary>
        public string GetPathName()
        {
            return pathName;
        }

        protected override void OnInitDialog()
        {
            OnInit();
        }

        protected override void OnOK()
        {
            string name = (fileNameEdit.Text ?? string.Empty).Trim().Replace('\\', '/').Trim('/');
            if (name.Length == 0)
                return;
            if (Path.GetExtension(name).Length == 0 && !string.IsNullOrEmpty(defaultExt))
                name += defaultExt;
            pathName = NetfficeDrive.Url + "/" + name;
            base.OnOK();
        }

        /// <summary>Lists the drive's files (paths relative to the drive, '/' between folders) that a pattern of the chosen type matches.</summary>
        private void ListFiles()
        {
            fileList.RemoveAll();
            Data type = fileTypeCombo.GetSelectedItem();
            string folder = NetfficeDrive.Folder;
            if (type == null || string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            IEnumerable<string> files = ((string)type.Tag).Split(';').SelectMany(pattern => Directory.GetFiles(folder, pattern.Trim(), SearchOption.AllDirectories)).Distinct();
            foreach (string file in files.OrderBy(file => file, StringComparer.OrdinalIgnoreCase))
                fileList.AddItem(new Data(file.Substring(folder.TrimEnd(Path.DirectorySeparatorChar).Length + 1).Replace(Path.DirectorySeparatorChar, '/'), null, null));
        }

        private Combo fileTypeCombo;
        private List fileList;
        private Edit fileNameEdit;
        private string defaultExt;
        private string pathName;
    }

    public class CommonNetfficePanel : LauncherPanel
    {
        public enum NetfficeType
        {
            Open,
            Save,
        }

        /// <summary>The panel of its type: a button that runs the program's cloud open or save command.</summary>
        public CommonNetfficePanel(Engine engine, NetfficeType type)
            : base(engine, type == NetfficeType.Open ? "hpdf_lc_netffice_open_panel.xml" : "hpdf_lc_netffice_save_panel.xml")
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
