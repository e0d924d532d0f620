/*
 * Shows the launcher's recent files as WPF rows that Refresh rebuilds from scratch after every
 * change. Native controls exist only once CreateNativeImpl has run; before that Refresh returns
 * early, so items can be added at any time and appear when the grid is built. Clicking a file sets
 * SelectedIndex and raises Commanding. Toggling a row's check or pin updates its data item and
 * raises the matching event with the item's index. The bulk fixed-state updates raise
 * FiexdStateChanged with -1 and do not rebuild rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Hpdf.Controls.ViewModel;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;

namespace Hpdf.Controls.Widget
{
    /// <summary>
    /// 런처의 최근 문서 목록: 항목마다 선택 체크, 미리보기, 파일 이름, 고정 단추.
    /// 항목을 누르면 Commanding, 체크를 바꾸면 CheckStateChanged, 고정을 바꾸면 FiexdStateChanged.
    /// </summary>
    public class HpdfLauncherRecentFileList : Talretec.Controls.Widgets.Widget
    {
        /// <summary>
        /// itemIndex is the item's position in the list, or -1 after a bulk fixed-state update.
        /// </summary>
        public delegate void ItemStateChangedEventHandler(object sender, int itemIndex);

        #region Events
        public event ItemStateChangedEventHandler CheckStateChanged;
        public event ItemStateChangedEventHandler FiexdStateChanged;
        #endregion

        #region Properties
        public Talretec.Controls.Image NetfficeImage { get; set; }
        public Talretec.Controls.Image FixedCheckedImage { get; set; }
        public Talretec.Controls.Image FixedUncheckedImage { get; set; }
        public Talretec.Controls.Image FixedCheckedHoverImage { get; set; }
        public Talretec.Controls.Image FixedUncheckedHoverImage { get; set; }
        public Talretec.Controls.Image SelectCheckedImage { get; set; }
        public Talretec.Controls.Image NoListItemImage { get; set; }
        public string NoListItemText { get; set; }

        /// <summary>
        /// Stays -1 until a file entry is clicked.
        /// </summary>
        public int SelectedIndex { get; private set; } = -1;
        #endregion

        #region Items
        public HpdfLauncherRecentFileData GetItemAt(int index)
        {
            // Out-of-range indexes give null.
            return index >= 0 && index < items.Count ? items[index] : null;
        }

        public HpdfLauncherRecentFileData GetItem(string filePath)
        {
            // The first item whose path matches by ordinal, case-sensitive comparison, or null if
            // there is none.
            return items.Find(item => item.FilePath == filePath);
        }

        public void Add(HpdfLauncherRecentFileData item)
        {
            // Paths are not checked for duplicates.
            items.Add(item);
            Refresh();
        }

        public List<HpdfLauncherRecentFileData> GetCheckedItems()
        {
            return items.FindAll(item => item.IsChecked);
        }

        public int GetCheckedItemCount()
        {
            return GetCheckedItems().Count;
        }

        /// <summary>
        /// 체크한 항목이 모두 고정이면 고정을 풀고, 아니면 모두 고정한다.
        /// </summary>
        public void ChangeFiexdStateCheckedItems()
        {
            List<HpdfLauncherRecentFileData> checkedItems = GetCheckedItems();
            // If two of three checked items are fixed, all three become fixed; if all three are
            // fixed, all become unfixed. With nothing checked, TrueForAll is true and nothing
            // changes. No FiexdStateChanged is raised.
            bool isFiexd = !checkedItems.TrueForAll(item => item.IsFiexd);
            foreach (HpdfLauncherRecentFileData item in checkedItems)
                item.IsFiexd = isFiexd;
            Refresh();
        }

        /// <summary>
        /// 목록 보기(true) 또는 미리보기 보기(false).
        /// </summary>
        public void PanelType(bool isListView)
        {
            this.isListView = isListView;
            Refresh();
        }

        /// <summary>
        /// 최근 문서 목록의 순서(고정 항목 먼저)를 따르고, 목록에 없는 항목은 뺀다. updateFixed 이면 고정 상태도 가져온다.
        /// </summary>
        public void UpdateRecentFiles(List<RecentFileData> dataList, bool updateFixed)
        {
            // Only existing items are kept: paths in dataList with no item are skipped, and items
            // missing from dataList are dropped.
            List<HpdfLauncherRecentFileData> ordered = new List<HpdfLauncherRecentFileData>();
            foreach (RecentFileData data in dataList)
            {
                HpdfLauncherRecentFileData item = GetItem(data.PathName);
                if (item == null)
                    continue;
                if (updateFixed)
                    item.IsFiexd = data.IsFixed;
                ordered.Add(item);
            }
            // A stable split that keeps dataList order within each half: A (unfixed), B (fixed), C
            // (fixed) becomes B, C, A.
            items = ordered.Where(item => item.IsFiexd).Concat(ordered.Where(item => !item.IsFiexd)).ToList();
            Refresh();
        }

        /// <summary>
        /// Copies fixed flags without reordering or rebuilding the rows, then raises
        /// FiexdStateChanged with -1.
        /// </summary>
        public void UpdateFixedState(List<RecentFileData> dataList)
        {
            foreach (RecentFileData data in dataList)
                SetFiexd(data);
            RaiseFiexdStateChanged(-1);
        }

        public void UpdateFixedState(RecentFileData data)
        {
            SetFiexd(data);
            RaiseFiexdStateChanged(-1);
        }

        private void SetFiexd(RecentFileData data)
        {
            // Paths with no item are ignored.
            HpdfLauncherRecentFileData item = GetItem(data.PathName);
            if (item != null)
                item.IsFiexd = data.IsFixed;
        }

        private void RaiseFiexdStateChanged(int index)
        {
            if (FiexdStateChanged != null)
                FiexdStateChanged(this, index);
        }
        #endregion

        #region Native
        protected override FrameworkElement CreateNativeImpl()
        {
            // The grid overlays the list and the empty-list text. The Refresh at the end fills in
            // items added before this point.
            list = new ListImpl();
            noItemText = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            Grid grid = new Grid();
            grid.Children.Add(list);
            grid.Children.Add(noItemText);
            Refresh();
            return grid;
        }

        /// <summary>
        /// 항목마다 한 줄(또는 미리보기 칸)을 다시 만든다.
        /// </summary>
        private void Refresh()
        {
            if (list == null)
                return;

            noItemText.Text = NoListItemText;
            noItemText.Visibility = items.Count == 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            // Each refresh picks the panel again: a StackPanel for the list view, a WrapPanel for
            // the preview view.
            list.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(isListView ? typeof(StackPanel) : typeof(WrapPanel)));
            list.Items.Clear();
            foreach (HpdfLauncherRecentFileData item in items)
                list.Items.Add(CreateRow(item));
        }

        private FrameworkElement CreateRow(HpdfLauncherRecentFileData item)
        {
            // The handlers capture the data item and look up its index at click time, so they
            // report its current position.
            CheckBox check = new CheckBox() { IsChecked = item.IsChecked, VerticalAlignment = VerticalAlignment.Center };
            check.Click += delegate
            {
                item.IsChecked = check.IsChecked == true;
                if (CheckStateChanged != null)
                    CheckStateChanged(this, items.IndexOf(item));
            };

            ToggleButton pin = new ToggleButton() { IsChecked = item.IsFiexd, Content = "\U0001F4CC" };
            pin.Click += delegate
            {
                item.IsFiexd = pin.IsChecked == true;
                RaiseFiexdStateChanged(items.IndexOf(item));
            };

            StackPanel file = new StackPanel() { Orientation = isListView ? Orientation.Horizontal : Orientation.Vertical };
            // A preview appears only in preview view when an image is set, sized by the item's
            // border width and height.
            if (!isListView && item.FilePreviewImage != null)
                file.Children.Add(new System.Windows.Controls.Image() { Source = item.FilePreviewImage.Source, Width = item.FilePreviewBorderWidth, Height = item.FilePreviewBorderHeight });
            file.Children.Add(new TextBlock() { Text = item.FileName, ToolTip = item.FilePath, Margin = new Thickness(4, 0, 4, 0) });
            file.MouseLeftButtonUp += delegate
            {
                // Set before OnCommanding so that command handlers can read the clicked item.
                SelectedIndex = items.IndexOf(item);
                OnCommanding();
            };

            StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
            row.Children.Add(check);
            row.Children.Add(file);
            row.Children.Add(pin);
            return row;
        }
        #endregion

        #region Fields
        /// <summary>
        /// The displayed order is exactly the order of this list.
        /// </summary>
        private List<HpdfLauncherRecentFileData> items = new List<HpdfLauncherRecentFileData>();
        private bool isListView;
        /// <summary>
        /// Null until CreateNativeImpl runs; Refresh tests it to skip work.
        /// </summary>
        private ListImpl list;
        private TextBlock noItemText;
        #endregion
    }
}
