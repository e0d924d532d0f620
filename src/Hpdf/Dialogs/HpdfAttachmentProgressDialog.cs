/*
 * Shows a modal progress dialog while the current frame loads attachment information on a
 * BackgroundWorker thread, and closes itself when that work ends. On init it registers itself as
 * the frame's ProgressDialogSite, finds its controls, then starts the worker. Progress comes in
 * through the IHpdfProgressDialog methods. Cancel and close requests made during loading go to the
 * frame's MarkerProxy. Dispose undoes the site registration.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Hpdf.Dialogs
{
    internal class HpdfAttachmentProgressDialog : Talretec.Controls.Views.Dialog, IHpdfProgressDialog
    {
        private Label LoadLabel = null;
        private Progress LoadProgress = null;
        private Button CancelButton = null;
        private BackgroundWorker loadWorker = null;

        /// <summary>
        /// Read on each access, so it follows whichever frame is current at that moment rather than
        /// the one that opened the dialog.
        /// </summary>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }

        public HpdfAttachmentProgressDialog(Talretec.Controls.Engine engine) : base(engine, "hpdf_attachment_progress_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // A close request while loading is turned into a cancel instead of closing at once.
            this.Closing = impl_Closing;
            // Lets code holding the frame reach this dialog through ProgressDialogSite. Dispose
            // sets it back to null.
            Frame.ProgressDialogSite = this;

            // Controls are looked up before the worker starts because OnLoadStart and the progress
            // methods write to LoadProgress.
            InitializeControls();
            RunLoad();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (loadWorker != null)
                {
                    loadWorker.Dispose();
                }
                Frame.ProgressDialogSite = null;
                if (LoadLabel != null)
                {
                    LoadLabel.Dispose();
                }
                if (LoadProgress != null)
                {
                    LoadProgress.Dispose();
                }
                if (CancelButton != null)
                {
                    CancelButton.Dispose();
                }
            }
            base.Dispose(disposing);
            ClearDialogButton();
        }

        void impl_Closing(object sender, CancelEventArgs e)
        {
            // Closing is refused while loading and cancellation is requested instead.
            // OnLoadCompleted then calls Close again, and IsBusy is already false by then, so that
            // second close goes through.
            if (loadWorker != null && loadWorker.IsBusy == true)
            {
                e.Cancel = true;
                CancelLoadWorker();
            }
        }

        private void CancelButton_Commanding(object sender, EventArgs e)
        {
            CancelLoadWorker();
        }

        private void InitializeControls()
        {
            LoadLabel = this.Find("IDC_SearchAttachedFileLabel", true) as Label;
            LoadProgress = this.Find("IDC_SearchAttachedFileProgress", true) as Progress;
            if (LoadProgress != null)
            {
                LoadProgress.Text = "0 %";
            }
            CancelButton = this.Find("IDC_SearchAttachedFileCancel", true) as Button;
            if (CancelButton != null)
            {
                CancelButton.Commanding += CancelButton_Commanding;
            }
        }

        private void RunLoad()
        {
            if (loadWorker == null)
            {
                loadWorker = new BackgroundWorker();
                loadWorker.WorkerSupportsCancellation = true;
                loadWorker.DoWork += new DoWorkEventHandler(OnLoadStart);
                loadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLoadCompleted);
            }

            if (loadWorker.IsBusy == true)
            {
                return;
            }
            loadWorker.RunWorkerAsync();
        }

        private void CancelLoadWorker()
        {
            if (loadWorker != null)
            {
                if (loadWorker.IsBusy == true)
                {
                    // CancelAsync only raises CancellationPending, which OnLoadStart never reads,
                    // so the load actually ends through the proxy's cancel call.
                    loadWorker.CancelAsync();
                    Frame.MarkerProxy.CancelLoadAttachmentInfo();
                }
            }
        }

        private void OnLoadStart(object sender, DoWorkEventArgs e)
        {
            Frame.IsWorkerRunning = true;

            // The control belongs to the dispatcher thread, so the reset is queued there rather
            // than set from the worker thread.
            Frame.FrameWindow.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(delegate
                {
                    // progress 초기화
                    LoadProgress.Text = "0 %";
            }));

            // Runs synchronously on the worker thread, and the worker counts as busy until it
            // returns.
            Frame.MarkerProxy.LoadAttachmentInfo();

            Frame.IsWorkerRunning = false;

            Frame.ThumbnailView.Update(-1);
        }

        private void OnLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised after the worker finishes or is cancelled, so the dialog closes without user
            // action in both cases.
            Close();
        }

        void IHpdfProgressDialog.SetProgressValue(int value)
        {
            if (LoadProgress != null)
            {
                LoadProgress.Cur = value;
                // The value is shown directly as a percentage: 42 sets Cur to 42 and the text to
                // "42 %". The text matches Cur's share only when Max is 100.
                LoadProgress.Text = value.ToString() + " %";
            }
        }

        void IHpdfProgressDialog.SetProgressMaxValue(int value)
        {
            if (LoadProgress != null)
            {
                LoadProgress.Max = value;
            }
        }
    }
}
