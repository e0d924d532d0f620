/*
 * Lets the user pick all pages or a typed page range to extract. The chosen range is validated
 * into Properties.Range, and on OK the work is handed to HpdfExtractPagesProgressDialog together
 * with a temporary output path. Properties must be assigned before the dialog initialises, because
 * InitializeRangeData and the range handlers read it. Radio index 0 means all pages, stored as an
 * empty range; index 1 means the custom range typed in the edit box.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Controls;
using Hpdf.Util;
using System;
using System.Text;
using Talretec.Office.Dlg;
using Hpdf.Dialogs;

namespace Hpdf.Dialogs {
    public class HpdfExtractPagesDialog : ParameterSetDlg {
        public enum SetId {
            Main = 0,
        }

        public enum ItemId {
            None = -1,
        }

        private HpdfFrame AppFrame { get { return HpdfApp.Instance.Current; } }

        public HpdfProperties Properties;

        private Label RangeLabel;
        private Radio RangeRadio;
        private Edit RangeEdit;
        private Label RangeExampleLabel;

        #region Constructor & Destructor

        public HpdfExtractPagesDialog(Engine engine) : base(engine, "hpdf_extract_pages_dlg.xml") {}

        private bool disposed;
        protected override void Dispose(bool disposing) {
            if (disposed) {
                return;
            }

            if (disposing) {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }
        #endregion

		#region Member Functions
        
        private void UnregisterEvent() {
                }

        protected override void OnInitDialog() {
            base.OnInitDialog();

            RangeLabel = Find("IDC_RangeLabel", true) as Label;

            RangeRadio = Find("IDC_RangeRadio", true) as Radio;
            if (RangeRadio != null)
                RangeRadio.Commanding += RangeRadio_Commanding;

            RangeEdit = Find("IDC_RangeEdit", true) as Edit;
            if (RangeEdit != null)
                RangeEdit.TextChanged += RangeEdit_TextChanged;

            RangeExampleLabel = Find("IDC_RangeExampleLabel", true) as Label;

            InitializeRangeData();
        }

        /// <summary>
        /// Each update, including the Update(-1) from InitializeRangeData, brings the range edit
        /// back in line with the radio selection.
        /// </summary>
        public override void Update(int flag) {
            base.Update(flag);
            UpdateRangeControls();
        }

        protected override void OnOK() {
            HpdfApp.ActorManager.Run("ExtractPages");

            //RangeEdit Text 가 잘못 되었을 때 에러 체크
            bool success = ApplyUserRangeToProperties(RangeEdit.Text);
            // A range that ReconstructRange flags as an error keeps the dialog open, with the edit
            // text selected so it can be corrected.
            if (!success) {
                HpdfApp.Framework.InfoMessage(HpdfApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
                RangeEdit.Focus();
                RangeEdit.SelectAll();
                return;
            }

            // If there is no temporary output path, the dialog closes without a message and
            // nothing is extracted.
            string out_path = HpdfPathUtil.GetTempFilePath();
            if (string.IsNullOrEmpty(out_path)) {
                Close();
                return;
            }

            // The progress dialog runs modally while this one is hidden. This dialog closes only
            // after the progress dialog returns and has been disposed.
            Hide();
            using (HpdfExtractPagesProgressDialog hpdfExtractPagesProgressDialog = new HpdfExtractPagesProgressDialog(Engine)) {
                hpdfExtractPagesProgressDialog.OutPath = out_path;
                hpdfExtractPagesProgressDialog.SourceProperties = Properties;
                hpdfExtractPagesProgressDialog.ShowDialog();
            }
            Close();
        }

        private void RangeRadio_Commanding(object sender, EventArgs e) {
            UpdateRangeControls();
        }

        private void RangeEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            UpdateRangeControls();
        }

        /// <summary>
        /// With no selection, the edit is cleared and disabled. All pages shows the read-only text
        /// "1-N", for example "1-12" for a 12-page document. A custom range copies the typed text
        /// into Properties.Range on each change, and it is not validated until OnOK.
        /// </summary>
        private void UpdateRangeControls() {
            switch (RangeRadio.SelectedIndex) {
                case -1:
                    RangeEdit.IsEnabled = false;
                    RangeEdit.Text = "";
                    break;
                case 0:
                    RangeEdit.IsEnabled = false;
                    RangeEdit.Text = "1-" + Properties.TotalPagesCount;
                    break;
                case 1:
                    RangeEdit.IsEnabled = true;
                    Properties.Range = RangeEdit.Text;
                    break;
            }
        }

        private void InitializeRangeData() {
            // A null range leaves the radio and the edit as the layout sets them.
            if (Properties.Range == null)
                return;

            // An empty range, or one equal to the full span (such as "1-12" for 12 pages), selects
            // all pages. Any other range selects the custom option and restores its text.
            if (Properties.Range == "" || Properties.Range == "1-" + Properties.TotalPagesCount) {
                RangeRadio.SelectedIndex = 0;
            }
            else {
                RangeRadio.SelectedIndex = 1;
                RangeEdit.Text = Properties.Range;
            }

            Update(-1);
        }

        /// <summary>
        /// Index 0 stores an empty range, which matches how InitializeRangeData reads "" as all
        /// pages. Index 1 stores the reconstructed range but rejects an erroneous one unless
        /// allowReconstruct is set. With no selection, Properties.Range is left unchanged and true
        /// is returned.
        /// </summary>
        private bool ApplyUserRangeToProperties(string userRange, bool allowReconstruct = false) {
            switch (RangeRadio.SelectedIndex) {
                case 0:
                    Properties.Range = "";
                    break;
                case 1:
                    string reconstructedRange;
                    bool isError;
                    HpdfRangeUtil.ReconstructRange(userRange, Properties.TotalPagesCount, out reconstructedRange, out isError);

                    if (allowReconstruct)
                        Properties.Range = reconstructedRange;
                    else if (isError)
                        return false;
                    else
                        Properties.Range = reconstructedRange;

                    break;
            }

            return true;
        }
        #endregion
    }
}
