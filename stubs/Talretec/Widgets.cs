// Stand-in for the Talretec UI framework: widgets (Talretec.Controls.Widgets, .Panels), images and
// data items. Plain classes; each widget creates its WPF element only when GetNativeImpl is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Linq;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Widgets
{
    public class Widget
    {
        public Engine Engine { get; private set; }
        public string Id { get; private set; }
        public string Command { get; private set; }
        public string Caption { get; private set; }
        public List<Widget> Children { get; private set; }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (native != null)
                    native.IsEnabled = value;
            }
        }

        /// <summary>Creates the widget an element of a layout file names: Button, Edit, List or Panel.</summary>
        internal static Widget Create(Engine engine, XElement element)
        {
            Type type = Type.GetType("Talretec.Controls.Widgets." + element.Name.LocalName)
                ?? Type.GetType("Talretec.Controls.Panels." + element.Name.LocalName);
            if (type == null)
                return null;
            Widget widget = (Widget)Activator.CreateInstance(type);
            widget.Engine = engine;
            widget.Id = (string)element.Attribute("id");
            widget.Command = (string)element.Attribute("command");
            widget.Caption = engine.StringManager.GetString((string)element.Attribute("caption") ?? string.Empty, true);
            widget.IsEnabled = true;
            widget.Children = new List<Widget>();
            widget.Load(element);
            foreach (XElement child in element.Elements())
            {
                Widget item = Create(engine, child);
                if (item != null)
                    widget.Children.Add(item);
            }
            return widget;
        }

        protected virtual void Load(XElement element)
        {
        }

        public Widget Find(string id, bool recursive)
        {
            foreach (Widget child in Children)
            {
                if (child.Id == id)
                    return child;
                Widget found = recursive ? child.Find(id, true) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        public FrameworkElement GetNativeImpl()
        {
            if (native == null)
            {
                native = CreateNativeImpl();
                native.IsEnabled = isEnabled;
            }
            return native;
        }

        protected virtual FrameworkElement CreateNativeImpl()
        {
            return new System.Windows.Controls.Label() { Content = Caption };
        }

        public void Update(int flag)
        {
            Engine.UpdaterManager.Update(this, flag);
            foreach (Widget child in Children)
                child.Update(flag);
        }

        public void Dispose()
        {
            foreach (Widget child in Children)
                child.Dispose();
            native = null;
        }

        private FrameworkElement native;
        private bool isEnabled;
    }

    /// <summary>A command button: a click runs the actor of its command.</summary>
    public class Button : Widget
    {
        protected override FrameworkElement CreateNativeImpl()
        {
            ButtonImpl button = new ButtonImpl() { Content = Caption };
            button.Click += delegate { Engine.ActorManager.Run(Command, this); };
            return button;
        }
    }

    public class Edit : Widget
    {
        public string Text { get; set; }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.TextBox box = new System.Windows.Controls.TextBox() { Text = Text };
            box.TextChanged += delegate
            {
                Text = box.Text;
                Engine.FrameManager.RaiseEvent(this, "TextChanged");
            };
            return box;
        }
    }

    public class List : Widget
    {
        public event EventHandler Commanding;
        public event EventHandler ExecuteContextMenu;

        public bool IsFixColCount { get; private set; }
        public int ColCount { get; private set; }
        public DataSource ItemsSource { get; private set; }
        public List<int> SelectedIndexes { get; private set; }

        public int ItemsCount
        {
            get { return ItemsSource.Count; }
        }

        public int SelectedIndex
        {
            get { return SelectedIndexes.Count > 0 ? SelectedIndexes[0] : -1; }
        }

        public double ActualWidth
        {
            get { return GetNativeImpl().ActualWidth; }
        }

        protected override void Load(XElement element)
        {
            IsFixColCount = (bool?)element.Attribute("fixColCount") ?? false;
            ColCount = (int?)element.Attribute("colCount") ?? 0;
            ItemsSource = new DataSource();
            SelectedIndexes = new List<int>();
        }

        public void RemoveAll()
        {
            ItemsSource.Clear();
            SelectedIndexes.Clear();
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            ListImpl list = new ListImpl();
            list.ItemsSource = ItemsSource;
            list.SelectionChanged += delegate
            {
                SelectedIndexes.Clear();
                foreach (object item in list.SelectedItems)
                    SelectedIndexes.Add(list.Items.IndexOf(item));
            };
            list.MouseDoubleClick += delegate { if (Commanding != null) Commanding(this, EventArgs.Empty); };
            list.MouseRightButtonUp += delegate { if (ExecuteContextMenu != null) ExecuteContextMenu(this, EventArgs.Empty); };
            return list;
        }
    }
}

namespace Talretec.Controls.Panels
{
    public class Panel : Widget
    {
        public Widget GetAt(int index)
        {
            return Children[index];
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            foreach (Widget child in Children)
                panel.Children.Add(child.GetNativeImpl());
            return panel;
        }
    }
}

namespace Talretec.Controls
{
    public class Image
    {
        public Image(Engine engine, BitmapSource source)
        {
            Source = source;
            IsValid = true;
        }

        public ImageSource Source { get; private set; }
        public DispatcherOperation DispatcherOperation { get; set; }
        public bool IsValid { get; set; }

        /// <summary>A transparent image of the given size.</summary>
        public static Image CreateNullImage(Engine engine, int width, int height)
        {
            BitmapSource blank = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, new byte[width * height * 4], width * 4);
            return new Image(engine, blank);
        }

        public static void ResetDispatcherOperation(Image image)
        {
            image.DispatcherOperation.Abort();
            image.DispatcherOperation = null;
        }

        public void Dispose()
        {
            Source = null;
            IsValid = false;
        }
    }

    public class Data
    {
        public Image Image { get; set; }
    }

    public class DataSource : List<Data>
    {
        public Data GetAt(int index)
        {
            return index >= 0 && index < Count ? this[index] : null;
        }
    }
}
