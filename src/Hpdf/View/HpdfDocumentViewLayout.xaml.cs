/*
 * Hosts the native document view inside a WPF grid and connects its scrolling to WPF scroll bars.
 * The native side pushes scroll ranges through SetScrollInfo, which draws them on the matching
 * bar. It also remembers them, so GetScrollInfo can hand the same range back with the position
 * clamped. User moves on the bars travel the other way: the ValueChanged handlers turn each WPF
 * scroll event into a command code and pass it through OnScroll to the view host, which then takes
 * focus. GetNativeView and Dispose use the host without a null check, so InitializeViewHost must
 * run first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Native;
using Hpdf.Util;

namespace Hpdf.View
{
    /// <summary>
    /// HpdfDocumentViewLayout.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HpdfDocumentViewLayout : Grid, HpdfAppModule.IHpdfViewSiteProxy
    {
        //----------------------------------------
        // 멤버 변수들
        //----------------------------------------

        /// <summary>
        /// 프레임 클래스
        /// </summary>
        private HpdfFrame m_Frame;
        
        /// <summary>
        /// View-Plugin과 Adapter 역할을 담당하는 클래스 
        /// </summary>
        private HpdfViewHost m_ViewHost;
                        
        // 수직 스크롤바 정보
        private HpdfAppModule.ScrollInfo curVertScrollInfo;
        
        //수평 스크롤바 정보
        private HpdfAppModule.ScrollInfo curHorzScrollInfo;

        //------------------------------------------
        // 생성자
        //------------------------------------------
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="frame">프레임</param>
        public HpdfDocumentViewLayout(HpdfFrame frame)
        {
            // InitializeComponent creates the named XAML elements, so it must run before
            // HorizontalScrollBar is touched.
            InitializeComponent();
            m_Frame = frame;
            // Pins the horizontal bar to left-to-right so its value grows to the right even when
            // the surrounding flow direction is right-to-left.
            HorizontalScrollBar.FlowDirection = FlowDirection.LeftToRight;
        }

        //------------------------------------------
        // 함수
        //------------------------------------------
        /// <summary>
        /// 할당한 자원을 해제한다.(Workspace의 GetControl 함수에서 생성된 컨트롤이라면
        /// Workspace에서 자동으로 Dispose를 호출하기 때문에 그 외 경우 호출해야 한다.)
        /// </summary>
        public void Dispose()
        {
            // 문서뷰어(ViewHost) 해제하기
            m_ViewHost.Dispose();
            // Clearing the reference lets a later InitializeViewHost create a new host instead of
            // returning early.
            m_ViewHost = null;
            return;
        }

        /// <summary>
        /// 문서뷰어(ViewHost) 생성하기
        /// </summary>
        public void InitializeViewHost()
        {
            // The guard makes repeated calls harmless: only one host is created and added to
            // ViewPane.
            if(m_ViewHost != null)
            {
                return;
            }

            // 1. 문서뷰어(ViewHost) 생성
            m_ViewHost = new HpdfViewHost(this, m_Frame);
            
            // 2. 문서뷰어(ViewHost)를 Adapter에 추가하기
            ViewPane.Children.Add(m_ViewHost);
        }

        /// <summary>
        /// 문서뷰어(ViewProxy) 구하기
        /// </summary>
        public HpdfAppModule.HpdfViewProxy GetNativeView()
        {
            // Depends on InitializeViewHost having run, because the host is dereferenced without a
            // check.
            return  m_ViewHost.ViewProxy;
        }

        /// <summary>
        /// Forwards a scroll command from the WPF bars to the host and then gives the host focus.
        /// Before the host exists, or after Dispose, it does nothing.
        /// </summary>
        public void OnScroll(int bar, int scrollCommand, int pos)
        {
            if(m_ViewHost != null)
            {
                m_ViewHost.OnScroll(bar, scrollCommand, pos);
                m_ViewHost.SetFocus();
            }
        }

        /// <summary>
        /// 가로(세로) 스크롤바를 보이거나 숨기기
        /// </summary>
        /// <param name="bar">대상 스크롤바</param>
        /// <param name="isVisible">보이기(true) or 숨기기(false)</param>
        private void VisibleScrollbar(int bar, bool isVisible)
        {
            // A bar value other than SB_HORZ or SB_VERT changes nothing.
            switch (bar)
            {
                case WinAPI.SB_HORZ:
                    if (isVisible)
                    {
                        double horizontalScrollBarHeight = HorizontalScrollBar.ActualHeight;
                        // With GridUnitType.Auto the numeric value has no effect on layout. The
                        // row takes its size from its visible content, so in practice the bar
                        // itself sets the height.
                        ScrollView.RowDefinitions[1].Height = new GridLength(horizontalScrollBarHeight, GridUnitType.Auto);
                        HorizontalScrollBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Hiding works by collapsing the bar: the auto-sized row then has no
                        // visible content and shrinks to nothing.
                        ScrollView.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Auto);
                        HorizontalScrollBar.Visibility = Visibility.Collapsed;
                    }
                    break;

                case WinAPI.SB_VERT:
                    if (isVisible)
                    {
                        double verticalScrollBarWidth = VerticalScrollBar.ActualWidth;
                        ScrollView.ColumnDefinitions[1].Width = new GridLength(verticalScrollBarWidth, GridUnitType.Auto);
                        // The vertical side shows or hides the whole pane together with its page
                        // up and page down buttons, not just the bar.
                        VerticalScrollPane.Visibility = Visibility.Visible;
                        VerticalScrollBar.Visibility = Visibility.Visible;
                        PageUpButton.Visibility = Visibility.Visible;
                        PageDownButton.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ScrollView.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);
                        VerticalScrollPane.Visibility = Visibility.Collapsed;
                        VerticalScrollBar.Visibility = Visibility.Collapsed;
                        PageUpButton.Visibility = Visibility.Collapsed;
                        PageDownButton.Visibility = Visibility.Collapsed;
                    }
                    break;
            }
        }

        /// <summary>
        /// 스크롤바 구하기
        /// </summary>
        /// <param name="bar"></param>
        /// <returns></returns>
        private ScrollBarImpl GetScrollBar(int bar)
        {
            ScrollBarImpl scrollbar;
            // Any value other than SB_VERT, including an unexpected one, maps to the horizontal
            // bar.
            if (bar == WinAPI.SB_VERT)
            {
                scrollbar = VerticalScrollBar;
            }
            else
            {
                scrollbar = HorizontalScrollBar;
            }
            return scrollbar;
        }

        /// <summary>
        /// 스크롤바의 상태(최소값, 최대값, 이동!!) 값들 구하기
        /// </summary>
        /// <param name="bar">수평/수직 스크롤바의 정보(상태정보)를 추출함.</param>
        /// <param name="scInfo">스크롤바 상태</param>
        public void GetScrollInfo(int bar, HpdfAppModule.ScrollInfo scInfo)
        {
            HpdfAppModule.ScrollInfo curScInfo;
            // Any bar other than SB_VERT reads the stored horizontal record.
            if(WinAPI.SB_VERT == bar)
            {
                curScInfo = curVertScrollInfo;
            } else {
                curScInfo = curHorzScrollInfo;
            }
            scInfo.nMin = curScInfo.nMin;
            scInfo.nMax = curScInfo.nMax;
            scInfo.nPage = curScInfo.nPage;

            // The reported position is clamped to the range 0 to nMax. For example, with nMax 500
            // a stored nPos of 620 is reported as 500, and a stored -3 is reported as 0. This
            // clamps against nMax, while SetScrollInfo clamps against nMax minus nPage.
            if (curScInfo.nPos <= 0)
            {
                scInfo.nPos = 0;
            }
            else if (curScInfo.nPos >= curScInfo.nMax)
            {
                scInfo.nPos = curScInfo.nMax;
            }
            else
            {
                scInfo.nPos = curScInfo.nPos;
            }
            
        }

        /// <summary>
        /// 스크롤바를 그리기
        /// </summary>
        /// <param name="bar">수평/수직 스크롤바의 정보(상태정보)로 그림.</param>
        /// <param name="scInfo">스크롤바 상태</param>
        public void SetScrollInfo(int bar, HpdfAppModule.ScrollInfo scInfo)
        {
            // 1. 스크롤바 가져옴
            ScrollBarImpl scrollbar = GetScrollBar(bar);

            // 2. 스크롤바 그림
            scrollbar.Minimum = scInfo.nMin;
            // A WPF bar's Maximum is the thumb's top position, so the page size is subtracted. For
            // example, nMin 0, nMax 1000 and nPage 200 give Maximum 800 and ViewportSize 200, and
            // the thumb covers a fifth of the track.
            scrollbar.Maximum = scInfo.nMax - scInfo.nPage;
            scrollbar.ViewportSize = scInfo.nPage;
            // The drawn position is clamped to the range 0 to Maximum; with the numbers above, an
            // nPos of 950 is drawn at 800.
            if (scInfo.nPos <= 0)
            {
                scrollbar.Value = 0;
            }
            else if (scInfo.nPos >= scrollbar.Maximum)
            {
                scrollbar.Value = (int)scrollbar.Maximum;
            }
            else
            {
                scrollbar.Value = scInfo.nPos;
            }

            // 3. 스크롤바 추적
            if (bar == WinAPI.SB_VERT)
            {
                // The incoming info is remembered per bar so that later GetScrollInfo calls can
                // answer from it.
                curVertScrollInfo =  scInfo;
            }
            else
            {
                curHorzScrollInfo = scInfo;
            }

            // Every scroll info change ends with a frame update in the INIT context.
            m_Frame.Update((int)HpdfAppModule.HpdfUpdateContext.INIT);
            return;
        }

        /// <summary>
        /// Pdfviewer 컨트롤 기능 중 단축키 기능 구현 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ProcessShortCut(int key)
        {
            // Maps the Win32 virtual-key code to the WPF Key enumeration.
            Key k = KeyInterop.KeyFromVirtualKey(key);

            // KeyEventArgs 생성하기
            KeyEventArgs args = new KeyEventArgs(
                                 Keyboard.PrimaryDevice,
                                 PresentationSource.FromVisual(this),
                                 0,
                                 k);
            
            return false;
        }

        //------------------------------------------
        // Event Procedure
        //------------------------------------------
        #region Event Procedure

        // 세로 스크롤바 이벤트 처리
        private void VerticalScrollBar_ValueChanged(object sender, RoutedEventArgs args)
        {
            // Only events that carry ScrollEventArgs are acted on; any other routed event is
            // ignored.
            System.Windows.Controls.Primitives.ScrollEventArgs e = args as System.Windows.Controls.Primitives.ScrollEventArgs;
            if(e == null)
            {
                return;
            }
            // Converts the WPF ScrollEventType into the numeric scroll command that OnScroll
            // passes on, and truncates NewValue to an int position.
            int nScrollCode = HpdfScrollUtil.ConvertScrollCommandType(e.ScrollEventType);
            int nPos = (int)e.NewValue;

            OnScroll(WinAPI.SB_VERT, nScrollCode, nPos);
            // Marking the event handled stops it from bubbling further up the element tree.
            e.Handled = true;
        }

        // 가로 스크롤바 이벤트 처리
        private void HorizontalScrollBar_ValueChanged(object sender, RoutedEventArgs args)
        {
            System.Windows.Controls.Primitives.ScrollEventArgs e = args as System.Windows.Controls.Primitives.ScrollEventArgs;
            if(e == null)
            {
                return;
            }
            int nScrollCode = HpdfScrollUtil.ConvertScrollCommandType(e.ScrollEventType);
            int nPos = (int)e.NewValue;

            // Same path as the vertical handler, but targeting the horizontal bar.
            OnScroll(WinAPI.SB_HORZ, nScrollCode, nPos);
            e.Handled = true;
        }

        private void PageDownButton_Click(object sender, RoutedEventArgs e)
        {
            // The page buttons navigate through the frame in kNextPage or kPrevPage mode rather
            // than moving a scroll bar.
            m_Frame.GoToWhatNumber(0, 1, (int)HpdfAppModule.PDV_GOTO.kNextPage, false);
        }

        private void PageUpButton_Click(object sender, RoutedEventArgs e)
        {
            m_Frame.GoToWhatNumber(0, 1, (int)HpdfAppModule.PDV_GOTO.kPrevPage, false);
        }

        #endregion
    }
}
