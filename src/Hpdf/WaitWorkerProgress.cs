/*
 * Implements a progress-engine site whose Run checks the current frame's IsWorkerRunning
 * repeatedly until it turns false or more than 30000 ms pass, then returns IntPtr.Zero. It reports
 * no cancel support, and Cancel and Complete do nothing.
 */
using Talretec.Controls.ProgressDlg;
using System;
using System.Diagnostics;

namespace Hpdf
{
	public class WaitWorkerProgress : IProgressEngineSite, IDisposable
	{
		HpdfFrame ActiveFrame { get => HpdfApp.Instance.Current; }

		public int Id { get; set; }

		public void Cancel() { }
		public void Complete(IntPtr param) { }
		public bool IsSupportCancel() { return false; }
		public IntPtr Run()
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (ActiveFrame.IsWorkerRunning)
			{
				if (sw.ElapsedMilliseconds > 30000)
				{
					break;
				}
			}
			sw.Stop();
			return IntPtr.Zero;
		}

		private bool disposedValue;
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				disposedValue = true;
			}
		}


		public void Dispose()
		{
			Dispose(true);
		}
	}
}
