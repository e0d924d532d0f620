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
    /// <summary>What every shown widget offers: its visibility and its enabled state.</summary>
    public interface IView
    {
        AttrType.Visibility Visibility { get; set; }
        bool IsEnabled { get; set; }
    }

    public class Widget : IView
    {
        public Widget()
        {
        }

        /// <summary>A widget the program makes itself (not from a layout file).</summary>
        public Widget(Engine engine)
        {
            Engine = engine;
            Children = new List<Widget>();
            isEnabled = true;
        }

        public Engine Engine { get; private set; }
        public string Id { get; private set; }
        public string Command { get; internal set; }
        public List<Widget> Children { get; private set; }
        /// <summary>The widget that holds this one in its layout; null for a top-level widget.</summary>
        public Widget Parent { get; internal set; }
        public Command CommandRef
        {
            get { return string.IsNullOrEmpty(Command) ? null : Engine.CommandManager.GetCommand(Command); }
            set { Command = value == null ? null : value.Name; }
        }

        /// <summary>The command whose updater updates the widget: its command, or the one it had while the program
        /// has cleared it (a button whose updater makes it a menu).</summary>
        internal string UpdaterCommand
        {
            get { return string.IsNullOrEmpty(Command) ? updaterCommand : (updaterCommand = Command); }
        }

        /// <summary>The text shown on the widget (a string id of the layout is looked up in the string table).</summary>
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (native is System.Windows.Controls.ContentControl)
                    ((System.Windows.Controls.ContentControl)native).Content = value;
            }
        }

        public AttrType.Visibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                if (native != null)
                    native.Visibility = value == AttrType.Visibility.Visible ? System.Windows.Visibility.Visible : value == AttrType.Visibility.Hidden ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Collapsed;
            }
        }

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

        /// <summary>Creates the widget an element of a layout file names: a framework widget, or a widget class of the program.</summary>
        internal static Widget Create(Engine engine, XElement element)
        {
            Type type = Type.GetType("Talretec.Controls.Widgets." + element.Name.LocalName)
                ?? Type.GetType("Talretec.Controls.Panels." + element.Name.LocalName);
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                type = type ?? (assembly.IsDynamic ? null : TypeFinder.Find(assembly, element.Name.LocalName, typeof(Widget)));
            if (type == null)
                return null;
            Widget widget = (Widget)Activator.CreateInstance(type);
            widget.Engine = engine;
            widget.Id = (string)element.Attribute("id");
            widget.Command = (string)element.Attribute("command");
            widget.caption = engine.StringManager.GetString((string)element.Attribute("caption") ?? string.Empty, true);
            widget.IsEnabled = true;
            widget.Children = new List<Widget>();
            widget.Load(element);
            foreach (XElement child in element.Elements())
            {
                Widget item = Create(engine, child);
                if (item != null)
                {
                    item.Parent = widget;
                    widget.Children.Add(item);
                }
            }
            return widget;
        }

        protected virtual void Load(XElement element)
        {
        }

        public Widget Find(string id)
        {
            return Find(id, true);
        }

        public Widget Find(string id, bool recursive)
        {
            return Find(Children, id, recursive);
        }

        /// <summary>The widget of that id among the widgets (and, recursive, their children).</summary>
        internal static Widget Find(List<Widget> widgets, string id, bool recursive)
        {
            foreach (Widget widget in widgets)
            {
                if (widget.Id == id)
                    return widget;
                Widget found = recursive ? widget.Find(id, true) : null;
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
                Visibility = visibility;
            }
            return native;
        }

        protected virtual FrameworkElement CreateNativeImpl()
        {
            return new System.Windows.Controls.Label() { Content = Caption };
        }

        public virtual void Update(int flag)
        {
            Engine.UpdaterManager.Update(this, flag);
            foreach (Widget child in Children)
                child.Update(flag);
        }

        public void Focus()
        {
            GetNativeImpl().Focus();
        }

        public void Dispose()
        {
            foreach (Widget child in Children)
                child.Dispose();
            native = null;
        }

        /// <summary>Raises Commanding and BindCommanding: the user acted on the widget.</summary>
        protected void OnCommanding()
        {
            OnCommanding(EventArgs.Empty);
        }

        protected void OnCommanding(EventArgs e)
        {
            if (Commanding != null)
                Commanding(this, e);
            if (BindCommanding != null)
                BindCommanding(this, e);
        }

        public event EventHandler Commanding;
        public event EventHandler BindCommanding;

        private FrameworkElement native;
        private string updaterCommand;
        private bool isEnabled;
        private string caption;
        private AttrType.Visibility visibility;
    }

    /// <summary>An item of a menu or a bar that can be checked.</summary>
    public class MenuItemBase : Talretec.Controls.Views.View
    {
        public MenuItemBase()
        {
        }

        public MenuItemBase(Engine engine)
            : base(engine)
        {
        }

        public bool IsChecked { get; set; }
    }

    /// <summary>A command button: a click raises Commanding and runs the actor of its command, or in menu style opens
    /// its children as a menu.</summary>
    public class Button : MenuItemBase
    {
        public Button()
        {
        }

        public Button(Engine engine)
            : base(engine)
        {
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (button != null)
                    button.Image = value;
            }
        }

        public string ToolTip { get; set; }
        public bool BorderVisibility { get; set; }
        public ContainerType ContainerType { get; set; }
        public int FontSize { get; set; }
        public ButtonStyle ButtonStyle { get; set; }
        /// <summary>The colour of the caption; null for the button's own colour.</summary>
        public Color? TextColor { get; private set; }

        public void SetTextColor(Color color)
        {
            TextColor = color;
        }

        /// <summary>Adds a menu item that runs a command (the caption is a string id or a text).</summary>
        public void Add(string caption, string command)
        {
            Add(caption, command, null, null);
        }

        public void Add(string caption, string command, Image image, string accessKey)
        {
            Button item = new Button(Engine) { Caption = Engine.StringManager.GetString(caption, true), Image = image, Command = command };
            Add(item);
        }

        public void Add(Widget item)
        {
            item.Parent = this;
            Children.Add(item);
        }

        public void Clear()
        {
            Children.Clear();
        }

        /// <summary>The colour of the caption.</summary>
        public System.Windows.Media.Color FontColor
        {
            get { return fontColor; }
            set
            {
                fontColor = value;
                if (button != null)
                    button.Foreground = new System.Windows.Media.SolidColorBrush(value);
            }
        }

        /// <summary>A button with child widgets (a drop-down menu) shows them below itself; in menu style a click shows them.</summary>
        protected override FrameworkElement CreateNativeImpl()
        {
            if (Children.Count == 0 || ButtonStyle == ButtonStyle.Menu)
                return CreateButton();
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            panel.Children.Add(CreateButton());
            foreach (Widget child in Children)
                panel.Children.Add(child.GetNativeImpl());
            return panel;
        }

        private FrameworkElement CreateButton()
        {
            button = new ButtonImpl() { Content = Caption, ToolTip = ToolTip };
            button.Click += delegate
            {
                OnCommanding();
                if (ButtonStyle == ButtonStyle.Menu)
                    Engine.ContextMenuManager.Open(this);
                else if (!string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            return button;
        }

        private ButtonImpl button;
        private Image image;
        private System.Windows.Media.Color fontColor;
    }

    /// <summary>A button of a dialog's button row (OK, Cancel).</summary>
    public class DialogButton : Button
    {
    }

    /// <summary>A caption, or an image when it has one.</summary>
    public class Label : Widget
    {
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (label != null)
                    label.Content = value == null ? (object)Caption : new System.Windows.Controls.Image() { Source = value.Source };
            }
        }

        public double Width { get { return GetNativeImpl().Width; } set { GetNativeImpl().Width = value; } }
        public double Height { get { return GetNativeImpl().Height; } set { GetNativeImpl().Height = value; } }

        /// <summary>The tool tip of the label.</summary>
        public string Desc
        {
            get { return desc; }
            set
            {
                desc = value;
                if (label != null)
                    label.ToolTip = value;
            }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            label = (System.Windows.Controls.Label)base.CreateNativeImpl();
            label.ToolTip = desc;
            Image = image;
            return label;
        }

        private System.Windows.Controls.Label label;
        private Image image;
        private string desc;
    }

    /// <summary>A frame of a fixed size (attributes width and height) around its children.</summary>
    public class Border : Widget
    {
        public double Width { get; private set; }
        public double Height { get; private set; }

        protected override void Load(XElement element)
        {
            Width = (double?)element.Attribute("width") ?? 200;
            Height = (double?)element.Attribute("height") ?? 200;
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            foreach (Widget child in Children)
                panel.Children.Add(child.GetNativeImpl());
            return new System.Windows.Controls.Border() { Width = Width, Height = Height, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = panel };
        }
    }

    /// <summary>Its child widgets in a frame under its caption.</summary>
    public class GroupBox : Widget
    {
        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            foreach (Widget child in Children)
                panel.Children.Add(child.GetNativeImpl());
            return new System.Windows.Controls.GroupBox() { Header = Caption, Content = panel };
        }
    }

    public class Separator : Widget
    {
        public Separator()
        {
        }

        public Separator(Engine engine)
            : base(engine)
        {
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            return new System.Windows.Controls.Separator();
        }
    }

    /// <summary>A password entry; each change of the text raises Commanding.</summary>
    public class Password : Widget
    {
        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                if (box != null && box.Password != text)
                    box.Password = text;
            }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            box = new System.Windows.Controls.PasswordBox() { Password = Text };
            box.PasswordChanged += delegate
            {
                text = box.Password;
                OnCommanding();
            };
            return box;
        }

        private System.Windows.Controls.PasswordBox box;
        private string text = string.Empty;
    }

    public interface ICheckable
    {
        bool IsChecked { get; set; }
        bool IsEnabled { get; set; }
        event EventHandler Commanding;
    }

    public interface ISelectEditable
    {
        string Id { get; }
        int SelectedIndex { get; set; }
        DataSource ItemsSource { get; }
        bool IsEnabled { get; set; }
        Data GetItemAt(int index);
    }

    /// <summary>A list whose items a context menu acts on: the item the menu was opened on.</summary>
    public interface IMultiSelectEditable : ISelectEditable
    {
        int ExecuteIndex { get; }
    }

    /// <summary>The look of a button: a plain button, or a button that opens its child widgets as a menu.</summary>
    public enum ButtonStyle
    {
        Normal,
        Menu,
    }

    /// <summary>A pane that shows or folds away its one child widget.</summary>
    public class Expander : Widget
    {
        public Widget Child
        {
            get { return Children.Count == 0 ? null : Children[0]; }
        }
    }

    /// <summary>A check box; a click raises Commanding.</summary>
    public class Check : Widget, ICheckable
    {
        /// <summary>Checked, unchecked, or null when the items it stands for differ.</summary>
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (box != null)
                    box.IsChecked = value;
            }
        }

        bool ICheckable.IsChecked
        {
            get { return isChecked == true; }
            set { IsChecked = value; }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            box = new System.Windows.Controls.CheckBox() { Content = Caption, IsChecked = isChecked };
            box.Click += delegate
            {
                isChecked = box.IsChecked;
                OnCommanding();
                if (!string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            return box;
        }

        private System.Windows.Controls.CheckBox box;
        private bool? isChecked = false;
    }

    /// <summary>A drop-down list of the items its layout element holds (Item elements with caption and tag);
    /// with editable="true" the user may also type a text (EditingText), and each key raises BindCommanding.</summary>
    public class Combo : Widget, ISelectEditable
    {
        public event EventHandler DropDownOpened;

        public DataSource ItemsSource { get; private set; }

        public int ItemsCount
        {
            get { return ItemsSource.Count; }
        }

        public string EditingText
        {
            get { return box == null ? null : box.Text; }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                if (box != null)
                    box.SelectedIndex = value;
            }
        }

        public Data GetItemAt(int index)
        {
            return ItemsSource.GetAt(index);
        }

        public Data GetSelectedItem()
        {
            return selectedIndex < 0 ? null : ItemsSource.GetAt(selectedIndex);
        }

        public void AddItem(Data data)
        {
            data.DataSourceIndex = ItemsSource.Count;
            ItemsSource.Add(data);
        }

        public void RemoveAll()
        {
            ItemsSource.Clear();
        }

        /// <summary>The caption of the selected item, or "".</summary>
        public string Text
        {
            get { return GetSelectedItem() == null ? string.Empty : GetSelectedItem().Caption; }
        }

        /// <summary>The index of the first item with that caption, or -1.</summary>
        public int FindString(string caption)
        {
            for (int i = 0; i < ItemsSource.Count; i++)
            {
                if (ItemsSource[i].Caption == caption)
                    return i;
            }
            return -1;
        }

        protected override void Load(XElement element)
        {
            isEditable = (bool?)element.Attribute("editable") ?? false;
            ItemsSource = new DataSource();
            foreach (XElement item in element.Elements("Item"))
                AddItem(new Data() { Caption = Engine.StringManager.GetString((string)item.Attribute("caption") ?? string.Empty), Tag = (string)item.Attribute("tag") });
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            box = new System.Windows.Controls.ComboBox() { DisplayMemberPath = "Caption", ItemsSource = ItemsSource, SelectedIndex = selectedIndex, IsEditable = isEditable, MinWidth = 120 };
            box.SelectionChanged += delegate
            {
                if (selectedIndex == box.SelectedIndex)
                    return;
                selectedIndex = box.SelectedIndex;
                OnCommanding();
                if (!string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            box.DropDownOpened += delegate { if (DropDownOpened != null) DropDownOpened(this, EventArgs.Empty); };
            box.KeyDown += delegate (object sender, System.Windows.Input.KeyEventArgs e) { OnCommanding(e); };
            return box;
        }

        private System.Windows.Controls.ComboBox box;
        private int selectedIndex = -1;
        private bool isEditable;
    }

    public class Progress : Widget
    {
        public double Cur
        {
            get { return cur; }
            set
            {
                cur = value;
                if (bar != null)
                    bar.Value = value;
            }
        }

        public double Max
        {
            get { return max; }
            set
            {
                max = value;
                if (bar != null)
                    bar.Maximum = value;
            }
        }

        public bool IsIndeterminate { get; set; }

        /// <summary>The text shown over the bar.</summary>
        public string Text
        {
            get { return bar == null ? null : bar.ToolTip as string; }
            set
            {
                if (bar != null)
                    bar.ToolTip = value;
            }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            bar = new System.Windows.Controls.ProgressBar() { Maximum = max, Value = cur, IsIndeterminate = IsIndeterminate, MinWidth = 200, Height = 16 };
            return bar;
        }

        private System.Windows.Controls.ProgressBar bar;
        private double cur;
        private double max = 100;
    }

    /// <summary>A read-only rich text box.</summary>
    public class RichEdit : Widget
    {
        public System.Windows.Documents.FlowDocument Document
        {
            get { return ((System.Windows.Controls.RichTextBox)GetNativeImpl()).Document; }
        }

        public double FontSize { get { return box().FontSize; } set { box().FontSize = value; } }
        public Thickness Margin { get { return box().Margin; } set { box().Margin = value; } }
        public double MinWidth { get { return box().MinWidth; } set { box().MinWidth = value; } }
        public double Width { get { return box().Width; } set { box().Width = value; } }
        public bool IsDocumentEnabled { get { return box().IsDocumentEnabled; } set { box().IsDocumentEnabled = value; } }

        public bool BorderVisibility
        {
            get { return box().BorderThickness.Left > 0; }
            set { box().BorderThickness = new Thickness(value ? 1 : 0); }
        }

        public void SetContextMenu(System.Windows.Controls.ContextMenu menu)
        {
            box().ContextMenu = menu;
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            return new System.Windows.Controls.RichTextBox() { IsReadOnly = true };
        }

        private System.Windows.Controls.RichTextBox box()
        {
            return (System.Windows.Controls.RichTextBox)GetNativeImpl();
        }
    }

    public class Edit : Widget
    {
        public Edit()
        {
        }

        /// <summary>An edit the program makes itself (a result view).</summary>
        public Edit(Engine engine)
            : base(engine)
        {
        }

        public event System.Windows.Controls.TextChangedEventHandler TextChanged;

        public bool IsEditable { get; set; } = true;
        public bool Multiline { get; set; }
        /// <summary>The size in pixels; negative sizes fit the content (-2) or the container.</summary>
        public double Width { get; set; }
        public double Height { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (box != null && box.Text != value)
                    box.Text = value;
            }
        }

        public void SelectAll()
        {
            if (box != null)
                box.SelectAll();
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            box = new System.Windows.Controls.TextBox() { Text = Text, MinWidth = 32, IsReadOnly = !IsEditable, AcceptsReturn = Multiline, TextWrapping = Multiline ? TextWrapping.Wrap : TextWrapping.NoWrap };
            box.KeyDown += delegate (object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == System.Windows.Input.Key.Enter && !string.IsNullOrEmpty(Command))
                    e.Handled = Engine.ActorManager.Run(Command, this);
            };
            box.TextChanged += delegate (object sender, System.Windows.Controls.TextChangedEventArgs e)
            {
                text = box.Text;
                if (TextChanged != null)
                    TextChanged(this, e);
                Engine.FrameManager.RaiseEvent(this, "TextChanged");
            };
            return box;
        }

        private System.Windows.Controls.TextBox box;
        private string text;
    }

    /// <summary>A group of options (Item elements of its layout element); choosing one raises Commanding.</summary>
    public class Radio : Widget
    {
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                if (panel != null)
                {
                    for (int i = 0; i < panel.Children.Count; i++)
                        ((System.Windows.Controls.RadioButton)panel.Children[i]).IsChecked = i == value;
                }
            }
        }

        protected override void Load(XElement element)
        {
            foreach (XElement item in element.Elements("Item"))
                items.Add(Engine.StringManager.GetString((string)item.Attribute("caption") ?? string.Empty));
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            panel = new System.Windows.Controls.StackPanel();
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                System.Windows.Controls.RadioButton option = new System.Windows.Controls.RadioButton() { Content = items[i], IsChecked = i == selectedIndex };
                option.Checked += delegate
                {
                    selectedIndex = index;
                    OnCommanding();
                };
                panel.Children.Add(option);
            }
            return panel;
        }

        private System.Windows.Controls.StackPanel panel;
        private List<string> items = new List<string>();
        private int selectedIndex = -1;
    }

    /// <summary>A slider; moving it raises Commanding.</summary>
    public class Slider : Widget
    {
        public double Cur
        {
            get { return cur; }
            set
            {
                cur = value;
                if (slider != null)
                    slider.Value = value;
            }
        }

        public double Min
        {
            get { return min; }
            set
            {
                min = value;
                if (slider != null)
                    slider.Minimum = value;
            }
        }

        public double Max
        {
            get { return max; }
            set
            {
                max = value;
                if (slider != null)
                    slider.Maximum = value;
            }
        }

        protected override void Load(XElement element)
        {
            min = (double?)element.Attribute("min") ?? 0;
            max = (double?)element.Attribute("max") ?? 100;
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            slider = new System.Windows.Controls.Slider() { Minimum = min, Maximum = max, Value = cur, Width = 120 };
            slider.ValueChanged += delegate
            {
                if (cur == slider.Value)
                    return;
                cur = slider.Value;
                OnCommanding();
                if (!string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            return slider;
        }

        private System.Windows.Controls.Slider slider;
        private double cur;
        private double min;
        private double max;
    }

    /// <summary>A list of data items, each shown as its image and caption; an image is asked for
    /// (RequestSource) when its item is shown. A click raises Commanding.</summary>
    public class List : Widget, IMultiSelectEditable
    {
        public event EventHandler ExecuteContextMenu;

        /// <summary>The item a context menu was opened on.</summary>
        public int ExecuteIndex { get; private set; }

        public bool IsFixColCount { get; private set; }
        public int ColCount { get; private set; }
        /// <summary>The indexes of the selected items; setting them selects those items.</summary>
        public IList<int> SelectedIndexes
        {
            get { return selectedIndexes; }
            set
            {
                List<int> indexes = new List<int>(value);
                selectedIndexes.Clear();
                selectedIndexes.AddRange(indexes);
                if (list == null)
                    return;
                list.SelectedItems.Clear();
                foreach (int index in indexes)
                    list.SelectedItems.Add(ItemsSource.GetAt(index));
            }
        }

        public DataSource ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                SelectedIndexes.Clear();
                if (list != null)
                    list.ItemsSource = value;
            }
        }

        public Data SelectedItem
        {
            get { return ItemsSource.GetAt(SelectedIndex); }
        }

        /// <summary>The text the list shows while it is empty.</summary>
        public void SetNoList(string text)
        {
            noListText = text;
            if (list != null)
                list.NoListText = text;
        }

        public int ItemsCount
        {
            get { return ItemsSource.Count; }
        }

        public int SelectedIndex
        {
            get { return selectedIndexes.Count > 0 ? selectedIndexes[0] : -1; }
            set
            {
                selectedIndexes.Clear();
                if (value >= 0)
                    selectedIndexes.Add(value);
                if (list != null)
                    list.SelectedIndex = value;
            }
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
            foreach (XElement item in element.Elements("Item"))
                AddItem(new Data(Engine.StringManager.GetString((string)item.Attribute("caption") ?? string.Empty), null, null));
        }

        public event System.Windows.Input.MouseButtonEventHandler ItemDoubleClick;

        /// <summary>The most the list grows to; it scrolls past it.</summary>
        public double MaxHeight
        {
            get { return GetNativeImpl().MaxHeight; }
            set { GetNativeImpl().MaxHeight = value; }
        }

        /// <summary>The selected items, in the order of SelectedIndexes.</summary>
        public List<Data> SelectedItems
        {
            get { return selectedIndexes.ConvertAll(index => ItemsSource.GetAt(index)); }
        }

        public void AddItem(Data data)
        {
            data.DataSourceIndex = ItemsSource.Count;
            ItemsSource.Add(data);
        }

        public void InsertItem(int index, Data data)
        {
            ItemsSource.Insert(index, data);
        }

        public void RemoveItemAt(int index)
        {
            ItemsSource.RemoveAt(index);
            SelectedIndexes.Remove(index);
        }

        public Data GetItemAt(int index)
        {
            return ItemsSource.GetAt(index);
        }

        public void RemoveAll()
        {
            ItemsSource.Clear();
            SelectedIndexes.Clear();
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(System.Windows.Controls.Image));
            image.SetBinding(System.Windows.Controls.Image.SourceProperty, new System.Windows.Data.Binding("Image.Source"));
            image.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(delegate (object sender, RoutedEventArgs e)
            {
                Data data = ((FrameworkElement)sender).DataContext as Data;
                if (data != null && data.Image != null)
                    data.Image.OnRequestSource(e);
            }));
            FrameworkElementFactory caption = new FrameworkElementFactory(typeof(System.Windows.Controls.TextBlock));
            caption.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding("Caption"));
            caption.SetBinding(System.Windows.Controls.TextBlock.ForegroundProperty, new System.Windows.Data.Binding("CaptionColor") { TargetNullValue = Brushes.Black });
            caption.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            FrameworkElementFactory item = new FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel));
            item.AppendChild(image);
            item.AppendChild(caption);

            list = new ListImpl() { ItemsSource = ItemsSource, SelectionMode = System.Windows.Controls.SelectionMode.Extended, NoListText = noListText };
            list.ItemTemplate = new DataTemplate() { VisualTree = item };
            list.SelectionChanged += delegate
            {
                selectedIndexes.Clear();
                foreach (object selected in list.SelectedItems)
                    selectedIndexes.Add(list.Items.IndexOf(selected));
            };
            list.MouseLeftButtonUp += delegate
            {
                OnCommanding();
                if (!string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            list.MouseRightButtonUp += delegate
            {
                ExecuteIndex = list.SelectedIndex;
                if (ExecuteContextMenu != null)
                    ExecuteContextMenu(this, EventArgs.Empty);
            };
            list.MouseDoubleClick += delegate (object sender, System.Windows.Input.MouseButtonEventArgs e) { if (ItemDoubleClick != null) ItemDoubleClick(this, e); };
            return list;
        }

        private ListImpl list;
        private List<int> selectedIndexes = new List<int>();
        private DataSource itemsSource;
        private string noListText;
    }

    public interface INumberEditable
    {
        double Value { get; set; }
        bool IsDontCare { get; set; }
        bool IsEnabled { get; set; }
    }

    /// <summary>A number field; Enter raises Commanding and runs the widget's command. IsDontCare shows no value.</summary>
    public class SpinCombo : Widget, INumberEditable
    {
        public double Value
        {
            get { return value; }
            set
            {
                this.value = value;
                IsDontCare = false;
            }
        }

        /// <summary>The text shown; an empty text leaves the value unset.</summary>
        public string Text
        {
            get { return isDontCare ? string.Empty : Value.ToString(); }
            set
            {
                double typed;
                if (double.TryParse(value, out typed))
                    Value = typed;
                else
                    IsDontCare = true;
            }
        }

        public bool IsDontCare
        {
            get { return isDontCare; }
            set
            {
                isDontCare = value;
                if (box != null)
                    box.Text = value ? string.Empty : Value.ToString();
            }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            box = new System.Windows.Controls.TextBox() { Text = isDontCare ? string.Empty : value.ToString(), MinWidth = 48 };
            box.KeyDown += delegate (object sender, System.Windows.Input.KeyEventArgs e)
            {
                double typed;
                if (e.Key != System.Windows.Input.Key.Enter || !double.TryParse(box.Text, out typed))
                    return;
                Value = typed;
                OnCommanding();
                if (!string.IsNullOrEmpty(Command))
                    e.Handled = Engine.ActorManager.Run(Command, this);
            };
            return box;
        }

        private System.Windows.Controls.TextBox box;
        private double value;
        private bool isDontCare;
    }

    /// <summary>A number field with up and down steps (a SpinCombo without a list).</summary>
    public class Spin : SpinCombo
    {
    }

    public enum ColorInfoType
    {
        Rgb,
        Scheme,
    }

    /// <summary>A colour: its ARGB value, and the colour scheme it comes from when it is a scheme colour.</summary>
    public class ColorInfo
    {
        public ColorInfo(Color color, object colorScheme, object schemeIndex, object tint)
        {
            Color = color;
            ColorSchemeRef = colorScheme;
            Type = colorScheme == null ? ColorInfoType.Rgb : ColorInfoType.Scheme;
        }

        public Color Color { get; private set; }
        public ColorInfoType Type { get; private set; }
        public object ColorSchemeRef { get; set; }

        public uint Argb
        {
            get { return (uint)(Color.A << 24 | Color.R << 16 | Color.G << 8 | Color.B); }
        }
    }

    /// <summary>A button that shows a colour; a click runs its command with the colour (ColorInfo).</summary>
    public class ColorButton : Button
    {
        public ColorInfo ColorInfo
        {
            get { return colorInfo; }
            set
            {
                colorInfo = value;
                if (swatch != null)
                    swatch.Background = value == null ? null : new SolidColorBrush(value.Color);
            }
        }

        /// <summary>While set, changes made by the program raise no command.</summary>
        public bool IsEventLock { get; set; }
        public bool CaptionVisibility { get; set; }

        protected override FrameworkElement CreateNativeImpl()
        {
            FrameworkElement button = base.CreateNativeImpl();
            swatch = button as System.Windows.Controls.Control;
            ColorInfo = colorInfo;
            return button;
        }

        private ColorInfo colorInfo;
        private System.Windows.Controls.Control swatch;
    }

    /// <summary>A palette of the standard colours; choosing one sets CurrentColor and runs the widget's command.</summary>
    public class ColorPicker : Widget
    {
        public ColorInfo CurrentColor { get; set; }

        /// <summary>The colour scheme the palette's colours come from: none, the palette is of plain colours.</summary>
        public object ColorScheme
        {
            get { return null; }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.WrapPanel palette = new System.Windows.Controls.WrapPanel() { Width = 120 };
            foreach (Color color in new[] { Colors.Black, Colors.White, Colors.Red, Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Colors.Purple, Colors.Gray })
            {
                Color pick = color;
                System.Windows.Controls.Button swatch = new System.Windows.Controls.Button() { Width = 20, Height = 20, Background = new SolidColorBrush(pick) };
                swatch.Click += delegate
                {
                    CurrentColor = new ColorInfo(pick, null, null, null);
                    OnCommanding();
                    if (!string.IsNullOrEmpty(Command))
                        Engine.ActorManager.Run(Command, this);
                };
                palette.Children.Add(swatch);
            }
            return palette;
        }
    }

    /// <summary>A page of a Tab.</summary>
    public class TabItem : Widget
    {
        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            foreach (Widget child in Children)
                panel.Children.Add(child.GetNativeImpl());
            return new System.Windows.Controls.TabItem() { Header = Caption, Content = panel };
        }
    }

    /// <summary>Tab pages (its TabItem children); choosing one raises Commanding and runs the widget's command.</summary>
    public class Tab : Widget
    {
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                if (tab != null)
                    tab.SelectedIndex = value;
            }
        }

        public TabItem SelectedTabItem
        {
            get { return selectedIndex >= 0 && selectedIndex < Children.Count ? Children[selectedIndex] as TabItem : null; }
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            tab = new System.Windows.Controls.TabControl();
            foreach (Widget child in Children)
                tab.Items.Add(child.GetNativeImpl());
            tab.SelectedIndex = selectedIndex;
            tab.SelectionChanged += delegate (object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                if (e.OriginalSource != tab || selectedIndex == tab.SelectedIndex)
                    return;
                selectedIndex = tab.SelectedIndex;
                OnCommanding();
                if (!string.IsNullOrEmpty(Command))
                    Engine.ActorManager.Run(Command, this);
            };
            return tab;
        }

        private System.Windows.Controls.TabControl tab;
        private int selectedIndex;
    }

    /// <summary>A table: its columns are the Column elements of its layout element (caption), its rows the
    /// rows added. A double click raises ItemDbClicked.</summary>
    public class ListView : Widget
    {
        public event EventHandler ItemDbClicked;

        public int RowCount
        {
            get { return rows.Count; }
        }

        public int SelectedIndex
        {
            get { return list == null ? -1 : list.SelectedIndex; }
            set
            {
                if (list != null)
                    list.SelectedIndex = value;
            }
        }

        public void SetNoList(string text)
        {
            noListText = text;
        }

        public void AddRow(object[] cells)
        {
            rows.Add(cells);
        }

        public object GetItem(int row, int column)
        {
            return rows[row][column];
        }

        public void SetItem(object value, int row, int column)
        {
            object[] cells = (object[])rows[row].Clone();
            cells[column] = value;
            rows[row] = cells;
        }

        public void RemoveRow(int row)
        {
            rows.RemoveAt(row);
        }

        /// <summary>The rows as a table whose columns are the cells of a row, in order.</summary>
        public System.Data.DataTable dataTable
        {
            get
            {
                System.Data.DataTable table = new System.Data.DataTable();
                foreach (object[] cells in rows)
                {
                    while (table.Columns.Count < cells.Length)
                        table.Columns.Add();
                    table.Rows.Add(cells);
                }
                return table;
            }
        }

        public void Clear()
        {
            rows.Clear();
        }

        protected override void Load(XElement element)
        {
            foreach (XElement column in element.Elements("Column"))
                columns.Add(Engine.StringManager.GetString((string)column.Attribute("caption") ?? string.Empty));
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.GridView view = new System.Windows.Controls.GridView();
            for (int i = 0; i < columns.Count; i++)
                view.Columns.Add(new System.Windows.Controls.GridViewColumn() { Header = columns[i], DisplayMemberBinding = new System.Windows.Data.Binding("[" + i + "]") });
            list = new System.Windows.Controls.ListView() { View = view, ItemsSource = rows, ToolTip = noListText };
            list.SelectionChanged += delegate { OnCommanding(); };
            list.MouseDoubleClick += delegate { if (ItemDbClicked != null) ItemDbClicked(this, EventArgs.Empty); };
            return list;
        }

        private System.Windows.Controls.ListView list;
        private System.Collections.ObjectModel.ObservableCollection<object[]> rows = new System.Collections.ObjectModel.ObservableCollection<object[]>();
        private List<string> columns = new List<string>();
        private string noListText;
    }

    public enum TreeViewItemStyle
    {
        None,
    }

    /// <summary>An item of a tree: caption, image, tag and child items.</summary>
    public class TreeViewItem
    {
        public TreeViewItem(Engine engine)
        {
            Native = new System.Windows.Controls.TreeViewItem() { Tag = this };
        }

        public TreeViewItemStyle Style { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }

        public string Caption
        {
            get { return Native.Header as string; }
            set { Native.Header = value; }
        }

        public void AddItem(TreeViewItem item)
        {
            Native.Items.Add(item.Native);
        }

        internal System.Windows.Controls.TreeViewItem Native { get; private set; }
    }

    /// <summary>A tree of items; choosing an item raises Commanding.</summary>
    public class TreeView : Widget
    {
        public int ItemsCount
        {
            get { return tree().Items.Count; }
        }

        public TreeViewItem SelectedItem
        {
            get
            {
                System.Windows.Controls.TreeViewItem selected = tree().SelectedItem as System.Windows.Controls.TreeViewItem;
                return selected == null ? null : selected.Tag as TreeViewItem;
            }
        }

        public void SetNoList(string text)
        {
            tree().ToolTip = text;
        }

        public void AddItem(TreeViewItem item)
        {
            tree().Items.Add(item.Native);
        }

        public void RemoveAllItem()
        {
            tree().Items.Clear();
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.TreeView view = new System.Windows.Controls.TreeView();
            view.SelectedItemChanged += delegate { OnCommanding(); };
            return view;
        }

        private System.Windows.Controls.TreeView tree()
        {
            return (System.Windows.Controls.TreeView)GetNativeImpl();
        }
    }

    /// <summary>An item with a tool tip.</summary>
    public class ToolTipData : Talretec.Controls.Data
    {
        public string ToolTip { get; set; }
    }

    /// <summary>A description of an item in three parts: two highlighted expressions and plain text.</summary>
    public class HighlightItem : Widget
    {
        public HighlightItem(Engine engine)
            : base(engine)
        {
        }

        public string Expression2 { get; set; }
        public string Expression3 { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return string.Join(" ", new[] { Expression3, Expression2, Description });
        }
    }

    /// <summary>The framework's hand-over of an owner-drawn item to the code that draws it.</summary>
    public class OwnerDrawingInfo
    {
        public OwnerDrawingInfo(int groupIndex, Data data)
        {
            GroupIndex = groupIndex;
            Data = data;
        }

        public int GroupIndex { get; private set; }
        public Data Data { get; set; }
    }
}

namespace Talretec.Controls.Views
{
    /// <summary>A context menu the program fills with widgets; ContextMenuManager.Open shows it.</summary>
    public class ContextMenu : Talretec.Controls.Widgets.Widget
    {
        public ContextMenu(Engine engine)
            : base(engine)
        {
        }

        public void Add(Widget item)
        {
            Children.Add(item);
        }

        public MenuItemBase FindMenuItem(string id, bool recursive = true)
        {
            return Find(id, recursive) as MenuItemBase;
        }

        public UIElement PlacementTarget { get; set; }
        public System.Windows.Controls.Primitives.PlacementMode Placement { get; set; }
        public bool StaysOpen { get; set; }

        /// <summary>Opening shows the menu's items at its placement target; closing hides them.</summary>
        public bool IsOpen
        {
            get { return opened != null && opened.IsOpen; }
            set
            {
                if (opened != null)
                    opened.IsOpen = false;
                opened = null;
                if (!value)
                    return;
                opened = new System.Windows.Controls.ContextMenu() { PlacementTarget = PlacementTarget, Placement = Placement, StaysOpen = StaysOpen };
                foreach (Widget item in Children)
                    opened.Items.Add(item.GetNativeImpl());
                opened.IsOpen = true;
            }
        }

        private System.Windows.Controls.ContextMenu opened;
    }

    /// <summary>A widget that is shown (a control, as opposed to a layout panel).</summary>
    public class View : Talretec.Controls.Widgets.Widget
    {
        public View()
        {
        }

        public View(Engine engine)
            : base(engine)
        {
        }
    }
}

namespace Talretec.Controls.Panels
{
    /// <summary>Lays its children out in a row or a column (attribute orientation="horizontal").</summary>
    public class Linear : Panel
    {
        protected override void Load(XElement element)
        {
            horizontal = (string)element.Attribute("orientation") == "horizontal";
        }

        protected override FrameworkElement CreateNativeImpl()
        {
            System.Windows.Controls.StackPanel panel = (System.Windows.Controls.StackPanel)base.CreateNativeImpl();
            panel.Orientation = horizontal ? System.Windows.Controls.Orientation.Horizontal : System.Windows.Controls.Orientation.Vertical;
            return panel;
        }

        private bool horizontal;
    }

    /// <summary>Rows of widgets: each child element is one row, its children the widgets of that row.</summary>
    public class Grid : Linear
    {
        public int RowCount
        {
            get { return Children.Count; }
        }

        public List<Widget> GetRowWidget(int row)
        {
            return Children[row].Children;
        }
    }

    public class Panel : Widget
    {
        public Widget GetAt(int index)
        {
            return Children[index];
        }

        public int Count
        {
            get { return Children.Count; }
        }

        public void Add(Widget item)
        {
            Children.Add(item);
        }

        public void Clear()
        {
            Children.Clear();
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

        /// <summary>Raised when the image is shown, for its owner to draw it.</summary>
        public event RoutedEventHandler RequestSource;

        public BitmapSource Source { get; private set; }
        public double Width { get { return Source == null ? 0 : Source.Width; } }
        public double Height { get { return Source == null ? 0 : Source.Height; } }
        public DispatcherOperation DispatcherOperation { get; set; }
        public bool IsValid { get; set; }
        public int RefCount { get; set; }
        public object Tag { get; set; }

        /// <summary>The icon the shell shows for the file.</summary>
        public static Image CreateFromIcon(Engine engine, string path)
        {
            using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(path))
                return new Image(engine, System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
        }

        /// <summary>An image of a GDI bitmap; the bitmap handle is released.</summary>
        public static Image CreateFromHBitmap(Engine engine, IntPtr hBitmap)
        {
            try
            {
                return new Image(engine, System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
            }
            finally
            {
                NativeMethods.DeleteObject(hBitmap);
            }
        }

        /// <summary>A transparent placeholder of the given size, not yet valid: its owner is still to draw it.</summary>
        public static Image CreateNullImage(Engine engine, int width, int height)
        {
            BitmapSource blank = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, new byte[width * height * 4], width * 4);
            return new Image(engine, blank) { IsValid = false };
        }

        internal void OnRequestSource(RoutedEventArgs e)
        {
            if (RequestSource != null)
                RequestSource(this, e);
        }

        /// <summary>Ends the image's pending load, if any.</summary>
        public static void ResetDispatcherOperation(Image image)
        {
            if (image.DispatcherOperation != null)
                image.DispatcherOperation.Abort();
            image.DispatcherOperation = null;
        }

        /// <summary>Releases one holder's reference; the image is freed when no holder is left.</summary>
        public void Dispose()
        {
            if (RefCount > 0)
                RefCount--;
            if (RefCount > 0)
                return;
            Source = null;
            IsValid = false;
        }
    }

    /// <summary>An item of a list or combo: an image, a caption and a tag; image and caption changes are shown.</summary>
    public class Data : System.ComponentModel.INotifyPropertyChanged
    {
        public Data()
        {
        }

        public Data(string caption, Image image, object tag)
        {
            this.caption = caption;
            this.image = image;
            Tag = tag;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public Image Image
        {
            get { return image; }
            set { image = value; OnPropertyChanged("Image"); }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnPropertyChanged("Caption"); }
        }

        public object Tag { get; set; }
        public int DataSourceIndex { get; set; }

        /// <summary>The colour of the caption; null for the list's own colour.</summary>
        public Brush CaptionColor
        {
            get { return captionColor; }
            set { captionColor = value; OnPropertyChanged("CaptionColor"); }
        }

        /// <summary>A widget that describes the item beside its caption.</summary>
        public object Desc { get; set; }

        public void Dispose()
        {
            if (image != null)
                image.Dispose();
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        private Image image;
        private string caption;
        private Brush captionColor;
    }

    public static class AttrType
    {
        public enum Visibility
        {
            Visible,
            Hidden,
            Collapsed,
            Invisible = Collapsed,
            Hide = Hidden,
            AUTO = Visible,
            VISIBLE = Visible,
            Show = Visible,
            HIDDEN = Hidden,
            /// <summary>Shown (a widget's normal state).</summary>
            Normal = Visible,
            /// <summary>Shown; whether it can be used is its enabled state.</summary>
            Enabled = Visible,
            /// <summary>Not shown while it has nothing to show.</summary>
            Disabled = Collapsed,
        }

        public enum UpdateType
        {
            /// <summary>The title of the document window (it shows the signed-in account).</summary>
            UPDATE_DOCUMENT_TITLE = 0x10,
        }
    }

    public class DataSource : System.Collections.ObjectModel.ObservableCollection<Data>
    {
        public DataSource()
        {
        }

        public DataSource(Engine engine)
        {
        }

        public Data GetAt(int index)
        {
            return index >= 0 && index < Count ? this[index] : null;
        }
    }
}
