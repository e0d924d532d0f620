/*
 * Builds and caches preview images for recent files on a background worker, keyed by file path.
 * Run passes a list of RecentFileData, and the worker renders each uncached existing file and
 * posts a launcher refresh after each new image. It then disposes cached images whose path is no
 * longer in the list. GetThumbnail reads the cache under the same lock and returns null for paths
 * not yet rendered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;

using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Hpdf.Util
{
	public class HpdfRecentThumbnailManager : IDisposable
	{
		/// <summary>
		/// Width and height bound passed to the preview request.
		/// </summary>
		private const int THUMBNAIL_MAX_SIZE = 186;
		private Dictionary<string, Image> Cache = new Dictionary<string, Image>();
		private HpdfBackgroundWorker worker = new HpdfBackgroundWorker();
		HpdfFrame ActiveFrame
		{
			get => HpdfApp.Instance.Current;
		}

		public HpdfRecentThumbnailManager()
		{
			worker.DoWork += worker_DoWork;
		}

		public void Dispose() => Dispose(true);

		bool disposed;
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				// Release managed resources.
				UnregisterEvent();

				Cancel();

				worker.Dispose();
				foreach (KeyValuePair<string, Image> kv in Cache)
				{
					kv.Value.Dispose();
				}
				Cache.Clear();
			}

			disposed = true;
		}

		void UnregisterEvent() => worker.DoWork -= worker_DoWork;

		void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Any argument other than a List<RecentFileData>, including null from the
			// parameterless Run, ends the work at once.
			if (e.Argument is not List<RecentFileData> argument)
			{
				return;
			}

			foreach (var item in argument)
			{
				string path = item.PathName;

				if (string.IsNullOrEmpty(path) || Cache.ContainsKey(path))
				{
					continue;
				}

				// Cancellation is checked only between files that still need rendering.
				if (worker.CancellationPending)
				{
					e.Cancel = true;
					return;
				}

				if (HpdfPathUtil.FileExist(path))
				{
					var hbmp = ActiveFrame.MarkerProxy.GetFilePreviewImage(path, THUMBNAIL_MAX_SIZE, THUMBNAIL_MAX_SIZE);
					if (hbmp == IntPtr.Zero)
					{
						continue;
					}

					var image = Image.CreateFromHBitmap(HpdfApp.ControlEngine, hbmp);
					image.Tag = path;
					lock (Cache)
					{
						Cache.Add(path, image);
					}

					ActiveFrame.FrameWindow!.Dispatcher!.BeginInvoke(
							new Action(() => { try { ActiveFrame.FrameWindow.Launcher.Update(-1); } catch (Exception) { } }),
							DispatcherPriority.Background);
				}
			}

			// Iterates over a copy because entries are removed inside the loop, which a live
			// Dictionary enumeration does not allow.
			foreach (var kv in new List<KeyValuePair<string, Image>>(Cache))
			{
				string path = kv.Key;
				if (!argument.Exists(recentItem => recentItem.PathName == path))
				{
					lock (Cache)
					{
						Cache.Remove(path);
					}
					kv.Value.Dispose();
				}
			}
		}

		public bool IsBusy()
		{
			return worker.IsBusy;
		}

		public void Run()
		{
			// A call while the worker is busy is ignored rather than queued, so its list is not
			// processed.
			if (worker.IsBusy)
			{
				return;
			}
			try
			{
				worker.RunWorkerAsync();
			}
			catch (Exception) { }
		}

		public void Run(object argument)
		{
			if (worker.IsBusy)
			{
				return;
			}
			try
			{
				worker.RunWorkerAsync(argument);
			}
			catch (Exception) { }
		}

		public void Cancel()
		{
			try
			{
				worker.CancelAsync();
			}
			catch (Exception) { }
		}

		public Image? GetThumbnail(string path)
		{
			Image? result = null;
			try
			{
				lock (Cache)
				{
					Cache.TryGetValue(path, out result);
				}
			}
			catch (Exception) { }
			return result;
		}
	}
}
