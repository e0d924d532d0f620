// Stand-in for the Talretec UI framework: the native WPF controls (Talretec.Controls.Native).
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public class ScrollBarImpl : ScrollBar { }

    public class DocumentTabButtonImpl : Button { }

    public class ButtonImpl : Button { }

    public class ScrollImpl : ScrollViewer { }

    public class ListImpl : ListBox
    {
        public bool isAllowSelectionWithRightButton;

        public ScrollImpl ScrollViewer { get; set; }
    }

    public static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);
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
