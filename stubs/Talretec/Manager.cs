// Stand-in for the Talretec UI framework (Talretec.Controls.Manager): the registries and managers
// that the engine holds. Plain classes; written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Loader;

namespace Talretec.Controls.Manager
{
    /// <summary>Creates commands through the registered factory and keeps them by name.</summary>
    public class CommandManager
    {
        public CommandManager(ICommandFactory factory)
        {
            Factory = factory;
            Commands = new Dictionary<string, Command>();
        }

        public ICommandFactory Factory { get; private set; }
        public Dictionary<string, Command> Commands { get; private set; }
        /// <summary>Gets the command of that name, created through the factory the first time it is named.</summary>
        public Command GetCommand(string commandName)
        {
            Command command;
            if (!Commands.TryGetValue(commandName, out command))
            {
                command = Factory.Create(commandName);
                Commands.Add(commandName, command);
            }
            return command;
        }

        /// <summary>Installs the application's command manager and lets it annotate the registered commands.</summary>
        public void Reconfig(IAppCommandManager appCommandManager)
        {
            appCommandManager.InitCommands();
            appCommandManager.InitDelayCommands();
        }
    }

    /// <summary>Runs the actor named "&lt;command&gt;Actor" found in the program's assembly; one instance each.</summary>
    public class ActorManager
    {
        public ActorManager(Engine engine)
        {
            this.engine = engine;
        }

        public bool Run(string commandName)
        {
            return Run(commandName, null);
        }

        public bool Run(Command command, Widget sender)
        {
            return command != null && Run(command.Name, sender);
        }

        public bool Run(string commandName, Widget sender)
        {
            Command command = engine.CommandManager.GetCommand(commandName);
            if (command == null)
                return false;

            FrameWindow frame = engine.FrameManager == null ? null : engine.FrameManager.CurrentFrame;
            if (engine.DRMManager != null && !engine.DRMManager.CheckExecute(command, frame))
                return false;

            IActor actor;
            if (!actors.TryGetValue(commandName, out actor))
            {
                Type type = TypeFinder.Find(engine.CommandManager.Factory.GetType().Assembly, commandName + "Actor", typeof(IActor));
                if (type == null)
                    return false;
                actor = (IActor)Activator.CreateInstance(type, true);
                actors.Add(commandName, actor);
            }
            return actor.Run(new RunEventArgs(engine, command, sender));
        }

        private Engine engine;
        private Dictionary<string, IActor> actors = new Dictionary<string, IActor>();
    }

    /// <summary>Runs the updater of every widget that carries a command (or carried one the program cleared).</summary>
    public class UpdaterManager
    {
        public UpdaterManager(Engine engine)
        {
            this.engine = engine;
        }

        public UpdaterFactory Factory { get; set; }

        public void Update(int flag)
        {
            if (engine.FrameManager == null || engine.FrameManager.CurrentFrame == null)
                return;

            FrameWindow frame = engine.FrameManager.CurrentFrame;
            foreach (Widget widget in frame.Widgets)
                widget.Update(flag);
            foreach (Talretec.Controls.Views.WorkspaceItem workspace in frame.WorkspaceItems)
                workspace.Update(flag);
            frame.Launcher.Update(flag);
        }

        public void Update(Widget widget, int flag)
        {
            string command = widget.UpdaterCommand;
            if (string.IsNullOrEmpty(command) || Factory == null)
                return;

            IUpdater updater;
            if (!updaters.TryGetValue(command, out updater))
            {
                updater = Factory.Create(command);
                updaters.Add(command, updater);
            }
            if (updater != null)
                updater.Update(widget, flag);

            IAppDRMManager drm = engine.DRMManager;
            if (drm != null && !drm.CheckEnable(engine.CommandManager.GetCommand(command), flag, engine.FrameManager.CurrentFrame))
                widget.IsEnabled = false;
        }

        private Engine engine;
        private Dictionary<string, IUpdater> updaters = new Dictionary<string, IUpdater>();
    }

    /// <summary>Creates the frame windows and raises the events registered for widgets.</summary>
    public class FrameManager
    {
        public FrameManager(Engine engine, UxXmlLoader uxXmlLoader)
        {
            this.engine = engine;
            UxXmlLoader = uxXmlLoader;
            engine.FrameManager = this;
        }

        public event EventHandler FirstFrameLoaded;
        public event EventHandler AllFrameClosed;

        public UxXmlLoader UxXmlLoader { get; private set; }
        public FrameWindow CurrentFrame { get; private set; }

        public FrameWindow CreateFrame()
        {
            FrameWindow frame = new FrameWindow(engine);
            frames.Add(frame);
            CurrentFrame = frame;
            frame.Show();
            return frame;
        }

        public void RegisterEventHandler(string widgetId, string eventName, EventHandler handler)
        {
            handlers[widgetId + "." + eventName] = handler;
        }

        public void RaiseEvent(Widget widget, string eventName)
        {
            EventHandler handler;
            if (handlers.TryGetValue(widget.Id + "." + eventName, out handler))
                handler(widget, EventArgs.Empty);
        }

        public void CloseAll()
        {
            foreach (FrameWindow frame in frames.ToArray())
                frame.Close();
        }

        /// <summary>Brings the frame window to the front.</summary>
        public void ActivateEnabledWindow(FrameWindow frame)
        {
            frame.Window.Activate();
        }

        internal void Activate(FrameWindow frame)
        {
            CurrentFrame = frame;
        }

        /// <summary>A loaded frame gets its first update; the first one also raises FirstFrameLoaded.</summary>
        internal void OnFrameLoaded(FrameWindow frame)
        {
            engine.UpdaterManager.Update(-1);
            if (firstLoaded)
                return;
            firstLoaded = true;
            if (FirstFrameLoaded != null)
                FirstFrameLoaded(this, EventArgs.Empty);
        }

        internal void Remove(FrameWindow frame)
        {
            frames.Remove(frame);
            CurrentFrame = frames.Count > 0 ? frames[frames.Count - 1] : null;
            if (frames.Count == 0 && AllFrameClosed != null)
                AllFrameClosed(this, EventArgs.Empty);
        }

        private Engine engine;
        private bool firstLoaded;
        private List<FrameWindow> frames = new List<FrameWindow>();
        private Dictionary<string, EventHandler> handlers = new Dictionary<string, EventHandler>();
    }

    /// <summary>Reads the program's string table (Resources/strings.xml).</summary>
    public class StringManager
    {
        public StringManager(PathManager pathManager)
        {
            this.pathManager = pathManager;
            string path = Path.Combine(pathManager.ResourceDir, "strings.xml");
            if (File.Exists(path))
            {
                foreach (XElement item in XDocument.Load(path).Root.Elements("String"))
                    strings[(string)item.Attribute("id")] = item.Value;
            }
        }

        public string GetString(string id)
        {
            string text;
            return strings.TryGetValue(id, out text) ? text : id;
        }

        /// <summary>Gets a message with numbered arguments %1, %2, … as a .NET format string ({0}, {1}, …).</summary>
        public string GetFormatString(string id)
        {
            return System.Text.RegularExpressions.Regex.Replace(GetString(id), "%([1-9])", match => "{" + (match.Groups[1].Value[0] - '1') + "}");
        }

        public string GetFormatString(string id, ContainerType type)
        {
            return GetFormatString(id);
        }

        public string GetString(string id, ContainerType type)
        {
            return GetString(id);
        }

        /// <summary>Gets a string; with removeMnemonic the access-key marker '&amp;' is taken out.</summary>
        public string GetString(string id, bool removeMnemonic)
        {
            string text = GetString(id);
            return removeMnemonic ? text.Replace("&", string.Empty) : text;
        }

        /// <summary>The program's name, as message titles show it.</summary>
        public string AppName
        {
            get { return pathManager.AppName; }
        }

        private PathManager pathManager;
        private Dictionary<string, string> strings = new Dictionary<string, string>();
    }

    public class PathManager
    {
        public const string DefaultUxXmlName = "hpdf_ux.xml";

        public PathManager(string productName, string versionName, string appName)
        {
            AppName = appName;
            AppDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), productName, versionName, appName);
        }

        public static string ExeDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public string AppName { get; private set; }
        public string UxXmlName { get { return DefaultUxXmlName; } }
        public string CultureName { get { return CultureInfo.CurrentUICulture.Name; } }

        /// <summary>The address of the product's online pages: the setting HPDF_ONLINE_URL, else this machine.</summary>
        public static string OnlineUrl
        {
            get { return Environment.GetEnvironmentVariable("HPDF_ONLINE_URL") ?? "http://localhost/hpdf"; }
        }

        public string OfficeHoneyPotUrl { get { return OnlineUrl + "/honeypot"; } }
        public string DramezaDocsSubscriptionUrl { get { return OnlineUrl + "/subscription"; } }

        /// <summary>The program's folder in the user's application data.</summary>
        public string AppDataDir { get; private set; }

        /// <summary>The folder of the shortcuts to recent files, with a trailing separator.</summary>
        public string AppDataRecentDir
        {
            get { return Path.Combine(AppDataDir, "Recent") + Path.DirectorySeparatorChar; }
        }

        public string ResourceDir
        {
            get { return Path.Combine(ExeDir, "Resources"); }
        }

        public static string GetRealCultureName(string cultureName, ThemeInfo themeInfo, string appName, string versionName)
        {
            return string.IsNullOrEmpty(cultureName) ? CultureInfo.CurrentUICulture.Name : cultureName;
        }

        public static bool IsRtlCulture(string cultureName)
        {
            return new CultureInfo(cultureName).TextInfo.IsRightToLeft;
        }
    }

    public enum ImageCategory
    {
        Original,
        DEFAULT,
        kNormal,
        Normal,
        White,
        Small,
        Dialog,
        UI,
        Image,
    }

    /// <summary>No art is shipped: every image is blank.</summary>
    public class ImageManager
    {
        public ImageManager(Engine engine)
        {
            this.engine = engine;
        }

        public Image GetImage(string name, ImageCategory category)
        {
            return Image.CreateNullImage(engine, 16, 16);
        }

        public Image GetImage(string name)
        {
            return GetImage(name, ImageCategory.Original);
        }

        /// <summary>Registers a drawn item. An item is drawn again through its image's RequestSource, so
        /// the stand-in needs no record of it.</summary>
        public void AddOwnerDraw(int actionId, int groupIndex, int itemIndex, Data data)
        {
        }

        /// <summary>Gives the item a fresh placeholder of the size, for its owner to draw again when it is shown.</summary>
        public void ResetOwnerDraw(int actionId, int groupIndex, int itemIndex, Data data, OwnerDrawingInfo info, int width, int height, RoutedEventHandler requestSource)
        {
            info.Data = data;
            data.Image = Image.CreateNullImage(engine, width, height);
            data.Image.Tag = info;
            data.Image.RequestSource += requestSource;
        }

        private Engine engine;
    }

    /// <summary>No skin art is shipped: every image is blank.</summary>
    public class SkinManager
    {
        public SkinManager(Engine engine)
        {
            this.engine = engine;
        }

        public Image GetImage(string name)
        {
            return engine.ImageManager.GetImage(name);
        }

        private Engine engine;
    }

    /// <summary>Maps context-menu indexes to the menus of the UX layout and opens them.</summary>
    public class ContextMenuManager
    {
        public ContextMenuManager(Engine engine)
        {
            this.engine = engine;
            OnInit(menuMap);
        }

        protected virtual void OnInit(IDictionary<int, string> menuMap)
        {
        }

        public void Open(string menuId)
        {
            Widget menu = engine.FrameManager.UxXmlLoader.Build(engine, "ContextMenus").Find(m => m.Id == menuId);
            if (menu != null)
                Open(menu);
        }

        /// <summary>A context menu of the layout file, by its id, for the program to hook up before it opens it.</summary>
        public Talretec.Controls.Views.ContextMenu Load(string menuId, bool recursive = true)
        {
            Widget menu = engine.FrameManager.UxXmlLoader.Build(engine, "ContextMenus").Find(m => m.Id == menuId);
            if (menu == null)
                return null;
            Talretec.Controls.Views.ContextMenu contextMenu = new Talretec.Controls.Views.ContextMenu(engine);
            foreach (Widget item in menu.Children)
                contextMenu.Add(item);
            return contextMenu;
        }

        /// <summary>Opens the menu for the widget it belongs to.</summary>
        public void Open(Widget menu, Widget owner, Widget target)
        {
            Open(menu);
        }

        /// <summary>Opens a menu of the widget's children at the pointer; a click on an item closes it.</summary>
        public void Open(Widget menu)
        {
            opened = new System.Windows.Controls.ContextMenu();
            opened.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(delegate (object sender, RoutedEventArgs e) { ((System.Windows.Controls.ContextMenu)sender).IsOpen = false; }));
            foreach (Widget item in menu.Children)
            {
                FrameworkElement native = item.GetNativeImpl();
                if (native.Parent is System.Windows.Controls.ItemsControl)
                    ((System.Windows.Controls.ItemsControl)native.Parent).Items.Remove(native);
                opened.Items.Add(native);
            }
            opened.IsOpen = true;
        }

        /// <summary>A context menu is open.</summary>
        public bool IsOpenedContextMenu(bool includeSubMenu)
        {
            return opened != null && opened.IsOpen;
        }

        private Engine engine;
        private Dictionary<int, string> menuMap = new Dictionary<int, string>();
        private System.Windows.Controls.ContextMenu opened;
    }

    /// <summary>The application framework: options and the splash delegates.</summary>
    public class Framework
    {
        public Framework(Engine engine)
        {
            Engine = engine;
        }

        public Engine Engine { get; private set; }

        public bool IsOption(string option)
        {
            return options.Contains(option);
        }

        public void ErrorMessage(string message)
        {
            MessageBox.Show(message, Engine.PathManager.AppName, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void InfoMessage(string message)
        {
            MessageBox.Show(message, Engine.PathManager.AppName, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public void InfoMessageUsingKey(string stringId)
        {
            InfoMessage(Engine.StringManager.GetString(stringId));
        }

        public DialogResult WarningMessage(string message, string caption, MessageButtons buttons)
        {
            return WarningMessage(message, caption, (int)buttons) == (int)MessageResult.OK ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>Shows a warning with OK (type 0), OK and Cancel (type 1) or Yes and No (type 4); answers the button pressed
        /// (IDOK = 1, IDCANCEL = 2, IDYES = 6, IDNO = 7).</summary>
        public int WarningMessage(string message, string caption, int type)
        {
            MessageBoxResult result = MessageBox.Show(message, string.IsNullOrEmpty(caption) ? Engine.PathManager.AppName : caption,
                type == (int)MessageButton.YesNo ? MessageBoxButton.YesNo : type == (int)MessageButton.OKCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK, MessageBoxImage.Warning);
            return result == MessageBoxResult.Yes ? (int)MessageResult.Yes : result == MessageBoxResult.No ? (int)MessageResult.No : result == MessageBoxResult.Cancel ? (int)MessageResult.Cancel : (int)MessageResult.OK;
        }

        public int WarningMessage(string message, string caption)
        {
            return WarningMessage(message, caption, (int)MessageButton.OK);
        }

        /// <summary>Shows a warning to the user; answers the button pressed (IDOK = 1).</summary>
        public int WarningMessage(string message)
        {
            if (hideSplash != null)
                hideSplash();
            MessageBox.Show(message, Engine.PathManager.AppName, MessageBoxButton.OK, MessageBoxImage.Warning);
            if (restoreSplash != null)
                restoreSplash();
            return (int)MessageResult.OK;
        }

        /// <summary>A warning with a help topic; the stand-in has no help topics.</summary>
        public int WarningMessage(string message, string caption, int type, object owner, int helpId, string helpKey)
        {
            return WarningMessage(message, caption, type);
        }

        /// <summary>Updates the widgets of the current frame.</summary>
        public void Update(UpdateFlag flag)
        {
            Engine.UpdaterManager.Update((int)flag);
        }

        public void Update(int flag, bool immediately)
        {
            Engine.UpdaterManager.Update(flag);
        }

        /// <summary>The progress dialog of a piece of work. STATE_START runs the site's work and completes it (the dialog
        /// shows until the work is done); STATE_CANCEL closes the dialog of that id, which is no longer shown.</summary>
        public void ProgressDlg(int id, string title, string message, int state, Talretec.Controls.ProgressDlg.IProgressEngineSite site, bool modal)
        {
            if (state == (int)Talretec.Controls.ProgressDlg.ProgressState.STATE_START && site != null)
                site.Complete(site.Run());
        }

        public void SettingAppSplashDelegate(Action hideSplash, Action restoreSplash)
        {
            this.hideSplash = hideSplash;
            this.restoreSplash = restoreSplash;
        }

        public void RemoveAppSplashDelegate()
        {
            hideSplash = null;
            restoreSplash = null;
        }

        private HashSet<string> options = new HashSet<string>();
        private Action hideSplash;
        private Action restoreSplash;
    }
}
