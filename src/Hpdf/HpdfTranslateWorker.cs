/*
 * Extends BackgroundWorker so that a running translation can be stopped. StopWorker first tells
 * the current frame's translate manager to stop, and then cancels this worker's own asynchronous
 * run.
 */
using System.ComponentModel;
using Hpdf.Controls;

namespace Hpdf
{
    public class HpdfTranslateWorker : BackgroundWorker
    {
        private bool disposed = false;

        public HpdfTranslateWorker()
            : base()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The flag is set before the base disposal, so a second Dispose call returns early
            // instead of disposing again.
            disposed = true;
            base.Dispose(disposing);
        }

        public void StopWorker()
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
                return;

            HpdfAppModule.HpdfTranslateManagerProxy mgr = frame.FrameProxy.GetTranslateManager();
            if (null == mgr)
                return;
            
            //현재 execute되고 있는 작업 취소
            if (mgr.GetTranslateState() == (int)TranslateState.TranslateInProgress)
            {
                mgr.OnTranslateStop();

                if (IsBusy && WorkerSupportsCancellation)
                    CancelAsync();
            }
        }
    }
}
