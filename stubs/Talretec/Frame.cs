// Stand-in for the Talretec UI framework: the UX layout loader, command factory, splash screen,
// dialogs and browser helper (Talretec.Frame, Talretec.Office, Talretec.SplashScreen). Plain classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Frame
{
    public interface ICommandFactory
    {
        Command Create(string commandName);
    }

    public interface IWorkspaceItemFactory
    {
        WorkspaceItem Create(string workspaceName);
    }
}

namespace Talretec.Frame.Loader
{
    using Talretec.Frame;

    /// <summary>Builds widgets from the program's UX layout file (sections Frame, Launcher, ContextMenus, Workspaces).</summary>
    public class UxXmlLoader
    {
        public UxXmlLoader(string path)
        {
            document = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Ux"));
        }

        public void RegisterWorkspaceItemFactory(IWorkspaceItemFactory factory)
        {
            workspaceItemFactory = factory;
        }

        public List<Widget> Build(Engine engine, string section)
        {
            return Build(engine, document.Root.Element(section));
        }

        /// <summary>The keys of the layout's Accelerators section and the commands they run.</summary>
        public Dictionary<System.Windows.Input.Key, string> GetAccelerators()
        {
            Dictionary<System.Windows.Input.Key, string> accelerators = new Dictionary<System.Windows.Input.Key, string>();
            XElement section = document.Root.Element("Accelerators");
            if (section != null)
            {
                foreach (XElement element in section.Elements("Accelerator"))
                    accelerators[(System.Windows.Input.Key)Enum.Parse(typeof(System.Windows.Input.Key), (string)element.Attribute("key"))] = (string)element.Attribute("command");
            }
            return accelerators;
        }

        public List<WorkspaceItem> BuildWorkspaces()
        {
            List<WorkspaceItem> items = new List<WorkspaceItem>();
            XElement section = document.Root.Element("Workspaces");
            if (section == null || workspaceItemFactory == null)
                return items;
            foreach (XElement element in section.Elements("Workspace"))
            {
                WorkspaceItem item = workspaceItemFactory.Create((string)element.Attribute("name"));
                if (item == null)
                    continue;
                item.Load(element);
                items.Add(item);
            }
            return items;
        }

        public static List<Widget> BuildFile(Engine engine, string path)
        {
            return Build(engine, File.Exists(path) ? XDocument.Load(path).Root : null);
        }

        private static List<Widget> Build(Engine engine, XElement section)
        {
            List<Widget> widgets = new List<Widget>();
            if (section == null)
                return widgets;
            foreach (XElement element in section.Elements())
            {
                Widget widget = Widget.Create(engine, element);
                if (widget != null)
                    widgets.Add(widget);
            }
            return widgets;
        }

        private XDocument document;
        private IWorkspaceItemFactory workspaceItemFactory;
    }
}

namespace Talretec.Controls.Views
{
    /// <summary>A workspace of the frame window (a side pane): the widgets of its Workspace element of the UX
    /// layout. It is visible while the user has it open.</summary>
    public class WorkspaceItem
    {
        public WorkspaceItem(Engine engine)
        {
            Engine = engine;
            Visibility = AttrType.Visibility.Hidden;
        }

        public event EventHandler Initialized;

        public Engine Engine { get; private set; }
        public string Id { get; private set; }
        public string Caption { get; private set; }
        public AttrType.Visibility Visibility { get; private set; }

        public Widget Find(string id, bool recursive)
        {
            return Widget.Find(widgets, id, recursive);
        }

        public virtual void Update(int flag)
        {
            foreach (Widget widget in widgets)
                widget.Update(flag);
        }

        /// <summary>Asked before the workspace is shown; false keeps it closed.</summary>
        public virtual bool OnBeforeShowVisibilityStatus()
        {
            return true;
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

        /// <summary>Builds the widgets of the workspace's layout element, then raises Initialized.</summary>
        internal void Load(XElement element)
        {
            Id = (string)element.Attribute("id");
            Caption = Engine.StringManager.GetString((string)element.Attribute("caption") ?? string.Empty, true);
            foreach (XElement child in element.Elements())
            {
                Widget widget = Widget.Create(Engine, child);
                if (widget != null)
                    widgets.Add(widget);
            }
            if (Initialized != null)
                Initialized(this, EventArgs.Empty);
        }

        /// <summary>The workspace pane the workspace is shown in.</summary>
        public WorkspaceManager Workspace { get; internal set; }

        /// <summary>Show (or Visible) opens the workspace in its pane, when it agrees; Hide closes it.</summary>
        public AttrType.Visibility VisibilityStatus
        {
            get { return Visibility; }
            set
            {
                if (value == AttrType.Visibility.Visible)
                    Workspace.Show(this);
                else
                    Workspace.Hide(this);
            }
        }

        /// <summary>Opens the workspace when it agrees; it is then updated.</summary>
        internal bool Show()
        {
            if (!OnBeforeShowVisibilityStatus())
                return false;
            Visibility = AttrType.Visibility.Visible;
            Update(-1);
            return true;
        }

        internal void Hide()
        {
            Visibility = AttrType.Visibility.Hidden;
        }

        internal FrameworkElement GetNativeImpl()
        {
            if (native == null)
            {
                System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel() { Width = 240 };
                foreach (Widget widget in widgets)
                    panel.Children.Add(widget.GetNativeImpl());
                native = panel;
            }
            return native;
        }

        private List<Widget> widgets = new List<Widget>();
        private FrameworkElement native;
    }

    /// <summary>The frame window's workspace pane, at the right: a button for each workspace opens it (and
    /// closes the open one), or closes it again. One workspace is open at a time.</summary>
    public class WorkspaceManager
    {
        public WorkspaceManager(List<WorkspaceItem> items)
        {
            this.items = items;
            System.Windows.Controls.DockPanel pane = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.StackPanel buttonPanel = new System.Windows.Controls.StackPanel();
            System.Windows.Controls.DockPanel.SetDock(buttonPanel, System.Windows.Controls.Dock.Right);
            pane.Children.Add(buttonPanel);
            pane.Children.Add(shown);
            foreach (WorkspaceItem item in items)
            {
                WorkspaceItem workspace = item;
                workspace.Workspace = this;
                System.Windows.Controls.Primitives.ToggleButton button = new System.Windows.Controls.Primitives.ToggleButton() { Content = workspace.Caption };
                button.Click += delegate
                {
                    if (button.IsChecked == true)
                        Show(workspace);
                    else
                        Hide(workspace);
                };
                buttons.Add(workspace, button);
                buttonPanel.Children.Add(button);
            }
            Pane = pane;
        }

        public FrameworkElement Pane { get; private set; }

        /// <summary>The workspace of that id; recursive, also a widget of that id in a workspace.</summary>
        public object Find(string id, bool recursive)
        {
            object found = items.Find(item => item.Id == id);
            foreach (WorkspaceItem item in items)
                found = found ?? (recursive ? item.Find(id, true) : null);
            return found;
        }

        internal void Show(WorkspaceItem workspace)
        {
            foreach (WorkspaceItem item in items)
                item.Hide();
            bool isShown = workspace.Show();
            foreach (KeyValuePair<WorkspaceItem, System.Windows.Controls.Primitives.ToggleButton> button in buttons)
                button.Value.IsChecked = isShown && button.Key == workspace;
            shown.Content = isShown ? workspace.GetNativeImpl() : null;
        }

        internal void Hide(WorkspaceItem workspace)
        {
            workspace.Hide();
            buttons[workspace].IsChecked = false;
            if (shown.Content == workspace.GetNativeImpl())
                shown.Content = null;
        }

        private List<WorkspaceItem> items;
        private System.Windows.Controls.ContentControl shown = new System.Windows.Controls.ContentControl();
        private Dictionary<WorkspaceItem, System.Windows.Controls.Primitives.ToggleButton> buttons = new Dictionary<WorkspaceItem, System.Windows.Controls.Primitives.ToggleButton>();
    }
}

namespace Talretec.SplashScreen
{
    /// <summary>Plain splash screen: it keeps its progress and visibility; no art is drawn.</summary>
    public class SplashScreen
    {
        public SplashScreen(string appName, string uxXmlName, string defaultUxXmlName, string culture, bool isRtl, string exeDir, Rect workingRect)
        {
        }

        public double Progress { get; set; }
        public bool IsVisible { get; private set; }

        /// <summary>The address of an image of the program's resources; empty when there is none (no art is shipped).</summary>
        public static string GetImageUri(string appName, string uxXmlName, string defaultUxXmlName, string culture, bool isRtl, string exeDir, string fileName)
        {
            string path = System.IO.Path.Combine(exeDir, "Resources", fileName);
            return System.IO.File.Exists(path) ? new Uri(path).AbsoluteUri : string.Empty;
        }

        public void Show(double progress)
        {
            Progress = progress;
            Show();
        }

        public void Show()
        {
            IsVisible = true;
        }

        public void Hide()
        {
            IsVisible = false;
        }

        public void Close()
        {
            IsVisible = false;
        }
    }
}

namespace Talretec.Office.Util
{
    using Talretec.Controls.Widgets;

    /// <summary>Colours as the engine's colour sets hold them: item 513 the colour type (0 none, 1 solid),
    /// item 512 the ARGB value.</summary>
    public static class ParameterSetUtil
    {
        private const int kArgbItem = 512, kColorTypeItem = 513;

        public static ColorInfo ToColorInfo(TalretecParameterSet set)
        {
            if (set.GetInt(kColorTypeItem) == 0)
                return null;
            uint argb = unchecked((uint)set.GetInt(kArgbItem));
            return new ColorInfo(System.Windows.Media.Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb), null, null, null);
        }

        public static TalretecParameterSet ToColorParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set = new TalretecParameterSet(0);
            set.SetInt(kColorTypeItem, (int)ASC_TYPE.INT32, 1);
            set.SetInt(kArgbItem, (int)ASC_TYPE.INT32, unchecked((int)colorInfo.Argb));
            return set;
        }
    }

    /// <summary>No web browser engine is started by this stand-in, so there is nothing to shut down.</summary>
    public static class TalretecWebBrowserUtil
    {
        public static void Shutdown()
        {
        }
    }
}

namespace Talretec.Office.Dlg
{
    /// <summary>Creates a dialog by its name: the ParameterSetDlg class of that name taking an Engine.</summary>
    public class DlgFactory
    {
        public DlgFactory(Engine engine)
        {
            this.engine = engine;
        }

        public ParameterSetDlg Create(string dlgName)
        {
            if (string.IsNullOrEmpty(dlgName))
                return null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = TypeFinder.Find(assembly, dlgName, typeof(ParameterSetDlg));
                if (type != null)
                    return (ParameterSetDlg)Activator.CreateInstance(type, engine);
            }
            return null;
        }

        private Engine engine;
    }
}

namespace Talretec.Office.Controls { internal class Placeholder { } }
namespace Talretec.Office.Ctrl { internal class Placeholder { } }
namespace Talretec.Frame.Util { internal class Placeholder { } }
namespace Talretec.Office.Dlg.Other_Dlg { internal class Placeholder { } }
namespace Talretec.Office.Dlg.Controls { internal class Placeholder { } }
namespace Talretec.Controls.Framework { internal class Placeholder { } }
namespace Talretec.Controls.Server { internal class Placeholder { } }
namespace Talretec.Controls.Dialogs { internal class Placeholder { } }
namespace Talretec.Controls.Actions { internal class Placeholder { } }
namespace Talretec.Controls.Marker { internal class Placeholder { } }
namespace Talretec.Controls.Messaging.Native { internal class Placeholder { } }
namespace Talretec.Controls.Runtime { internal class Placeholder { } }
namespace Talretec.Controls.Utilities { internal class Placeholder { } }
namespace Talretec.Controls.Presentations.Xaml { internal class Placeholder { } }
namespace Talretec.Controls.Widgets.PropertyEditor { internal class Placeholder { } }
namespace Talretec.Controls.Native.PropertyEditor { internal class Placeholder { } }
namespace Talretec.Foundation.UI { internal class Placeholder { } }
namespace Talretec.Hnml { internal class Placeholder { } }
namespace Talretec.Office.IO.Marker { internal class Placeholder { } }
namespace Talretec.QuickHelp { internal class Placeholder { } }
namespace Talretec.Frame.Logger { internal class Placeholder { } }
namespace Talretec.Controls.Setting { internal class Placeholder { } }
namespace Talretec.Controls.Event { internal class Placeholder { } }
namespace Talretec.Controls.Extensions { internal class Placeholder { } }
namespace Talretec.Controls.Attrs { internal class Placeholder { } }
namespace Talretec.Controls.Framework.JobLib { internal class Placeholder { } }
namespace Talretec.Controls.Framework.BufferLib { internal class Placeholder { } }
namespace Talretec.Controls.PropertySet { internal class Placeholder { } }
namespace Talretec.Office.UI { internal class Placeholder { } }
namespace Talretec.Controls.ViewStyle { internal class Placeholder { } }
namespace Talretec.Controls.LogCollector { internal class Placeholder { } }
namespace Talretec.Controls.Core { internal class Placeholder { } }
namespace Talretec.Controls.Commands { internal class Placeholder { } }
namespace Talretec.Controls.CommandManager { internal class Placeholder { } }
namespace Talretec.Controls.CppWrapper { internal class Placeholder { } }
namespace Talretec.Controls.TaskPane { internal class Placeholder { } }
namespace Talretec.Controls.Actors { internal class Placeholder { } }
namespace Talretec.Foundation.Interface { internal class Placeholder { } }
namespace Talretec.Drawing { internal class Placeholder { } }
namespace Vml.Office.Drawing { internal class Placeholder { } }
namespace Talretec.Controls.Manager
{
    /// <summary>Tool-tip help: no tips are shown by this stand-in.</summary>
    public class TipManager { }
    public class TIPMessage { }
}
namespace Talretec.Controls.ProgressDlg
{
    /// <summary>Work that the framework's progress dialog runs.</summary>
    public interface IProgressEngineSite
    {
        bool IsSupportCancel();
        void Cancel();
        IntPtr Run();
        void Complete(IntPtr param);
    }

    public enum ProgressState
    {
        STATE_START,
        STATE_CANCEL,
    }
}
