/*
 * Hosts a native document view window inside WPF. The constructor creates the view proxy,
 * BuildWindowCore asks it for a native window under the given parent and attaches the parent
 * layout as its site, and DestroyWindowCore detaches the event handlers. Size changes only set a
 * flag, and the next WPF rendering pass invalidates the native window once, so several resizes
 * between passes cause a single repaint. Key-up and left-button-up messages trigger an update of
 * the owning frame before normal processing.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls;

using HpdfAppModule;
using Talretec.Controls.Native;

namespace Hpdf.View
{
    public sealed class HpdfViewHost : HwndHost
    {
        #region Fields

        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONUP = 0x0202;

        private HpdfDocumentViewLayout m_ParentView = null;
        private HpdfFrame m_HpdfFrame = null;

        /// <summary>
        /// The native window handle from InitNativeView. It stays zero until BuildWindowCore runs,
        /// which stops the rendering handler from invalidating early.
        /// </summary>
        private IntPtr view = IntPtr.Zero;

        #endregion

        #region Properties

        public HpdfViewProxy ViewProxy { get; private set; }
        private bool IsNeedUpdate { get; set; }
        #endregion

        #region Constructors and Destructor

        public HpdfViewHost(HpdfDocumentViewLayout parentView, HpdfFrame frame)
        {
            m_ParentView = parentView;
            m_HpdfFrame = frame;

            ViewProxy = new HpdfViewProxy();

            this.SizeChanged += new SizeChangedEventHandler(this_SizeChanged);
            IsNeedUpdate = false;
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// HwndHost calls this when the host gets a parent window; the returned HandleRef pairs the
        /// native handle with this host.
        /// </summary>
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            Size sizeDoc = Size.Empty;
            if (m_HpdfFrame.FrameWindow != null)
                sizeDoc = m_HpdfFrame.FrameWindow.GetDocumentSpaceSize();

            Marshal.GetHINSTANCE(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0]);

            view = this.ViewProxy.InitNativeView(hwndParent.Handle, 0, 0);
          
            ViewProxy.SetViewSiteProxy(m_ParentView);

            // CompositionTarget.Rendering is a static event; DestroyWindowCore unsubscribes it
            // again.
            CompositionTarget.Rendering += CompositionTarget_Rendering;

            return new HandleRef(this, view);
        }

		private void this_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
            IsNeedUpdate = true;
		}

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (view != IntPtr.Zero && IsNeedUpdate)
            {
                // A null rectangle invalidates the whole client area; false means the background
                // is not erased.
                NativeMethods.InvalidateRect(view, IntPtr.Zero, false);
                IsNeedUpdate = false;
            }
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam,
           IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_KEYUP:
                case WM_LBUTTONUP:
                    {
                        // After each key release or left click, the owning frame is updated with
                        // this flag, and the message still reaches the base handler.
                        m_HpdfFrame.Update(0x80000);
                    }
                    break;
            }

            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            this.SizeChanged -= new SizeChangedEventHandler(this_SizeChanged);
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            DestroyView();
        }

        public void DestroyView()
        {
        }

        public void SetFocus()
        {
            if (ViewProxy == null)
                return;

            ViewProxy.SetFocus();
        }

        public bool HasFocus()
        {
            if (ViewProxy == null)
                return false;

            return ViewProxy.HasFocus();
        }

        /// <summary>
        /// The arguments are passed to the native view unchanged.
        /// </summary>
        public void OnScroll(int bar, int commandType, int pos)
        {
            if (ViewProxy != null)
                ViewProxy.OnScroll(bar, commandType, pos);
        }
        
        #endregion
    }
}
