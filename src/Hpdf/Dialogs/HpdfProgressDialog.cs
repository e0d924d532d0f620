/*
 * Runs a caller's background job while showing a progress bar and a cancel button. In OnInitDialog
 * the dialog registers itself as the frame's ProgressDialogSite, creates an HpdfBackgroundWorker
 * and starts it at once, forwarding the worker's DoWork and RunWorkerCompleted to this class's
 * events. Work code can reach the dialog through the frame and report progress via
 * IHpdfProgressDialog. Closing or cancelling while the worker is busy only requests cancellation.
 * When the job completes, the dialog hides, notifies subscribers and closes.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.ComponentModel;

namespace Hpdf.Dialogs
{
	public class HpdfProgressDialog : Dialog, IHpdfProgressDialog
	{
		#region Fields

		public string Title;

		/// <summary>
		/// Subscribe before the dialog initializes, because OnInitDialog starts the worker; with no
		/// subscriber the job does nothing and completes.
		/// </summary>
		public event DoWorkEventHandler DoWork;
		public event RunWorkerCompletedEventHandler RunWorkerCompleted;

		private Hpdf.Util.HpdfBackgroundWorker Worker;

		private Label StatusLabel;
		private Progress StatusProgress;
		private DialogButton CancelButton;

		private bool disposed;


		#endregion


		#region Properties

		private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }

		#endregion


		#region Constructors & Destructure

		public HpdfProgressDialog(Engine engine) : base(engine, "hpdf_progress_dlg.xml")
		{
		}

		public override void Dispose()
		{
			// Cacheable dialogs are not disposed here, so they keep their worker and controls;
			// only non-cacheable ones go on to Dispose(true).
			if (disposed)
			{
				return;
			}

			if (!IsCacheable)
				Dispose(true);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
                if (null != Worker)
                {
                    Worker.DoWork -= Worker_DoWork;
                    Worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
                    Worker.Dispose();
                }

                // Clears the frame's reference so that later progress calls no longer reach this
                // dialog.
                Frame.ProgressDialogSite = null;
                UnregisterEvent();
			}

			base.Dispose(disposing);

			this.disposed = true;
		}

		#endregion


		#region Methods

		private void UnregisterEvent()
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

            // Assignment replaces any previous Closing handler rather than adding to it.
            this.Closing = impl_Closing;
            // Registered before the worker starts, so DoWork code can already find this dialog
            // through the frame.
            Frame.ProgressDialogSite = this;

			if (!string.IsNullOrEmpty(this.Title))
			{
				this.Caption = this.Title;
			}

            StatusLabel = this.Find("IDC_Label", true) as Label;

			StatusProgress = this.Find("IDC_Progress", true) as Progress;
			if (null != StatusProgress)
			{
                // Starts indeterminate; the interface setters change Cur and Max but do not clear
                // this flag.
                StatusProgress.IsIndeterminate = true;
			}

			CancelButton = this.Find("IDC_Cancel", true) as DialogButton;
			if (null != CancelButton)
			{
				CancelButton.Commanding += CancelButton_Commanding;
            }

            InitializeWorker();
            RunWorker();
		}

        private void impl_Closing(object sender, CancelEventArgs e)
        {
            // A close request during work is vetoed and turned into a cancellation request; the
            // dialog closes later when the completion handler calls Close.
            if (null != Worker && Worker.IsBusy)
            {
                e.Cancel = true;
                CancelWorker();
            }
        }

		private void CancelButton_Commanding(object sender, EventArgs e)
		{
			CancelWorker();
		}

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (null != DoWork)
            {
                DoWork(sender, e);
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hides first so the dialog is off screen while the completion subscribers run, then
            // closes afterwards.
            this.Hide();

            if (null != RunWorkerCompleted)
            {
                RunWorkerCompleted(sender, e);
            }

            this.Close();
        }

		private void InitializeWorker()
		{
			// Guard against creating a second worker or attaching the handlers twice.
			if (null != Worker)
				return;

            Worker = new Hpdf.Util.HpdfBackgroundWorker();

			Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
		}

        private void RunWorker()
        {
            // Skips the start when no worker exists or one is already running.
            if (null == Worker || Worker.IsBusy)
                return;

            Worker.RunWorkerAsync();
        }

        private void CancelWorker()
        {
            // Cancellation is only requested here; the dialog stays open until the worker reports
            // completion.
            if (null != Worker && Worker.IsBusy)
            {
                Worker.CancelAsync();
            }
        }

		#endregion


		#region Implements of IHpdfProgressDialog

		void IHpdfProgressDialog.SetProgressValue(int value)
		{
			if (null != StatusProgress)
			{
				// The value is passed through as-is; it is not clamped against Max here.
				StatusProgress.Cur = value;
			}
		}

		void IHpdfProgressDialog.SetProgressMaxValue(int value)
		{
			if (null != StatusProgress)
			{
				StatusProgress.Max = value;
			}
		}
		#endregion
	}
}
