/*
 * Rotates document pages chosen in a dialog: a direction radio selects a PageRotateState value,
 * and a range radio plus an edit box select the pages. OnInitDialog finds the controls, defaults
 * the direction to its first option and derives the range radio from the preset Properties.Range.
 * Radio clicks and typing both go through UpdateRangeControls. OnOK validates the range, turns it
 * into sorted zero-based page indexes, rotates each page through the current frame's marker proxy
 * and refreshes the thumbnails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using TalretecModule;
using TalretecUIModule;
using Microsoft.Win32;
using PdfToX;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Setting;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using Hpdf.Util;
using Hpdf.Define;
using Talretec.Controls.CommandManager;
using Label = Talretec.Controls.Widgets.Label;

namespace Hpdf.Dialogs
{
    public class HpdfRotatePagesDialog : ParameterSetDlg
    {
        public enum SetId
        {
            /// <summary>
            /// 메인 설정입니다.
            /// </summary>
            Main
        }
        public enum ItemId
        {
            None = -1,
        }

        HpdfFrame ActiveFrame { get => HpdfApp.Instance.Current; }

        /// <summary>
        /// Must be assigned before the dialog initializes, since the range setup reads its Range
        /// and TotalPagesCount. The radio handlers and OnOK rewrite Range.
        /// </summary>
        public HpdfProperties Properties;
        /// <summary>
        /// Set in OnOK from the direction radio as a PageRotateState number.
        /// </summary>
        public int RotateDirectionValue;

        #region private
        private Label RangeLabel;
        private Radio RotateDirection;
        private Radio RangeRadio;
        private Edit RangeEdit;
        private Label RangeExampleLabel;

        /// <summary>
        /// Positions in the direction radio. Position 0, the 270-degree choice, is both the initial
        /// selection and the fallback in OnOK.
        /// </summary>
        private const int RADIO_270_INDEX = 0;
        private const int RADIO_90_INDEX = 1;
        private const int RADIO_180_INDEX = 2;

        private bool disposed;

        #endregion
        public HpdfRotatePagesDialog(Engine engine)
            : base(engine, "hpdf_rotate_pages_dlg.xml")
        {

        }
        /// <summary>
        /// Values match RangeRadio.SelectedIndex. RANGE_NULL (-1) means no choice, which clears and
        /// disables the edit box.
        /// </summary>
        public enum RotateRangeType
        {
            RANGE_NULL = -1,
            RANGE_ALL = 0,	// 모든 페이지
            RANGE_CURRENT = 1,  // 현재 페이지
            RANGE_SELECTED = 2, // 선택한 페이지
            RANGE_CUSTOM = 3    // 사용자 지정 범위
        }

        #region override base
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Release managed resources.
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }

        void UnregisterEvent()
        {
        }


        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            RangeLabel = Find("IDC_RangeLabel") as Label;
            RotateDirection = Find("IDC_Rotate_Direction") as Radio;

            if (RotateDirection is not null)
                RotateDirection.SelectedIndex = RADIO_270_INDEX;

            RangeRadio = Find("IDC_RangeRadio") as Radio;
            if (RangeRadio is not null)
            {
                // Both handlers just re-run UpdateRangeControls, so the edit box follows the radio
                // and a custom range follows the typed text.
                RangeRadio.Commanding += RangeRadio_Commanding;
            }
            RangeEdit = Find("IDC_RangeEdit") as Edit;
            if (RangeEdit is not null)
            {
                RangeEdit.TextChanged += RangeEdit_TextChanged;
            }

            RangeExampleLabel = Find("IDC_RangeExampleLabel") as Label;

            // Runs after the range controls are found, since it sets their selection and text.
            InitializeRangeData();
        }

        public override void Update(int flag)
        {
            base.Update(flag);

            UpdateRangeControls();
        }

        protected override void OnOK()
        {
            // Index 0 gives ROTATE_CW_270 (3), 1 gives ROTATE_CW_90 (1) and 2 gives ROTATE_CW_180
            // (2); any other index falls back to 270.
            switch (RotateDirection.SelectedIndex)
            {
                case RADIO_270_INDEX:
                    RotateDirectionValue = (int)PageRotateState.ROTATE_CW_270;
                    break;
                case RADIO_90_INDEX:
                    RotateDirectionValue = (int)PageRotateState.ROTATE_CW_90;
                    break;
                case RADIO_180_INDEX:
                    RotateDirectionValue = (int)PageRotateState.ROTATE_CW_180;
                    break;
                default:
                    RotateDirectionValue = (int)PageRotateState.ROTATE_CW_270;
                    break;
            }

            // With allowReconstruct false, a custom range that would need rewriting is rejected:
            // an error is shown, the edit text is selected for correction and nothing is rotated.
            if (!ApplyUserRangeToProperties(RangeEdit.Text, false))
            {
                ((HpdfApp.Framework)).InfoMessage(HpdfApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
                RangeEdit.Focus();
                RangeEdit.SelectAll();
                return;
            }

            List<int> intList;
            // The list holds one-based page numbers, which the next loop shifts to zero-based
            // indexes.
            HpdfRangeUtil.RangeToPageIndexes(this.Properties.Range, ActiveFrame.DocumentProxy.GetTotalPageCount(), out intList);

            // The sorted set removes duplicates, so a list of 3, 1, 2, 2 rotates the pages at
            // indexes 0, 1 and 2 once each.
            SortedSet<int> pageIndexSet = new SortedSet<int>();
            foreach (int pageNumber in intList)
            {
                pageIndexSet.Add(pageNumber - 1);
            }

            foreach (int pageIndex in pageIndexSet)
            {
                if (true == ActiveFrame.MarkerProxy.RotatePage(pageIndex, this.RotateDirectionValue))
                {
                    ActiveFrame.ThumbnailView.Invalidate(pageIndex);
                }
            }

            // Setting the unchanged zoom type again re-applies it after the rotations.
            int zoomType = ActiveFrame.ViewProxy.GetZoomType();
            ActiveFrame.ViewProxy.SetZoomType(zoomType);

            ActiveFrame.ThumbnailView.Update(-1);

            base.OnOK();
        }

        private void RangeRadio_Commanding(object sender, EventArgs e)
        {
            UpdateRangeControls();
        }

        private void RangeEdit_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateRangeControls();
        }

        /// <summary>
        /// Fixed range choices disable the edit box and show their range, e.g. "1-12" for all pages
        /// of a 12-page document, or the one-based current page. The custom choice enables the box
        /// and copies its text into Properties.Range on each change.
        /// </summary>
        private void UpdateRangeControls()
        {
            switch (RangeRadio.SelectedIndex)
            {
                case (int)RotateRangeType.RANGE_NULL:
                    RangeEdit.IsEnabled = false;
                    RangeEdit.Text = "";
                    break;
                case (int)RotateRangeType.RANGE_ALL:
                    RangeEdit.IsEnabled = false;
                    RangeEdit.Text = "1-" + this.Properties.TotalPagesCount;
                    break;
                case (int)RotateRangeType.RANGE_CURRENT:
                    RangeEdit.IsEnabled = false;
                    RangeEdit.Text = (ActiveFrame.MarkerProxy.GetCurrentPageIndex() + 1).ToString();
                    break;
                case (int)RotateRangeType.RANGE_SELECTED:
                    RangeEdit.IsEnabled = false;
                    RangeEdit.Text = ActiveFrame.ThumbnailView.SelectedRange;
                    break;
                case (int)RotateRangeType.RANGE_CUSTOM:
                    RangeEdit.IsEnabled = true;
                    this.Properties.Range = RangeEdit.Text;
                    break;
            }
        }

        /// <summary>
        /// A null range leaves the radio untouched. An empty range or "1-N" for N total pages
        /// selects all pages, a match with the thumbnail selection selects that, and anything else
        /// becomes a custom range. The current-page choice is never picked here.
        /// </summary>
        private void InitializeRangeData()
        {
            if (this.Properties.Range == null)
            {
                return;
            }

            if (this.Properties.Range == "" || this.Properties.Range == "1-" + this.Properties.TotalPagesCount)
            {
                RangeRadio.SelectedIndex = (int)RotateRangeType.RANGE_ALL;
            }
            else if (this.Properties.Range == ActiveFrame.ThumbnailView.SelectedRange)
            {
                RangeRadio.SelectedIndex = (int)RotateRangeType.RANGE_SELECTED;
            }
            else
            {
                RangeRadio.SelectedIndex = (int)RotateRangeType.RANGE_CUSTOM;
                RangeEdit.Text = this.Properties.Range;
            }

            this.Update(-1);
        }

        /// <summary>
        /// Writes the chosen radio's range into Properties.Range: empty for all pages, the
        /// one-based current page, or the thumbnail selection. A custom range is normalized by
        /// ReconstructRange against the total page count, and it is refused only when
        /// allowReconstruct is false and a rewrite was needed. No choice leaves Range unchanged and
        /// still returns true.
        /// </summary>
        private bool ApplyUserRangeToProperties(string userRange, bool allowReconstruct)
        {
            switch (RangeRadio.SelectedIndex)
            {
                case (int)RotateRangeType.RANGE_ALL:
                    this.Properties.Range = "";
                    break;
                case (int)RotateRangeType.RANGE_CURRENT:
                    this.Properties.Range = (ActiveFrame.MarkerProxy.GetCurrentPageIndex() + 1).ToString();
                    break;
                case (int)RotateRangeType.RANGE_SELECTED:
                    this.Properties.Range = ActiveFrame.ThumbnailView.SelectedRange;
                    break;
                case (int)RotateRangeType.RANGE_CUSTOM:
                    string reconstructedRange;
                    bool needsReconstruction;

                    HpdfRangeUtil.ReconstructRange(userRange, this.Properties.TotalPagesCount, out reconstructedRange, out needsReconstruction);

                    if (allowReconstruct)
                    {
                        this.Properties.Range = reconstructedRange;
                    }
                    else
                    {
                        if (needsReconstruction)
                        {
                            return false;
                        }

                        this.Properties.Range = reconstructedRange;
                    }
                    break;
                case (int)RotateRangeType.RANGE_NULL:
                default:
                    break;
            }

            return true;
        }
        #endregion
    }
}
