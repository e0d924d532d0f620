namespace Hpdf.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using Talretec.Controls;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// Represents the progress bar dialog for merge.
    /// </summary>
    public class HpdfMergeProgressDialog : Dialog, IHpdfProgressDialog
    {
        #region Members

        /// <summary>
        /// The source properties list.
        /// </summary>
        public List<HpdfProperties> SourcePropertiesList;

        /// <summary>
        /// The out path.
        /// </summary>
        public string OutPath;

        /// <summary>
        /// The worker.
        /// </summary>
        private BackgroundWorker Worker;

        /// <summary>
        /// The merge message.
        /// </summary>
        private Label MergeLabel;

        /// <summary>
        /// The progress bar.
        /// </summary>
        private Progress MergeProgress;

        /// <summary>
        /// The cancel button.
        /// </summary>
        private DialogButton CancelButton;

        /// <summary>
        /// Whether this instance has been disposed.
        /// </summary>
        private bool disposed = false;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the frame.
        /// </summary>
        /// <value>The frame.</value>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="HpdfMergeProgressDialog"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        public HpdfMergeProgressDialog(Engine engine)
            : base(engine, "hpdf_merge_progress_dlg.xml")
        {
            // The list is created here so callers can add sources before the dialog runs, and
            // Dispose can clear it without a null check.
            this.SourcePropertiesList = new List<HpdfProperties>();
        }

        #region Override methods

        /// <summary>
        /// Release all resources used by this instance.
        /// </summary>
        public override void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            // Cacheable instances skip disposal here and keep their worker, handlers and source
            // list. The disposed flag stays false for them.
            if (!this.IsCacheable)
            {
                this.Dispose(true);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls a no-op, whether they come from Dispose() or
            // from the base class.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (null != this.Worker)
                {
                    this.Worker.DoWork -= new DoWorkEventHandler(this.Worker_DoWork);
                    this.Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
                    this.Worker.Dispose();
                }

                this.SourcePropertiesList.Clear();
                // Cleared so the frame stops forwarding progress to this dialog once it is
                // disposed.
                HpdfApp.Instance.Current.ProgressDialogSite = null;

                this.UnregisterEvent();
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// Called when [init dialog].
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // This assignment replaces any earlier Closing handler rather than adding one.
            this.Closing = new CancelEventHandler(this.impl_Closing);

            // This must be set before RunWorker so progress raised by the merger proxy reaches
            // this dialog.
            this.Frame.ProgressDialogSite = this;

            this.MergeLabel = this.Find("IDC_MergeLabel", true) as Label;
            if (null != this.MergeLabel)
            {
                this.MergeLabel.Caption = string.Format(HpdfApp.StringManager.GetFormatString("IDS_Merging"), 0);
            }

            this.MergeProgress = this.Find("IDC_MergeProgress", true) as Progress;
            if (null != this.MergeProgress)
            {
                this.MergeProgress.Text = "0 %";
            }

            this.CancelButton = this.Find("IDC_Cancel", true) as DialogButton;
            if (null != this.CancelButton)
            {
                this.CancelButton.Commanding += new EventHandler(this.CancelButton_Commanding);
            }

            this.InitializeWorker();
            // The worker starts only after the controls are found, because progress updates write
            // to them.
            this.RunWorker();
        }

        void impl_Closing(object sender, CancelEventArgs e)
        {
            if (null != this.Worker && this.Worker.IsBusy)
            {
                // Should be return as soon as possible.
                e.Cancel = true;
                // Worker_RunWorkerCompleted calls Close once the worker has stopped, so the veto
                // is only temporary.
                this.CancelWorker();
            }
        }

        /// <summary>
        /// Handles the Commanding event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CancelButton_Commanding(object sender, EventArgs e)
        {
            this.CancelWorker();
        }

        /// <summary>
        /// Handles the DoWork event of the Worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The finally block resets this flag, whether the merge succeeds, throws or is
            // cancelled.
            this.Frame.IsWorkerRunning = true;

            // The zero-timeout wait returns at once if ProxyLocker is free. Otherwise the thread
            // blocks until it is released.
            if (!this.Frame.ProxyLocker.WaitOne(0))
            {
                this.Frame.ProxyLocker.WaitOne();
            }

            try
            {
                // Sources are added in list order and null entries are skipped. An empty list goes
                // straight to MergeTo.
                foreach (HpdfProperties properties in this.SourcePropertiesList)
                {
                    if (null != properties)
                    {
                        try
                        {
                            // Each file's Range is passed as stored. The properties dialog stores
                            // an empty string for all pages.
                            this.Frame.MergerProxy.AddSource(properties.LocalPath, properties.Password, properties.Range);
                        }
                        catch (Exception)
                        {
                            // The merge stops: the cancelled merger writes nothing and forgets the sources added so far.
                            this.Frame.MergerProxy.Cancel();
                            this.Frame.MergerProxy.MergeTo(this.OutPath);
                            // Rethrowing sets e.Error, so Worker_RunWorkerCompleted shows the
                            // read-error message and does not open OutPath.
                            throw;
                        }
                    }
                }

                // MergeTo runs even if cancellation was requested during AddSource. The flag is
                // only checked afterwards.
                this.Frame.MergerProxy.MergeTo(this.OutPath);

                if (this.Worker.CancellationPending)
                {
                    // Setting e.Cancel makes Worker_RunWorkerCompleted show the stopped message
                    // instead of opening OutPath.
                    e.Cancel = true;
                }
            }
            finally
            {
                this.Frame.IsWorkerRunning = false;
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the Worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Hide();

            // An error takes precedence over cancellation. OutPath is opened only when both are
            // absent.
            if (null != e.Error)
            {
                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_FileReadError"));
            }
            else
            {
                if (e.Cancelled)
                {
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_MergePdfStopped"));
                }
                else
                {
                    // The merged file is opened with an empty password.
                    this.Frame.OpenDocument(this.OutPath, string.Empty);
                }
            }

            this.Close();
        }

        /// <summary>
        /// Initializes the worker.
        /// </summary>
        private void InitializeWorker()
        {
            // This guard keeps the handlers from being attached twice.
            if (null != this.Worker)
            {
                return;
            }

            this.Worker = new BackgroundWorker();
            this.Worker.WorkerSupportsCancellation = true;
            this.Worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            this.Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs the worker.
        /// </summary>
        private void RunWorker()
        {
            // Calling RunWorkerAsync while the worker is busy would throw, so a busy worker is
            // left alone.
            if (null == this.Worker || this.Worker.IsBusy)
            {
                return;
            }

            this.Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Cancels the worker.
        /// </summary>
        private void CancelWorker()
        {
            if (null != this.Worker && this.Worker.IsBusy)
            {
                // CancelAsync only raises CancellationPending. MergerProxy.Cancel is the call that
                // interrupts the running AddSource or MergeTo.
                this.Worker.CancelAsync();
                this.Frame.MergerProxy.Cancel();
            }
        }

        /// <summary>
        /// Sets the progress value.
        /// </summary>
        /// <param name="value">The value.</param>
        void IHpdfProgressDialog.SetProgressValue(int value)
        {
            if (null != this.MergeProgress)
            {
                this.MergeProgress.Cur = (double)value;
                // Shows the value as a percentage of Max; for example, value 5 with Max 20 shows
                // "25 %".
                this.MergeProgress.Text = ((int)((100 * value) / this.MergeProgress.Max)).ToString() + " %";
                this.MergeLabel.Caption = string.Format(HpdfApp.StringManager.GetFormatString("IDS_Merging"), value);
            }
        }

        /// <summary>
        /// Sets the progress max value.
        /// </summary>
        /// <param name="value">The value.</param>
        void IHpdfProgressDialog.SetProgressMaxValue(int value)
        {
            if (null != this.MergeProgress)
            {
                // This must be called before SetProgressValue, which divides by Max.
                this.MergeProgress.Max = (double)value;
            }
        }

        #endregion

        #endregion
    }
}
