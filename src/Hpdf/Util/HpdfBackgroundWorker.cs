/*
 * Wraps a BackgroundWorker that supports cancellation and progress, forwarding each of its three
 * events first to a virtual hook for subclasses and then to a matching public event. Before any
 * work runs, the worker thread marks the current frame as busy and waits on the frame's
 * ProxyLocker. Starting while busy, or after Dispose, is silently ignored.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

using Talretec.Controls;

namespace Hpdf.Util
{
    public class HpdfBackgroundWorker : IDisposable
    {
        /// <summary>
        /// Null after Dispose; IsBusy, CancellationPending, RunWorkerAsync and CancelAsync check
        /// for that and act as if the worker were idle.
        /// </summary>
        protected BackgroundWorker Worker;
        /// <summary>
        /// Read on each access, so it is whichever frame is current at that moment, not the one
        /// current when the worker was built.
        /// </summary>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }

        public event DoWorkEventHandler DoWork;
        public event ProgressChangedEventHandler ProgressChanged;
        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public bool IsBusy
        {
            get
            {
                if (Worker == null)
                {
                    return false;
                }
                return Worker.IsBusy;
            }
        }

        public bool CancellationPending
        {
            get
            {
                if (Worker == null)
                {
                    return false;
                }
                return Worker.CancellationPending;
            }
        }
        public HpdfBackgroundWorker()
        {
            InitializeWorker();
        }

        #region IDisposable Members

        /// <summary>
        /// Repeat calls do nothing because of the disposed flag; the first call unhooks the
        /// handlers and disposes the inner worker.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Protected Methods

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (Worker != null)
                {
                    Worker.Dispose();
                    Worker = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Removing new delegate instances works because delegate equality compares target and
        /// method, so these match the ones added in InitializeWorker.
        /// </summary>
        private void UnregisterEvent()
        {
            if (Worker != null)
            {
                Worker.DoWork -= new DoWorkEventHandler(Worker_DoWork);
                Worker.ProgressChanged -= new ProgressChangedEventHandler(Worker_ProgressChanged);
                Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            }
        }

        bool disposed;

        #endregion

        /// <summary>
        /// Does nothing while a worker exists; after Dispose has cleared it, a call builds a new
        /// worker.
        /// </summary>
        public void InitializeWorker() {
            if (Worker != null)
            {
                return;
            }

            Worker = new BackgroundWorker();
            Worker.WorkerSupportsCancellation = true;
            Worker.WorkerReportsProgress = true;
            Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// The busy check avoids the exception BackgroundWorker throws when started while already
        /// running; such a call is dropped, not queued.
        /// </summary>
        public void RunWorkerAsync()
        {
            if (Worker == null || Worker.IsBusy)
            {
                return;
            }

            Worker.RunWorkerAsync();
        }

        public void RunWorkerAsync(object argument) {
            if (Worker == null || Worker.IsBusy)
            {
                return;
            }

            Worker.RunWorkerAsync(argument);
        }

        public void CancelAsync()
        {
            // cancel() job 생성
            if (Worker != null && Worker.IsBusy)
            {
                Worker.CancelAsync();
            }
        }

        #region Protected Methods

        protected virtual void OnDoWork(DoWorkEventArgs e)
        {
        }

        protected virtual void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
        }

        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
        }

        #endregion

        #region Worker Methods

        /// <summary>
        /// Runs on a thread-pool thread. IsWorkerRunning is set before the wait on ProxyLocker and
        /// cleared in finally even if a hook throws. Setting e.Cancel when cancellation was
        /// requested makes RunWorkerCompleted report Cancelled.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            Frame.IsWorkerRunning = true;

            // The zero-timeout call returns at once when the locker is free; otherwise the thread
            // blocks until it is.
            if (Frame.ProxyLocker.WaitOne(0) == false)
            {
                Frame.ProxyLocker.WaitOne();
            }

            try
            {
                OnDoWork(e);

                if (DoWork != null)
                {
                    DoWork(sender, e);
                }

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                Frame.IsWorkerRunning = false;
            }
        }

        /// <summary>
        /// BackgroundWorker raises this and RunWorkerCompleted through the synchronization context
        /// captured by RunWorkerAsync, so on the UI thread when started there; the hook runs before
        /// outside handlers.
        /// </summary>
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnProgressChanged(e);

            if (ProgressChanged != null)
            {
                ProgressChanged(sender, e);
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnRunWorkerCompleted(e);

            if (RunWorkerCompleted != null)
            {
                RunWorkerCompleted(sender, e);
            }
        }
        #endregion
    }
}
