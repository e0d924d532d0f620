/*
 * Drives the search side panel: a keyword combo fed from the recent-find list, a start button, a
 * result label and list, and up/down buttons that step through hits. SearchStart runs a modal
 * progress dialog for the keyword, then fills the list with its results and remembers the document
 * path they belong to. Update, called while the panel is visible, clears the results when the open
 * document's path no longer matches, selects the first hit, and sets which step buttons are
 * enabled. Picking or stepping to a hit passes its handle to the frame's marker proxy to select it
 * in the document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hpdf.Dialogs;

namespace Hpdf.Workspace
{
    internal class HpdfSearchWS : WorkspaceItem
    {
        private Combo SearchKeywordCombo;
        private Button SearchStartButton;
        private Label SearchResultLabel;
        private List SearchResultList;
        private Button SearchUpButton;
        private Button SearchDownButton;

        private HpdfFrame Frame { get => HpdfApp.Instance.Current; }

        /// <summary>
        /// Path of the document the listed results came from; Reset empties it and SearchStart sets
        /// it after filling the list.
        /// </summary>
        private String FilePath = String.Empty;

        public HpdfSearchWS()
            : base(HpdfApp.ControlEngine)
        {
            // Controls are looked up only once the layout is initialised; until then every control
            // field is null.
            Initialized += OnInitialized;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (SearchResultLabel != null)
                {
                    SearchResultLabel.Dispose();
                }
                if (SearchKeywordCombo != null)
                {
                    SearchKeywordCombo.Dispose();
                }
                if (SearchStartButton != null)
                {
                    SearchStartButton.Dispose();
                }
				if (SearchResultList != null)
				{
					SearchResultList.Dispose();
				}
				if (SearchUpButton != null)
				{
					SearchUpButton.Dispose();
				}
				if (SearchDownButton != null)
				{
					SearchDownButton.Dispose();
				}
            }

            base.Dispose(disposing);
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            // Each control is found by id and cast with as, so a missing or differently typed
            // control leaves its field null and gets no handlers.
            SearchKeywordCombo = Find("IDC_COMBO_SearchKeyword", true) as Combo;
            if (SearchKeywordCombo != null)
            {
                SearchKeywordCombo.DropDownOpened += SearchKeywordCombo_DropDownOpened;
                SearchKeywordCombo.BindCommanding += SearchKeywordCombo_BindCommanding;
            }

            SearchStartButton = Find("IDC_BUTTON_SearchStart", true) as Button;
            if (SearchStartButton != null)
            {
                SearchStartButton.BindCommanding += SearchStartButton_BindCommanding;
            }

            SearchResultLabel = Find("IDC_SearchResultLabel", true) as Label;

            SearchResultList = Find("IDC_LIST_Result", true) as List;
            if (SearchResultList != null)
            {
                SearchResultList.BindCommanding += SearchResultList_BindCommanding;
                SearchResultList.SetNoList(HpdfApp.StringManager.GetString("IDS_NoResult", false));
            }

            SearchUpButton = Find("IDC_BUTTON_SearchUp", true) as Button;
            if (SearchUpButton != null)
            {
                SearchUpButton.BindCommanding += SearchUpButton_BindCommanding;
            }

            SearchDownButton = Find("IDC_BUTTON_SearchDown", true) as Button;
            if (SearchDownButton != null)
            {
                SearchDownButton.BindCommanding += SearchDownButton_BindCommanding;
            }
        }

        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.VISIBLE)
            {
                return;
            }

            if (Frame == null)
            {
                return;
            }

            // Results for one file are dropped when another file is open: after searching a.pdf,
            // opening b.pdf makes the paths differ and Reset clears the list.
            if (IsDocumentChanged())
            {
                Reset();
            }

            if (SearchResultList.ItemsCount > 0 && SearchResultList.SelectedIndex < 0)
            {
                SearchResultList.SelectedIndex = 0;
            }

            UpdateUpDownButtons();
        }

        /// <summary>
        /// With 3 hits, index 0 enables only Down, index 2 only Up and index 1 both; a single hit
        /// at index 0 disables both, as does an empty list. An index of -1 with items present falls
        /// to the last branch and enables both.
        /// </summary>
        private void UpdateUpDownButtons()
        {
            if (SearchResultList.ItemsCount > 0)
            {
                if (SearchResultList.SelectedIndex == 0)
                {
                    SearchUpButton.IsEnabled = false;
                    SearchDownButton.IsEnabled = SearchResultList.ItemsCount > 1;
                }
                else if (SearchResultList.SelectedIndex == SearchResultList.ItemsCount - 1)
                {
                    SearchUpButton.IsEnabled = true;
                    SearchDownButton.IsEnabled = false;
                }
                else
                {
                    SearchUpButton.IsEnabled = true;
                    SearchDownButton.IsEnabled = true;
                }
            }
            else
            {
                SearchUpButton.IsEnabled = false;
                SearchDownButton.IsEnabled = false;
            }
        }

        public bool IsDocumentChanged()
        {
            return FilePath != Frame.DocumentProxy.GetFilePath();
        }

        private void SearchKeywordCombo_DropDownOpened(object sender, EventArgs e)
        {
            // Rebuilt on every opening, clearing old items first so the recent strings are not
            // added twice.
            if (0 < SearchKeywordCombo.ItemsCount)
            {
                SearchKeywordCombo.RemoveAll();
            }

            List<String> recentFindString = (Engine.RecentManager as OfficeRecentManager).GetFindStringList(Engine.PathManager.AppName);
            if (recentFindString != null && 0 < recentFindString.Count)
            {
                foreach (String str in recentFindString)
                {
                    SearchKeywordCombo.AddItem(new Data(str, null, null));
                }
            }
        }

        private void SearchKeywordCombo_BindCommanding(object sender, EventArgs e)
        {
            KeyEventArgs args = e as KeyEventArgs;
            if (args != null)
            {
                // Only Enter starts a search; other key events and non-key events pass through.
                if (args.Key == Key.Enter)
                {
                    SearchStart();
                }
            }
        }

        private void SearchStartButton_BindCommanding(object sender, EventArgs e)
        {
            SearchStart();
        }

        private void SearchStart()
        {
            String searchString = SearchKeywordCombo.EditingText;
            // Blank or whitespace-only keywords, and a frame with no open document, start nothing.
            if (String.IsNullOrWhiteSpace(searchString))
            {
                return;
            }

            if (!Frame.DocumentProxy.IsOpened())
            {
                return;
            }

            using (HpdfSearchProgressDialog dlg = new HpdfSearchProgressDialog(Hpdf.HpdfApp.ControlEngine))
            {
                dlg.SearchKeyword = searchString;
                // Modal, so the results are read only after the dialog closes.
                dlg.ShowDialog();

                // Reset also empties FilePath, which is why it is set again below.
                Reset();
				int searchResult = dlg.SearchResults.Count;
                if (searchResult == 0)
                {
                    SearchResultLabel.Caption = HpdfApp.StringManager.GetString("IDS_MSG_NoSearchResult", false);
                }
                else
                {
                    SearchResultLabel.Caption = String.Format(HpdfApp.StringManager.GetFormatString("IDS_MSG_SearchResult", (ContainerType)0), searchResult);
                }

                DataSource dataSource = new DataSource(HpdfApp.ControlEngine);
                foreach (Data item in dlg.SearchResults)
                {
                    dataSource.Add(item);
                }
                SearchResultList.ItemsSource = dataSource;
                // Recording the path before Update(-1) matters: with FilePath still empty,
                // IsDocumentChanged would be true and Update would wipe the results just shown;
                // Update then selects hit 0 and sets the step buttons.
                FilePath = Frame.DocumentProxy.GetFilePath();

                Update(-1);
            }
        }

        private void SearchResultList_BindCommanding(object sender, EventArgs e)
        {
            SearchSelectText();
            UpdateUpDownButtons();
        }

        private void SearchUpButton_BindCommanding(object sender, EventArgs e)
        {
            if (!Frame.DocumentProxy.IsOpened())
            {
                return;
            }

            if (null == SearchResultList || 0 == SearchResultList.ItemsCount)
            {
                return;
            }

            // At index 0 the index stays put, yet the current hit is selected again.
            if (0 < SearchResultList.SelectedIndex)
                SearchResultList.SelectedIndex--;

            SearchSelectText();
            UpdateUpDownButtons();
        }

        private void SearchDownButton_BindCommanding(object sender, EventArgs e)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            if (!frame.DocumentProxy.IsOpened())
            {
                return;
            }

            if (null == SearchResultList || 0 == SearchResultList.ItemsCount)
            {
                return;
            }

            // Stops at the last index, mirroring the up button's lower bound.
            if (SearchResultList.SelectedIndex < SearchResultList.ItemsCount - 1)
                SearchResultList.SelectedIndex++;

            SearchSelectText();
            UpdateUpDownButtons();
        }

        private void SearchSelectText()
        {
            // Selection is skipped while the frame's worker runs.
            if (Frame.IsWorkerRunning)
            {
                return;
            }

            Data item = SearchResultList.SelectedItem;
            if (item == null || item.Tag == null)
            {
                return;
            }
            // Tag must box an IntPtr, since the unboxing cast throws for any other type; a zero
            // handle is skipped.
            IntPtr nItemData = (IntPtr)item.Tag;
            if (nItemData != IntPtr.Zero)
            {
                Frame.MarkerProxy.SearchSelect(nItemData);
            }
        }

        /// <summary>
        /// Clears the list and sets the label to the no-result text, forgets the document path and
        /// disables both step buttons.
        /// </summary>
        private void Reset()
        {
            if (SearchResultList != null)
            {
                SearchResultList.RemoveAll();
            }

            if (SearchResultLabel != null)
            {
                SearchResultLabel.Caption = HpdfApp.StringManager.GetString("IDS_MSG_NoSearchResult", false);
            }

            FilePath = String.Empty;
            UpdateUpDownButtons();
        }
    }
}
