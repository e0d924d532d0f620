/*
 * Manages the thumbnail panel. It loads the panel layout and hooks list commands, the context
 * menu, scrolling and Ctrl+wheel zoom. Thumbnail images are kept in two dictionaries keyed by page
 * index: ThumbnailCache holds one image per page, while ThumbnailDisposableList collects images
 * retired by Invalidate so they can be disposed later, per page or all at once. Scrolling rewrites
 * the static CurrentVisiblePage range as an estimate of the pages on screen, and zooming clamps
 * ItemSize between bounds derived from the left view's width limits.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Dialogs;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Hpdf.Util;

namespace Hpdf.View
{
#region CurrentVisiblePage class
    public class HpdfThumbnailView : IDisposable
    {
        public class CurrentVisiblePage
        {
            /// <summary>
            /// These are static and therefore shared by every instance; the scroll handler rewrites
            /// both as zero-based page indexes.
            /// </summary>
            public static int start = 0;
            public static int end = 0;
        }
#endregion

        //------------------------------------------------------------
        // Instance variable
        //------------------------------------------------------------
        private HpdfFrame m_Frame = null;
        /// <summary>
        /// Created lazily by the ThumbnailCache property, so code reads it through that property
        /// rather than this field.
        /// </summary>
        private Dictionary<int, Image> m_ThumbnailCache = null;
        /// <summary>
        /// A single page index can collect several retired images before they are disposed.
        /// </summary>
        private Dictionary<int, List<Image>> m_ThumbnailDisposableList = null;
        /// <summary>
        /// Step added to or taken from ItemSize for each Ctrl+wheel notch.
        /// </summary>
        public int ZoomFactor = 30;

        //------------------------------------------------------------
        // Attributes
        //------------------------------------------------------------
        public Panel ViewPanel { get; private set; }
        public List ThumbnailList { get; private set; }

        public string SelectedRange
        {
            get
            {
                // Each empty case yields an empty string instead of a range.
                if (ThumbnailList == null) return "";
                if (ThumbnailList.ItemsCount == 0) return "";
                if (ThumbnailList.SelectedIndexes.Count == 0) return "";

                // The selected indexes are copied into a new list before being turned into a page
                // range string.
                return HpdfRangeUtil.PageIndexesToRange(new List<int>(ThumbnailList.SelectedIndexes));
            }

        }
        
        //------------------------------------------------------------
        // 페이지(number, item)와 썸네일(number, image) 캐쉬 할당하기
        //------------------------------------------------------------
        public Dictionary<int, Image> ThumbnailCache
        {
            get
            {
                if(m_ThumbnailCache == null)
                {
                    m_ThumbnailCache = new Dictionary<int, Image>();
                }

                return m_ThumbnailCache;
            }
        }
        //------------------------------------------------------------
        // 페이지(number, item)와 썸네일(number, image) 캐쉬 할당하기
        //------------------------------------------------------------
        public Dictionary<int, List<Image>> ThumbnailDisposableList
        {
            get
            {
                if(m_ThumbnailDisposableList == null)
                {
                    m_ThumbnailDisposableList = new Dictionary<int, List<Image>>();
                }

                return m_ThumbnailDisposableList;
            }
        }

        public ScrollImpl ScrollViewer { get; private set; }
        public bool IsFixedSingleColumn { get; private set; }
        public int ItemSize;
        public int ItemMaxSize;
        public int ItemMinSize;

        //------------------------------------------------------------
        // 생성자
        //------------------------------------------------------------
        public HpdfThumbnailView(HpdfFrame frame)
        {
            m_Frame = frame;

            // If the view definition does not load as a Panel, ThumbnailList stays null and no
            // handlers are attached.
            ViewPanel = HpdfApp.ControlEngine.FrameSite.LoadView("hpdf_view_thumbnail.xml", ContainerType.kMainControl) as Panel;
            
            // The list is taken from the panel's first child.
            if (ViewPanel != null) ThumbnailList = ViewPanel.GetAt(0) as List;

            if (ThumbnailList != null)
            {
                ThumbnailList.Commanding += new EventHandler(ThumbnailList_Commanding);
                ThumbnailList.ExecuteContextMenu += new EventHandler(ThumbnailList_ExecuteContextMenu);
                ThumbnailList.GetNativeImpl().PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(HpdfThumbnailView_PreviewMouseWheel);
                // The scroll viewer is only reachable once the native list has loaded, so
                // ScrollChanged is hooked in the Loaded handler.
                ThumbnailList.GetNativeImpl().Loaded += new System.Windows.RoutedEventHandler(HpdfThumbnailView_Loaded);
                ThumbnailList.GetNativeImpl().ToolTip = null;

                (ThumbnailList.GetNativeImpl() as ListImpl).isAllowSelectionWithRightButton = true;

                // When the list is fixed to exactly one column, zooming also resizes the left
                // view.
                if (ThumbnailList.IsFixColCount && ThumbnailList.ColCount == 1)
                    IsFixedSingleColumn = true;
                else
                    IsFixedSingleColumn = false;
            }

            // All three sizes scale the left view's default, maximum and minimum widths by the
            // same ratio. For example, a width of 200 with ratio 0.8 gives 160, truncated to an
            // int.
            ItemSize = (int)(m_Frame.MainViewLayout.kLeftViewDefaultWidth * m_Frame.MainViewLayout.kThumbImageSizeRatio);
            ItemMaxSize = (int)(m_Frame.MainViewLayout.kLeftViewMaxWidth * m_Frame.MainViewLayout.kThumbImageSizeRatio);
            ItemMinSize = (int)(m_Frame.MainViewLayout.kLeftViewMinWidth * m_Frame.MainViewLayout.kThumbImageSizeRatio);
        }

        void HpdfThumbnailView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ScrollViewer = ((ThumbnailList.GetNativeImpl() as ListImpl).ScrollViewer);
            if (ScrollViewer != null)
                ScrollViewer.ScrollChanged += new System.Windows.Controls.ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
        }

        private void ScrollViewer_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            // Runs only once a document is open and the extent has height, which also avoids
            // dividing by zero.
            if (m_Frame.DocumentProxy.IsOpened() && e.ExtentHeight > 0 )
            {
                int totalPageCount = m_Frame.DocumentProxy.GetTotalPageCount();
                // Treats pages as equal in height. For example, 40 pages with offset 500 of extent
                // 2000 give start 10; with a viewport of 300, end is floor(40*799/2000) = 15,
                // capped at the last page, 39.
                CurrentVisiblePage.start = Math.Max(0, (int)(totalPageCount * e.VerticalOffset / e.ExtentHeight));
                CurrentVisiblePage.end = Math.Min(totalPageCount - 1, (int)(totalPageCount * (e.VerticalOffset + e.ViewportHeight - 1) / e.ExtentHeight));
            }
            // The panel redraws on every scroll change, even when no document is open.
            ViewPanel.Update(-1);
        }
        private void HpdfThumbnailView_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Only Ctrl+wheel zooms; a plain wheel event passes through to normal scrolling.
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
            {
                // The event is marked handled before the delta is checked, so a Ctrl event with
                // zero delta is swallowed as well.
                e.Handled = true;

                if (e.Delta > 0)
                    SetZoom(ItemSize + ZoomFactor);
                else if (e.Delta < 0)
                    SetZoom(ItemSize - ZoomFactor);
                else
                    return;

                // With a single fixed column, the left view width follows the clamped ItemSize
                // divided back by the ratio.
                if (IsFixedSingleColumn)
                    m_Frame.MainViewLayout.SetLeftViewWidth(ItemSize / m_Frame.MainViewLayout.kThumbImageSizeRatio);
            }
        }

        private void ThumbnailList_ExecuteContextMenu(object sender, EventArgs e)
        {
            HpdfApp.ContextMenuManager.Open("IDC_ThumbnailMenu");
        }

        private void ThumbnailList_Commanding(object sender, EventArgs e)
        {
            // A multi-selection does not navigate. A single selection converts its zero-based
            // index into a one-based page number.
            if ((ThumbnailList == null)|| (ThumbnailList.SelectedIndexes.Count > 1))
                return;
            
            int goPageNum = ThumbnailList.SelectedIndex + 1;
            m_Frame.GoToWhatNumber(0, goPageNum, 0, false);
        }
        
        public void Reset()
        {
            // For each item, pending dispatcher work on its image is reset before the image
            // reference is dropped.
            foreach (Data data in ThumbnailList.ItemsSource)
            {
                if (data.Image != null)
                {
                    if (data.Image.DispatcherOperation != null && data.Image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Pending)
                    {
                        Image.ResetDispatcherOperation(data.Image);
                    }
                    data.Image = null;
                }
            }
            ThumbnailList.RemoveAll();
        }

        public void Dispose()
        {
            ViewPanel.Dispose();
        }

        public void Update(int flag)
        {
            ViewPanel.Update(flag);
        }

        public void SetZoom(double value)
        {
            int currentSize = ItemSize;
            
            // The request is clamped to the range ItemMinSize to ItemMaxSize; for example, with
            // bounds of 80 and 300 a request of 330 becomes 300.
            value = Math.Min(ItemMaxSize, value);
            value = Math.Max(ItemMinSize, value);

            // If the clamped value equals the current size, nothing is reset or redrawn, for
            // example when zooming again at the maximum.
            if (currentSize == value) return;

            ItemSize = (int)value;

            // Multi-column layouts drop every item and its image so they are rebuilt at the new
            // size; a single fixed column keeps them.
            if (IsFixedSingleColumn == false)
            {
                Reset();
            }

            Update(-1);
        }
        public void ClearThumbnailDisposableList()
        {
            // Every retired image in every page's list is disposed, then each list and the
            // dictionary are emptied.
            foreach (List<Image> imageList in this.ThumbnailDisposableList.Values)
            {
                if( null != imageList)
                {
                    for (int i = 0; i < imageList.Count; ++i)
                    {
                        Image lclImage = imageList[i];
                        if ( null != lclImage)
                        {
                            lclImage.Dispose();
                            lclImage = null;
                        }
                    }
                }
                imageList.Clear();
            }

            this.ThumbnailDisposableList.Clear();
        }
        public void RemoveThumbnailDisposableList(int index)
        {
            List<Image> imageList = null;
            try
            {
                // TryGetValue leaves imageList null when the index has no entry, which skips the
                // disposal block.
                this.ThumbnailDisposableList.TryGetValue(index, out imageList);
            }
            catch (System.Exception e)
            {
                imageList = null;
                string tmpText = e.Message;
            }

            if (null != imageList)
            {
                for (int i = 0; i < imageList.Count; ++i)
                {
                    Image lclImage = imageList[i];
                    if (null != lclImage)
                    {
                        lclImage.Dispose();
                        lclImage = null;
                    }
                }

                imageList.Clear();
                // The page's entry is removed, so a later add starts a fresh list.
                this.ThumbnailDisposableList.Remove(index);
            }
        }
        public void AddThumbnailDisposableList(int index, Image image)
        {
            List<Image> imageList = null;
            try
            {
                this.ThumbnailDisposableList.TryGetValue(index, out imageList);
            }
            catch (System.Exception e)
            {
                imageList = null;
                string tmpText = e.Message;
            }

            // Appends to the page's existing list, or creates one on first use.
            if (null != imageList)
            {
                imageList.Add(image);
                return;
            }

            imageList = new List<Image>();
            imageList.Add(image);
            this.ThumbnailDisposableList.Add(index, imageList);
        }

        public void InitializeThumbnailCache()
        {
            if (ThumbnailCache == null)
            {
                return;
            }

            // Every cached image is disposed before the dictionary is emptied.
            foreach (Image curImage in ThumbnailCache.Values)
            {
                curImage.Dispose();
            }

            ThumbnailCache.Clear();
        }

        public void Invalidate(int index)
        {
            Data data = ThumbnailList.ItemsSource.GetAt(index);

            // Returns quietly when the index has no list item.
            if (data == null)
            {
                return;
            }
            // The item's current image is moved to the retired list instead of being disposed
            // immediately, and it is flagged as invalid.
            this.AddThumbnailDisposableList(index, data.Image);
            data.Image.IsValid = false;

            Image outImage = null;
            try
            {
                // Any cached image for this index is disposed and removed, so the cache no longer
                // holds one for this page.
                this.ThumbnailCache.TryGetValue(index, out outImage);
            }
            catch (System.Exception e)
            {
                outImage = null;
                string tmpText = e.Message;
            }

            if (null != outImage)
            {
                outImage.Dispose();
                outImage = null;

                this.ThumbnailCache.Remove(index);
            }
            // A panel update follows so the list reflects the invalidated item.
            Update(-1);
        }
    }
}
