// Stand-in for the Talretec UI framework: the launcher of a frame window (category column and body
// panels), the recent-file list kept in the user's application data, and its launcher widget.
// Plain classes; only the native parts derive from WPF.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>The launcher of a frame window: the category column of the UX layout (section Launcher)
    /// beside a body panel, shown in place of the document space.</summary>
    public class Launcher
    {
        public Launcher(FrameWindow frame)
        {
            this.frame = frame;
            IsAppLoading = true;
        }

        /// <summary>True while the launcher shown at the start of the window has not been closed yet.</summary>
        public bool IsAppLoading { get; private set; }

        /// <summary>Shows the launcher and runs the command of the category widget panelId.</summary>
        public void Show(string panelId, bool isShow)
        {
            if (!isShow)
            {
                Close();
                return;
            }
            frame.SetLauncherContent(GetImpl());
            Widget category = GetImpl().GetCategoryPanel().Find(panelId, true);
            if (category != null && !string.IsNullOrEmpty(category.Command))
                frame.Engine.ActorManager.Run(category.Command, category);
            Update(-1);
        }

        public LauncherImpl GetImpl()
        {
            if (impl == null)
            {
                Linear categoryPanel = frame.Engine.FrameManager.UxXmlLoader.Build(frame.Engine, "Launcher").OfType<Linear>().FirstOrDefault();
                impl = new LauncherImpl(categoryPanel);
            }
            return impl;
        }

        /// <summary>Checks the category button of that command and unchecks the others.</summary>
        public void CategoryFocus(string commandName)
        {
            foreach (Button button in GetImpl().GetCategoryPanel().Children.OfType<Button>())
                button.IsChecked = button.Command == commandName;
        }

        public bool ContainBodyPanel(LauncherBodyType type)
        {
            return bodies.ContainsKey(type);
        }

        public void SetBodyPanel(LauncherBodyType type, LauncherPanel panel)
        {
            bodies[type] = panel;
            SetBodyPanel(type);
        }

        public void SetBodyPanel(LauncherBodyType type)
        {
            body = bodies[type];
            GetImpl().SetBody(body.GetNativeImpl());
        }

        public void Close()
        {
            IsAppLoading = false;
            frame.SetLauncherContent(null);
        }

        public void Update(int flag)
        {
            if (impl == null)
                return;
            impl.GetCategoryPanel().Update(flag);
            if (body != null)
                body.Update(flag);
        }

        private FrameWindow frame;
        private LauncherImpl impl;
        private LauncherPanel body;
        private Dictionary<LauncherBodyType, LauncherPanel> bodies = new Dictionary<LauncherBodyType, LauncherPanel>();
    }
}

namespace Talretec.Controls.Native
{
    public enum LauncherBodyType
    {
        None,
        RecentFileList,
        NetfficeOpen,
        NetfficeSave,
        LauncherBodyDramezaAppList,
    }

    /// <summary>The launcher's WPF content: the category column on the left, the body panel beside it.</summary>
    public class LauncherImpl : System.Windows.Controls.DockPanel
    {
        public LauncherImpl(Linear categoryPanel)
        {
            this.categoryPanel = categoryPanel;
            FrameworkElement category = categoryPanel.GetNativeImpl();
            SetDock(category, System.Windows.Controls.Dock.Left);
            Children.Add(category);
        }

        public Linear GetCategoryPanel()
        {
            return categoryPanel;
        }

        internal void SetBody(FrameworkElement body)
        {
            if (Children.Count > 1)
                Children.RemoveAt(1);
            Children.Add(body);
        }

        private Linear categoryPanel;
    }

    /// <summary>The launcher's recent-file list: the recent files of the program, one row each.</summary>
    public class RecentFileListImpl : System.Windows.Controls.ListBox
    {
        public List<RecentFileData> GetRecentFileList()
        {
            return (ItemsSource as List<RecentFileData>) ?? new List<RecentFileData>();
        }
    }
}

namespace Talretec.Controls.Panels
{
    /// <summary>A body panel of the launcher, built from a layout file of the resource folder.</summary>
    public class LauncherPanel
    {
        public LauncherPanel(Engine engine, string xmlName)
        {
            Engine = engine;
            widgets = Talretec.Frame.Loader.UxXmlLoader.BuildFile(engine, Path.Combine(engine.PathManager.ResourceDir, xmlName));
        }

        public Engine Engine { get; private set; }

        public Widget Find(string id, bool recursive)
        {
            return Widget.Find(widgets, id, recursive);
        }

        protected virtual void OninitPanel() { }
        protected virtual void OnLoaded() { }
        protected virtual void OnVisibiliyChanged(bool isVisible) { }

        public virtual void Update(int flag)
        {
            foreach (Widget widget in widgets)
                widget.Update(flag);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            foreach (Widget widget in widgets)
                widget.Dispose();
        }

        /// <summary>The panel's WPF element; the panel is initialised the first time it is asked for.</summary>
        internal FrameworkElement GetNativeImpl()
        {
            if (native != null)
                return native;

            OninitPanel();
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            foreach (Widget widget in widgets)
                panel.Children.Add(widget.GetNativeImpl());
            panel.Loaded += delegate { OnLoaded(); };
            panel.IsVisibleChanged += delegate { OnVisibiliyChanged(panel.IsVisible); };
            native = panel;
            return native;
        }

        private List<Widget> widgets;
        private FrameworkElement native;
    }
}

namespace Talretec.Controls.Widgets
{
    /// <summary>The launcher's list of recent files; choosing one runs the widget's command with it selected.</summary>
    public class RecentFileList : Widget
    {
        public RecentFileData SelectedData { get; private set; }

        public string CurrentWebFilePath
        {
            get { return SelectedData.PathName; }
        }

        public FileInfo CurrentFileInfo
        {
            get { return new FileInfo(SelectedData.PathName); }
        }

        public RecentFileListImpl GetImpl()
        {
            return (RecentFileListImpl)GetNativeImpl();
        }

        /// <summary>Lists the program's recent files again.</summary>
        public override void Update(int flag)
        {
            base.Update(flag);
            GetImpl().ItemsSource = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            RecentFileListImpl list = new RecentFileListImpl() { DisplayMemberPath = "PathName" };
            list.MouseLeftButtonUp += delegate
            {
                SelectedData = list.SelectedItem as RecentFileData;
                if (SelectedData != null && !string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            return list;
        }
    }
}

namespace Talretec.Controls.Manager
{
    /// <summary>One entry of the recent-file list.</summary>
    public class RecentFileData : INotifyPropertyChanged
    {
        public RecentFileData(string pathName, string appName, bool isFixed)
        {
            PathName = pathName;
            AppName = appName;
            this.isFixed = isFixed;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string PathName { get; private set; }
        public string AppName { get; private set; }

        /// <summary>The file is on the cloud drive (a web path).</summary>
        public bool IsNetffice
        {
            get { return Talretec.Util.PathUtil.IsWebPath(PathName); }
        }

        /// <summary>Pinned to the list.</summary>
        public bool IsFixed
        {
            get { return isFixed; }
            set
            {
                isFixed = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsFixed"));
            }
        }

        private bool isFixed;
    }

    /// <summary>The recent-file list of every program, newest first, the launcher's "don't show again"
    /// choice and the recent find strings, kept in RecentFiles.xml in the user's application data.</summary>
    public class RecentManager
    {
        public RecentManager(PathManager pathManager)
        {
            path = Path.Combine(pathManager.AppDataDir, "RecentFiles.xml");
            if (!File.Exists(path))
                return;
            XElement root = XDocument.Load(path).Root;
            foreach (XElement item in root.Elements("File"))
                files.Add(new RecentFileData((string)item.Attribute("path"), (string)item.Attribute("app"), (bool)item.Attribute("fixed")));
            foreach (XElement item in root.Elements("LauncherDontShowAgain"))
                launcherDontShowAgain.Add((string)item.Attribute("app"));
            foreach (XElement item in root.Elements("FindString"))
                findStrings.Add(new KeyValuePair<string, string>((string)item.Attribute("app"), (string)item.Attribute("text")));
        }

        /// <summary>No window position is kept between runs.</summary>
        public static bool GetFramePositionInfo(string appName, string versionName, ref Point location, ref Size size)
        {
            return false;
        }

        public List<RecentFileData> GetRecentFileListInfos()
        {
            return GetRecentFileListInfos(null);
        }

        /// <summary>The entries of one program, or of all (appName null), newest first.</summary>
        public List<RecentFileData> GetRecentFileListInfos(string appName)
        {
            return files.FindAll(file => appName == null || file.AppName == appName);
        }

        /// <summary>Puts the entry first, in place of an entry of the same file.</summary>
        public void AddRecentFileList(RecentFileData info)
        {
            RecentFileData old = files.Find(file => string.Equals(file.PathName, info.PathName, StringComparison.OrdinalIgnoreCase));
            if (old != null)
                files.Remove(old);
            files.Insert(0, info);
            Save();
        }

        /// <summary>Deletes the entry at that index of the list of all programs.</summary>
        public void DelRecentFileList(int index)
        {
            files.RemoveAt(index);
            Save();
        }

        public void ClearRecentFileList()
        {
            files.Clear();
            Save();
        }

        /// <summary>Keeps the pinned state of the entry of that file.</summary>
        public void ModifyRecentFileFixedIcon(RecentFileData data)
        {
            RecentFileData file = files.Find(item => item.PathName == data.PathName);
            if (file != null && file != data)
                file.IsFixed = data.IsFixed;
            Save();
        }

        public bool GetLauncherDontShowAgain(string appName)
        {
            return launcherDontShowAgain.Contains(appName);
        }

        public void AddLauncherDontShowAgain(string appName, bool dontShowAgain)
        {
            if (dontShowAgain)
                launcherDontShowAgain.Add(appName);
            else
                launcherDontShowAgain.Remove(appName);
            Save();
        }

        /// <summary>The texts the program searched for, newest first.</summary>
        public List<string> GetFindStringList(string appName)
        {
            return findStrings.FindAll(item => item.Key == appName).ConvertAll(item => item.Value);
        }

        /// <summary>Puts the text first in the program's find strings, keeping the newest ten.</summary>
        public void AddFindString(string appName, string text)
        {
            findStrings.RemoveAll(item => item.Key == appName && item.Value == text);
            findStrings.Insert(0, new KeyValuePair<string, string>(appName, text));
            List<KeyValuePair<string, string>> ofApp = findStrings.FindAll(item => item.Key == appName);
            for (int i = kMaxFindStrings; i < ofApp.Count; i++)
                findStrings.Remove(ofApp[i]);
            Save();
        }

        private void Save()
        {
            XElement root = new XElement("Recent",
                files.Select(file => new XElement("File", new XAttribute("path", file.PathName), new XAttribute("app", file.AppName), new XAttribute("fixed", file.IsFixed))),
                launcherDontShowAgain.Select(app => new XElement("LauncherDontShowAgain", new XAttribute("app", app))),
                findStrings.Select(item => new XElement("FindString", new XAttribute("app", item.Key), new XAttribute("text", item.Value))));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            root.Save(path);
        }

        private const int kMaxFindStrings = 10;

        private string path;
        private List<RecentFileData> files = new List<RecentFileData>();
        private List<KeyValuePair<string, string>> findStrings = new List<KeyValuePair<string, string>>();
        private HashSet<string> launcherDontShowAgain = new HashSet<string>();
    }
}

namespace Talretec.Controls
{
    using Talretec.Controls.Manager;

    public class OfficeRecentManager : RecentManager
    {
        public OfficeRecentManager(PathManager pathManager)
            : base(pathManager)
        {
        }
    }
}
