/*
 * Lays out a grid with a collapsible left pane for page thumbnails, a splitter column and a
 * document view. The constructor wires the splitter and creates the document layout at once, while
 * the thumbnail view is created only when the left pane loads and is then shown at the default
 * width. Hiding pins the left column to the collapsed width and remembers the previous width;
 * restoring reapplies the width limits and a width and puts the thumbnail panel back. Splitter
 * drags and double-clicks switch between the two states, and thumbnail zoom follows the list width
 * while the view is a fixed single column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using HpdfAppModule;
using TalretecOfficeModule;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Hpdf.View
{
    public partial class HpdfMainViewLayout : Grid
    {
        public enum LeftViewType
        {
            Thumbnail,
        };

        
        private HpdfFrame m_Frame;

        /// <summary>
        /// Null until LeftViewPane_Loaded runs. UpdateLeftView and the splitter handlers use it
        /// directly, so they depend on that event having fired.
        /// </summary>
        public HpdfThumbnailView ThumbnailView { get; private set; }
        public HpdfDocumentViewLayout DocumentViewLayout;

        /// <summary>
        /// Columns 0, 1 and 2 of ViewLayout hold the left pane, the splitter and the document, in
        /// that order.
        /// </summary>
        private ColumnDefinition m_LeftViewColumn;
        private ColumnDefinition m_SplitterViewColumn;
        private ColumnDefinition m_DocumentViewColumn;

        private SolidColorBrush m_BackgroundBrush;
        private SolidColorBrush m_CollapsedSplitterMouseOverBrush;
        /// <summary>
        /// Centered, unstretched page_next.png image shown on the splitter while the pane is
        /// collapsed. The mouse-over brush replaces it while the pointer hovers, and also serves as
        /// the splitter border.
        /// </summary>
        private ImageBrush m_CollapsedSplitterBrush;

        /// <summary>
        /// Pixel widths: the collapsed column is 2, an open column is held between 68 and 300, and
        /// the pane opens at 158.
        /// </summary>
        public readonly Double kCollapsedLeftViewWidth = 2f;
        public readonly Double kLeftViewMinWidth = 68f;
        public readonly Double kLeftViewMaxWidth = 300f;
        public readonly Double kLeftViewDefaultWidth = 158f;

        /// <summary>
        /// A drag whose horizontal change reaches 68 × 0.8 = 54.4 pixels collapses or reopens the
        /// pane.
        /// </summary>
        public readonly Double kHChangeRatioToCollapse = 0.8;
        /// <summary>
        /// Thumbnail zoom is the list's ActualWidth times this value, so a list 150 pixels wide
        /// gives 111.
        /// </summary>
        public readonly Double kThumbImageSizeRatio = 0.74;

        /// <summary>
        /// Width saved by HideLeftView and used by RestoreLeftView calls that pass no positive
        /// width; it is 0 until the first hide.
        /// </summary>
        private Double LeftViewWidthBeforeHide = 0;

        public HpdfMainViewLayout(HpdfFrame frame)
        {
            InitializeComponent();

            m_Frame = frame;

            // The brushes read the frame's colors, so m_Frame must be set first.
            // InitializeComponent, which runs before it, creates the named XAML elements used
            // below.
            InitializeBrushes();

            m_LeftViewColumn = this.ViewLayout.ColumnDefinitions[0];
            m_SplitterViewColumn = this.ViewLayout.ColumnDefinitions[1];
            m_DocumentViewColumn = this.ViewLayout.ColumnDefinitions[2];

            this.ViewLayout.Background = m_BackgroundBrush;

            // Thumbnail
            LeftViewPane.Loaded += LeftViewPane_Loaded;
            LeftViewSplitter.DragDelta += LeftViewSplitter_DragDelta;
            LeftViewSplitter.DragCompleted += LeftViewSplitter_DragCompleted;
            LeftViewSplitter.MouseDoubleClick += LeftViewSplitter_MouseDoubleClick;
            LeftViewSplitter.MouseEnter += LeftViewSplitter_MouseEnter;
            LeftViewSplitter.MouseLeave += LeftViewSplitter_MouseLeave;
            LeftViewSplitter.Background = m_BackgroundBrush;
            LeftViewSplitter.BorderBrush = m_CollapsedSplitterMouseOverBrush;

            // Document
            DocumentViewLayout = new HpdfDocumentViewLayout(frame);
            DocumentViewPane.Children.Add(DocumentViewLayout);
            DocumentViewPane.Background = m_BackgroundBrush;
        }

        private void LeftViewPane_Loaded(object sender, RoutedEventArgs e)
        {
            // The thumbnail view exists only from this point on.
            ThumbnailView = new HpdfThumbnailView(m_Frame);
            RestoreLeftView(LeftViewType.Thumbnail, kLeftViewDefaultWidth);
        }

        private void InitializeBrushes()
        {
            m_BackgroundBrush = new SolidColorBrush(m_Frame.ViewBackgroundColor);
            m_CollapsedSplitterMouseOverBrush = new SolidColorBrush(m_Frame.ViewBorderColor);

            m_CollapsedSplitterBrush = new ImageBrush();
            m_CollapsedSplitterBrush.ImageSource = 
                HpdfApp.ImageManager.GetImage("page_next.png", ImageCategory.Original).Source as ImageSource;
            m_CollapsedSplitterBrush.Stretch = Stretch.None;
            m_CollapsedSplitterBrush.AlignmentX = AlignmentX.Center;
            m_CollapsedSplitterBrush.AlignmentY = AlignmentY.Center;
        }

        public void UpdateLeftView(int flag)
        {
            // A hidden pane's thumbnails are not updated; ShowThumbnailView sends an INIT update
            // when the pane is restored.
            if (LeftViewPane.Visibility == System.Windows.Visibility.Visible) {
                ThumbnailView.Update(flag);
            }
        }

        public void SetLeftViewWidth(double width)
        {
            m_LeftViewColumn.Width = new GridLength(width, GridUnitType.Pixel);
        }

        public void HideLeftView()
        {
            // Returning early keeps a second call from overwriting the saved width with the
            // collapsed width.
            if (LeftViewPane.Visibility != Visibility.Visible) {
                return;
            }

            LeftViewWidthBeforeHide = m_LeftViewColumn.Width.Value;

            // Equal min and max stop the splitter from resizing the collapsed column.
            m_LeftViewColumn.MaxWidth = kCollapsedLeftViewWidth;
            m_LeftViewColumn.MinWidth = kCollapsedLeftViewWidth;
            m_LeftViewColumn.Width = new GridLength(kCollapsedLeftViewWidth, GridUnitType.Pixel);

            LeftViewPane.Visibility = Visibility.Collapsed;

            LeftViewSplitter.Background = m_CollapsedSplitterBrush;
            LeftViewSplitter.ToolTip = HpdfApp.StringManager.GetString("IDS_MSG_ExpandPreview");
        }

        public void RestoreLeftView(LeftViewType leftViewType, double width=0.0)
        {
            if (LeftViewPane.Visibility == System.Windows.Visibility.Visible) {
                return;
            }

            // The limits are set before the width, so a saved width outside 68..300, including the
            // initial 0, renders at the nearest limit.
            m_LeftViewColumn.MaxWidth = kLeftViewMaxWidth;
            m_LeftViewColumn.MinWidth = kLeftViewMinWidth;
            if (width > 0.0) {
                m_LeftViewColumn.Width = new GridLength(width, GridUnitType.Pixel);
            }
            else {
                m_LeftViewColumn.Width = new GridLength(LeftViewWidthBeforeHide, GridUnitType.Pixel);
            }
            
            LeftViewPane.Visibility = System.Windows.Visibility.Visible;
			
            LeftViewSplitter.Background = m_BackgroundBrush;
            LeftViewSplitter.ToolTip = null;

            switch (leftViewType)
            {
                case LeftViewType.Thumbnail:
                    ShowThumbnailView();
                    break;
                default:
                    break;

            }
        }

        private void ShowThumbnailView()
        {
            // Before the left pane has loaded there is no thumbnail view, so nothing is placed in
            // the pane.
            if (this.ThumbnailView == null) {
                return;
            }
            else {
                LeftViewPane.Content = this.ThumbnailView.ViewPanel.GetNativeImpl();

                // ActualWidth is 0 until the list has been laid out, so zoom is set here only
                // after layout and only for a fixed single column.
                if (this.ThumbnailView.ThumbnailList.ActualWidth > 0  && this.ThumbnailView.IsFixedSingleColumn) {
                    this.ThumbnailView.SetZoom(this.ThumbnailView.ThumbnailList.ActualWidth * kThumbImageSizeRatio);
                }
                ThumbnailView.Update((int)HpdfUpdateContext.INIT);
            }
        }

        private void LeftViewSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (LeftViewPane.Visibility == Visibility.Visible)
            {
                // Collapsing needs a leftward change of at least 54.4 pixels while the column is
                // already at its 68-pixel minimum.
                if (e.HorizontalChange <= -(kLeftViewMinWidth * kHChangeRatioToCollapse))
                {
                    GridLength leftViewWidth = m_LeftViewColumn.Width;
                    if (leftViewWidth.Value <= kLeftViewMinWidth) {
                        HideLeftView();
                    }
                }
            }
            else
            {
                if (e.HorizontalChange >= (kLeftViewMinWidth * kHChangeRatioToCollapse))
                {
                    // Reopening needs a rightward change of at least 54.4 pixels from the fully
                    // collapsed 2-pixel column. The pane then opens at the minimum width.
                    if (m_LeftViewColumn.Width.Value == kCollapsedLeftViewWidth) {
                        RestoreLeftView(LeftViewType.Thumbnail, kLeftViewMinWidth);
                    }
                }
            }

            // Zoom follows the list width on every drag step, whether or not the pane changed
            // state.
            if (ThumbnailView.IsFixedSingleColumn) {
                this.ThumbnailView.SetZoom(this.ThumbnailView.ThumbnailList.ActualWidth * kThumbImageSizeRatio);
            }
        }

        private void LeftViewSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (ThumbnailView.IsFixedSingleColumn) {
                this.ThumbnailView.SetZoom(this.ThumbnailView.ThumbnailList.ActualWidth * kThumbImageSizeRatio);
            }
        }

        private void LeftViewSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (LeftViewPane.Visibility == Visibility.Visible) {
                HideLeftView();
            }
            else {
                // Reopening by double-click always uses the default 158 rather than the width
                // saved at hide.
                RestoreLeftView(LeftViewType.Thumbnail, kLeftViewDefaultWidth);
                m_LeftViewColumn.Width = new GridLength(kLeftViewDefaultWidth, GridUnitType.Pixel);
            }
        }

        private void LeftViewSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover feedback applies only while the pane is collapsed; an open pane's splitter
            // keeps its plain background.
            if (LeftViewPane.Visibility == Visibility.Visible)
                return;

            LeftViewSplitter.Background = m_CollapsedSplitterBrush;
        }

        private void LeftViewSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (LeftViewPane.Visibility == Visibility.Visible)
                return;

            LeftViewSplitter.Background = m_CollapsedSplitterMouseOverBrush;
        }

        public void Dispose()
        {
            if (DocumentViewLayout != null) {
                DocumentViewLayout.Dispose();
            }
            if (ThumbnailView != null) {
                ThumbnailView.Dispose();
            }
        }

        public HpdfViewProxy GetNativeView(){
            // Returns null when there is no document layout, and otherwise the document layout's
            // native view.
            if (DocumentViewLayout == null) {
                return null;
            }
            return DocumentViewLayout.GetNativeView();
        }
    }
}
