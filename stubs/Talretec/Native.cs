// Stand-in for the Talretec UI framework: the native WPF controls (Talretec.Controls.Native).
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public class ScrollBarImpl : ScrollBar { }

    public class DocumentTabButtonImpl : Button { }

    /// <summary>A button that shows its image in place of its caption once it has one.</summary>
    public class ButtonImpl : Button
    {
        public Talretec.Controls.Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Content = new System.Windows.Controls.Image() { Source = value.Source, Width = value.Width, Height = value.Height };
            }
        }

        private Talretec.Controls.Image image;
    }

    public class ScrollImpl : ScrollViewer { }

    /// <summary>A list box whose template scrolls its items in a ScrollImpl, and shows NoListText while it is empty.</summary>
    public class ListImpl : ListBox
    {
        public bool isAllowSelectionWithRightButton;

        /// <summary>The panel that shows the items; null until the list is shown.</summary>
        public ItemsPresenter StackPanel
        {
            get { return GetTemplateChild("PART_ItemsPresenter") as ItemsPresenter; }
        }

        public ListImpl()
        {
            FrameworkElementFactory scroll = new FrameworkElementFactory(typeof(ScrollImpl), "PART_ScrollViewer");
            scroll.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter), "PART_ItemsPresenter"));
            FrameworkElementFactory noList = new FrameworkElementFactory(typeof(TextBlock), "PART_NoList");
            noList.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            noList.SetValue(TextBlock.TextProperty, new System.Windows.TemplateBindingExtension(TagProperty));
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(scroll);
            grid.AppendChild(noList);
            Template = new ControlTemplate(typeof(ListImpl)) { VisualTree = grid };
        }

        public string NoListText { get; set; }

        /// <summary>The empty list shows NoListText (through Tag, which its template shows).</summary>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            Tag = Items.Count == 0 ? NoListText : null;
        }

        public ScrollImpl ScrollViewer
        {
            get { return Template.FindName("PART_ScrollViewer", this) as ScrollImpl; }
        }
    }

    public static class NativeMethods
    {
        public enum ShowCommands
        {
            SW_NORMAL = 1,
            SW_SHOWNORMAL = 1,
        }

        /// <summary>Opens the file or address with the program the system has for it.</summary>
        public static IntPtr ShellExecute(IntPtr owner, string operation, string file, string parameters, string directory, ShowCommands show)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, parameters ?? string.Empty) { UseShellExecute = true, WorkingDirectory = directory ?? string.Empty });
            return new IntPtr(33);
        }

        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}

namespace Talretec.Controls.Native
{
    public static class WinAPI
    {
        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;
    }
}
