/*
 * Runs a page extraction on a BackgroundWorker. MarkerProxy.ExtractPages writes the pages named by
 * SourceProperties.Range to OutPath, and on success that file is opened as a document. The dialog
 * registers as the frame's ProgressDialogSite and, through IHpdfProgressDialog, shows a progress
 * bar and a label with the current value. Cancel or a close request asks both the worker and the
 * proxy to stop. OutPath and SourceProperties must be set before the dialog is shown, because
 * OnInitDialog starts the worker.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Hpdf.Util;

namespace Hpdf.Dialogs {
    public class HpdfExtractPagesProgressDialog : Dialog, IHpdfProgressDialog {
        public HpdfProperties SourceProperties;
        public string OutPath;

        private BackgroundWorker Worker;
        private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }

        private Label ExtractPagesLabel;
        private Progress ExtractPagesProgress;
        private DialogButton CancelButton;

        #region Constructor & Destructor

        public HpdfExtractPagesProgressDialog(Engine engine) : base(engine, "hpdf_extract_pages_progress_dlg.xml") { }
        #endregion

        #region Member Functions

        protected override void OnInitDialog() {
            base.OnInitDialog();

            Closing = impl_Closing;
            Frame.ProgressDialogSite = this;

            ExtractPagesLabel = Find("IDC_ExtractPagesLabel", true) as Label;
            if (ExtractPagesLabel != null) {
                // The label starts with a count of zero, before any progress value arrives.
                ExtractPagesLabel.Caption = string.Format(HpdfApp.StringManager.GetFormatString("IDS_Extracting"), 0);
            }

            ExtractPagesProgress = Find("IDC_ExtractPagesProgress", true) as Progress;
            if (ExtractPagesProgress != null) {
                ExtractPagesProgress.Text = "0 %";
            }

            CancelButton = Find("IDC_Cancel", true) as DialogButton;
            if (CancelButton != null) {
                CancelButton.Commanding += CancelButton_Commanding;
            }

            InitializeWorker();
            RunWorker();
        }



        /// <summary>
        /// Unhooks and disposes the worker, clears the frame's ProgressDialogSite and disposes the
        /// controls found in OnInitDialog.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (Worker != null) {
                    Worker.DoWork -= Worker_DoWork;
                    Worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
                    Worker.Dispose();
                }

                Frame.ProgressDialogSite = null;

                if (ExtractPagesLabel != null) {
                    ExtractPagesLabel.Dispose();
                }

                if (ExtractPagesProgress != null) {
                    ExtractPagesProgress.Dispose();
                }

                if (CancelButton != null) {
                    CancelButton.Commanding -= CancelButton_Commanding;
                    CancelButton.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        void IHpdfProgressDialog.SetProgressValue(int value) {
            if (ExtractPagesProgress != null) {
                ExtractPagesProgress.Cur = value;
                // The percentage is truncated: a value of 5 with Max 12 gives 41.66, shown as "41
                // %". The label repeats the raw value.
                ExtractPagesProgress.Text = ((int)(100 * value / ExtractPagesProgress.Max)).ToString() + " %";
                ExtractPagesLabel.Caption = string.Format(HpdfApp.StringManager.GetFormatString("IDS_Extracting"), value);
            }
        }

        void IHpdfProgressDialog.SetProgressMaxValue(int value) {
            if (ExtractPagesProgress != null) {
                ExtractPagesProgress.Max = value;
            }
        }

        #region Event Handler

        private void impl_Closing(object sender, CancelEventArgs e) { // 사용자가 강제로 닫을 경우
            // A close while the worker is busy is vetoed and turned into a cancel request. The
            // dialog then closes from Worker_RunWorkerCompleted, once IsBusy is false.
            if (Worker != null && Worker.IsBusy) {
                e.Cancel = true;
                CancelWorker();
            }
        }

        private void CancelButton_Commanding(object sender, EventArgs e) {
            CancelWorker();
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e) {
            Frame.IsWorkerRunning = true;

            // Takes the frame's ProxyLocker. It tries without waiting first and blocks this worker
            // thread only if the lock is not free.
            if (!Frame.ProxyLocker.WaitOne(0))
			    Frame.ProxyLocker.WaitOne();
			
            try {
                Frame.MarkerProxy.ExtractPages(OutPath, SourceProperties.Range);
                // Cancellation is checked only after ExtractPages returns. A cancelled run
                // therefore reports that extraction stopped instead of opening OutPath.
                if (Worker.CancellationPending)
                    e.Cancel = true;
            }
            finally {
                // Resetting the flag in finally clears IsWorkerRunning even when the extraction
                // throws.
                Frame.IsWorkerRunning = false;
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            Hide();
            // Any exception from the extraction is reported with the generic file-read message.
            if (e.Error != null) {
                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_FileReadError"));
            }
            else if (e.Cancelled) {
                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_ExtractPagesStopped"));
            }
            else {
                Frame.OpenDocument(OutPath);
            }

            Close();
        }
        #endregion

        #region Function

        private void InitializeWorker() {
            if (Worker != null)
                return;

            Worker = new BackgroundWorker();
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        private void RunWorker() {
            if (Worker == null || Worker.IsBusy)
                return;

            Worker.RunWorkerAsync();
        }

        private void CancelWorker() {
            if (Worker != null && Worker.IsBusy) {
                Worker.CancelAsync();
                // Besides flagging the worker, this asks the proxy to cancel the extraction in
                // progress, because DoWork cannot check the flag while ExtractPages is running.
                Frame.MarkerProxy.CancelExtractPages();
            }
        }
        #endregion
	}
}
