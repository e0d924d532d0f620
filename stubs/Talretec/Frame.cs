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
                WorkspaceItem item = workspaceItemFactory.Create((string)element.Attribute("id"));
                if (item != null)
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
    public class WorkspaceItem
    {
        public WorkspaceItem(Engine engine)
        {
        }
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
}
