// Stand-in for the Talretec UI framework (Talretec.Controls): the engine that holds the managers,
// commands, actors, updaters and the frame window. Plain classes; written from the callers in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    public class Engine
    {
        public Engine(string productName, string versionName, string appName)
        {
            PathManager = new PathManager(productName, versionName, appName);
            StringManager = new StringManager(PathManager);
            ImageManager = new ImageManager(this);
            SkinManager = new SkinManager(this);
            RecentManager = new OfficeRecentManager(PathManager);
            ActorManager = new ActorManager(this);
            UpdaterManager = new UpdaterManager(this);
            LogManager = new LogManager(PathManager);
            DlgManager = new DlgManager();
            FrameSite = new FrameSite(this);
        }

        public Talretec.Controls.Manager.Framework Framework { get; set; }
        /// <summary>Whether the program shows advertising; no ad service is part of this stand-in.</summary>
        public bool IsShowAdView { get { return false; } }
        public ContextMenuManager ContextMenuManager { get; set; }
        public Talretec.Controls.Manager.CommandManager CommandManager { get; set; }
        public FrameManager FrameManager { get; set; }
        public IAppDRMManager DRMManager { get; set; }
        public ActorManager ActorManager { get; private set; }
        public UpdaterManager UpdaterManager { get; private set; }
        public StringManager StringManager { get; private set; }
        public PathManager PathManager { get; private set; }
        public ImageManager ImageManager { get; private set; }
        public SkinManager SkinManager { get; private set; }
        public RecentManager RecentManager { get; private set; }
        public LogManager LogManager { get; private set; }
        public DlgManager DlgManager { get; private set; }
        public FrameSite FrameSite { get; private set; }
    }

    public class Command
    {
        public Command(string name)
        {
            Name = name;
            isEnabled = true;
        }

        public string Name { get; private set; }
        public int UpdateFlag { get; set; }

        public virtual bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        private bool isEnabled;
    }

    public class RunEventArgs : EventArgs
    {
        public RunEventArgs(Engine engine, Command command, Widget sender)
        {
            Engine = engine;
            Command = command;
            Sender = sender;
        }

        public Engine Engine { get; private set; }
        public Command Command { get; private set; }
        public Widget Sender { get; private set; }

        /// <summary>What a menu item's run carries besides its sender: the menu item, then the widget its menu was
        /// opened on; empty for a widget's own run.</summary>
        public List<object> AddedDatas { get; private set; } = new List<object>();

        /// <summary>The data of a live preview (a pointer resting on a choice); the stand-in runs no previews.</summary>
        public object PreviewDatas
        {
            get { return null; }
        }
    }

    public interface IActor : IDisposable
    {
        bool Run(RunEventArgs args);
    }

    public interface IUpdater
    {
        void Update(Widget widget, int flag);
    }

    /// <summary>An updater that decides whether its widget is shown.</summary>
    public interface IOptionalVisibility
    {
        bool IsVisible(Widget widget);
    }

    /// <summary>Finds the updater class named "&lt;name&gt;Updater" in the assembly of the concrete factory.</summary>
    public class UpdaterFactory
    {
        public virtual IUpdater Create(string updaterName)
        {
            Type type = TypeFinder.Find(GetType().Assembly, updaterName + "Updater", typeof(IUpdater));
            return type == null ? null : (IUpdater)Activator.CreateInstance(type, true);
        }
    }

    public interface IAppCommandManager
    {
        void InitCommands();
        void InitDelayCommands();
        Command GetCommand(int actionID);
    }

    public interface IAppDRMManager
    {
        bool CheckExecute(Command command, FrameWindow currentFrame);
        bool CheckEnable(Command command, int flag, FrameWindow currentFrame);
        bool CheckInsertEnabled(string filename);
    }

    public interface IContentControl { }

    /// <summary>The buttons of a message, as their message-box types.</summary>
    public enum MessageButton
    {
        OK = 0,
        OKCancel = 1,
        YesNo = 4,
    }

    /// <summary>The button a message was closed with.</summary>
    public enum MessageResult
    {
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }

    public enum MessageButtons
    {
        OK = 0,
        OKCancel = 1,
    }

    public enum DialogResult
    {
        OK,
        Cancel,
    }

    public static class DocInfoHelper
    {
        /// <summary>The kind of a file as shown to the user, from its extension (e.g. "PDF file").</summary>
        public static string GetFileType(string path)
        {
            return Path.GetExtension(path).TrimStart('.').ToUpperInvariant() + " file";
        }
    }

    public interface IServerAPIData { }

    public interface IPersistData { }

    public enum ContainerType
    {
        kMainControl,
        Application,
        TextBox,
        Image,
        RIBBONTOOL,
        HomeTab,
        POPUP,
        CT_POPUP = POPUP,
    }

    /// <summary>What an update of the framework's widgets covers.</summary>
    public enum UpdateFlag
    {
        UT_ENABLE_ALL = -1,
    }

    /// <summary>One top-level window: the File tab, the widgets built from the UX layout, the launcher and the document space.</summary>
    public class FrameWindow
    {
        /// <summary>Updates the window's widgets.</summary>
        public void Update(HpdfAppModule.HpdfUpdateFlag flag)
        {
            Engine.UpdaterManager.Update((int)flag);
        }

        public FrameWindow(Engine engine)
        {
            Engine = engine;
            Widgets = engine.FrameManager.UxXmlLoader.Build(engine, "Frame");
            Launcher = new Launcher(this);
            WorkspaceItems = engine.FrameManager.UxXmlLoader.BuildWorkspaces();

            Window = new Window();
            Window.Title = engine.PathManager.AppName;
            Window.Width = 1024;
            Window.Height = 768;
            Window.Content = content = new DockPanel();
            ToolBar bar = new ToolBar();
            // The File tab opens the launcher again on its first category (the recent-file panel the start shows),
            // no longer as the launcher of the start; a second click closes it.
            System.Windows.Controls.Button fileTab = new System.Windows.Controls.Button() { Content = "File" };
            fileTab.Click += delegate
            {
                bool isShown = launcherContent != null;
                Launcher.Close();
                if (!isShown)
                    Launcher.Show(Launcher.GetImpl().GetCategoryPanel().Children[0].Id, true);
            };
            bar.Items.Add(fileTab);
            foreach (Widget widget in Widgets)
                bar.Items.Add(widget.GetNativeImpl());
            DockPanel.SetDock(bar, Dock.Top);
            content.Children.Add(bar);
            List<Widget> statusWidgets = engine.FrameManager.UxXmlLoader.Build(engine, "StatusBar");
            System.Windows.Controls.Primitives.StatusBar statusBar = new System.Windows.Controls.Primitives.StatusBar();
            foreach (Widget widget in statusWidgets)
                statusBar.Items.Add(widget.GetNativeImpl());
            DockPanel.SetDock(statusBar, Dock.Bottom);
            content.Children.Add(statusBar);
            Widgets.AddRange(statusWidgets);
            WorkspaceManager = new Talretec.Controls.Views.WorkspaceManager(WorkspaceItems);
            DockPanel.SetDock(WorkspaceManager.Pane, Dock.Right);
            content.Children.Add(WorkspaceManager.Pane);
            content.Children.Add(space);

            // A key of the layout's accelerators runs its command, unless a control took the key.
            Dictionary<System.Windows.Input.Key, string> accelerators = engine.FrameManager.UxXmlLoader.GetAccelerators();
            Window.KeyDown += delegate (object sender, System.Windows.Input.KeyEventArgs e)
            {
                string command;
                if (!e.Handled && accelerators.TryGetValue(e.Key, out command))
                    e.Handled = engine.ActorManager.Run(command, null);
            };
            Window.Closed += delegate { engine.FrameManager.Remove(this); };
            Window.Loaded += delegate { engine.FrameManager.OnFrameLoaded(this); };
            Window.Activated += delegate { engine.FrameManager.Activate(this); };
        }

        public Engine Engine { get; private set; }
        public Window Window { get; private set; }

        public IntPtr GetWindowHandle()
        {
            return new System.Windows.Interop.WindowInteropHelper(Window).Handle;
        }
        public Dispatcher Dispatcher { get { return Window.Dispatcher; } }
        public Launcher Launcher { get; private set; }
        public List<Widget> Widgets { get; private set; }
        public List<Talretec.Controls.Views.WorkspaceItem> WorkspaceItems { get; private set; }
        public Talretec.Controls.Views.WorkspaceManager WorkspaceManager { get; private set; }

        /// <summary>The frame does not hold back its updates.</summary>
        public bool IsUpdateLock
        {
            get { return false; }
        }

        /// <summary>The element that fills the window below the ribbon: the document view.</summary>
        public UIElement DocumentSpace
        {
            get { return documentSpace; }
            set
            {
                if (documentSpace != null)
                    space.Children.Remove(documentSpace);
                documentSpace = value;
                space.Children.Insert(0, value);
            }
        }

        /// <summary>Shows a launcher panel in place of the document space, or the document space again (null).</summary>
        internal void SetLauncherContent(UIElement element)
        {
            if (launcherContent != null)
                space.Children.Remove(launcherContent);
            launcherContent = element;
            if (element != null)
                space.Children.Add(element);
            if (documentSpace != null)
                documentSpace.Visibility = element == null ? Visibility.Visible : Visibility.Collapsed;
        }

        public Size GetDocumentSpaceSize()
        {
            return documentSpace == null ? Size.Empty : documentSpace.RenderSize;
        }

        public void Show()
        {
            Window.Show();
        }

        public void Close()
        {
            Window.Close();
        }

        private DockPanel content;
        private Grid space = new Grid();
        private UIElement documentSpace;
        private UIElement launcherContent;
    }

    public class FrameSite
    {
        public FrameSite(Engine engine)
        {
            this.engine = engine;
        }

        public FrameWindow CurrentFrame
        {
            get { return engine.FrameManager == null ? null : engine.FrameManager.CurrentFrame; }
        }

        /// <summary>The launcher lists the recent files of this program only.</summary>
        public bool UseOtherAppRecentFileList
        {
            get { return false; }
        }

        /// <summary>Builds the first widget of a view layout file from the resource folder.</summary>
        public Widget LoadView(string xmlName, ContainerType type)
        {
            List<Widget> widgets = Talretec.Frame.Loader.UxXmlLoader.BuildFile(engine, Path.Combine(engine.PathManager.ResourceDir, xmlName));
            return widgets.Count > 0 ? widgets[0] : null;
        }

        private Engine engine;
    }

    public class ThemeInfo
    {
        public string UxXmlName { get; private set; }

        public static ThemeInfo CreateThemeInfo(string appName, string versionName)
        {
            return new ThemeInfo();
        }
    }

    public static class CoordinateUtil
    {
        public static Rect GetWorkingRect(Rect rect)
        {
            return rect.IsEmpty || rect.Width == 0 ? SystemParameters.WorkArea : rect;
        }
    }

    public class LogManager
    {
        public LogManager(PathManager pathManager)
        {
            this.pathManager = pathManager;
        }

        public void SaveExceptionLog(DispatcherUnhandledExceptionEventArgs e)
        {
            string path = Path.Combine(Path.GetTempPath(), pathManager.AppName + "_exception.log");
            File.AppendAllText(path, DateTime.Now + " " + e.Exception + Environment.NewLine);
        }

        private PathManager pathManager;
    }

    /// <summary>Keeps the modeless dialogs, one of each kind.</summary>
    public class DlgManager
    {
        public Talretec.Office.Dlg.ParameterSetDlg RegisterModeless(Talretec.Office.Dlg.ParameterSetDlg dlg)
        {
            if (dlg != null)
                modeless.Add(dlg);
            return dlg;
        }

        /// <summary>The modeless dialog of that kind (its class name), or null.</summary>
        public Talretec.Controls.Views.Dialog GetModeless(string dlgName)
        {
            return modeless.Find(dlg => dlg.GetType().Name == dlgName);
        }

        private List<Talretec.Office.Dlg.ParameterSetDlg> modeless = new List<Talretec.Office.Dlg.ParameterSetDlg>();
    }

    internal static class TypeFinder
    {
        public static Type Find(System.Reflection.Assembly assembly, string name, Type baseType)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.Name == name && !type.IsAbstract && baseType.IsAssignableFrom(type))
                    return type;
            }
            return null;
        }
    }
}
