/*
 * Runs a search of the current frame in a background worker and closes itself when the worker
 * completes. On init it registers itself as the frame's progress-dialog site, takes SearchKeyword
 * as the worker's argument and starts the work. Closing or cancelling while the worker is busy
 * only requests cancellation, and the completion handler then calls Close. On success the results
 * fill SearchResults, and the keyword is added to the recent find strings; after cancellation or
 * an error the list stays empty.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Hpdf.Dialogs
{
	/// <summary>
	/// 검색 작업창의 검색을 백그라운드로 실행하는 진행 대화상자. 닫히면 SearchResults에 결과가 있다.
	/// </summary>
	public class HpdfSearchProgressDialog : Dialog, IHpdfProgressDialog
	{
		#region Fields

		/// <summary>
		/// Read during OnInitDialog, so it must be set before the dialog is initialised.
		/// </summary>
		public string SearchKeyword;

		private Hpdf.Util.HpdfBackgroundWorker Worker;
		/// <summary>
		/// Written by the worker thread and read in the completion handler.
		/// </summary>
		private List<IntPtr> ResultHandles;

		private Label StatusLabel;
		private Progress StatusProgress;
		private DialogButton CancelButton;

		private bool disposed;

		#endregion


		#region Properties

		public List<Data> SearchResults { get; private set; }

		private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }

		#endregion


		#region Constructors & Destructure

		public HpdfSearchProgressDialog(Engine engine) : base(engine, "hpdf_search_progress_dlg.xml")
		{
			SearchResults = new List<Data>();
		}

		protected override void Dispose(bool disposing)
		{
			// A repeated Dispose does nothing.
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

				// Clears the site that OnInitDialog set.
				Frame.ProgressDialogSite = null;
			}

			base.Dispose(disposing);

			this.disposed = true;
		}

		#endregion


		#region Methods

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// Routes every close attempt through impl_Closing so that a running search can be
			// cancelled.
			this.Closing = impl_Closing;
			Frame.ProgressDialogSite = this;

			StatusLabel = this.Find("IDC_Label", true) as Label;
			if (null != StatusLabel)
			{
				StatusLabel.Caption = SearchKeyword;
			}

			StatusProgress = this.Find("IDC_Progress", true) as Progress;
			if (null != StatusProgress)
			{
				StatusProgress.IsIndeterminate = true;
			}

			CancelButton = this.Find("IDC_Cancel", true) as DialogButton;
			if (null != CancelButton)
			{
				CancelButton.Commanding += CancelButton_Commanding;
			}

			Worker = new Hpdf.Util.HpdfBackgroundWorker();
			Worker.DoWork += Worker_DoWork;
			Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
			Worker.RunWorkerAsync(SearchKeyword);
		}

		private void impl_Closing(object sender, CancelEventArgs e)
		{
			if (null != Worker && Worker.IsBusy)
			{
				// Refuses this close while the search runs; the completion handler closes the
				// dialog afterwards.
				e.Cancel = true;
				Worker.CancelAsync();
			}
		}

		private void CancelButton_Commanding(object sender, EventArgs e)
		{
			if (null != Worker && Worker.IsBusy)
			{
				Worker.CancelAsync();
			}
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			ResultHandles = Frame.MarkerProxy.Search((string)e.Argument, false);
		}

		/// <summary>
		/// 검색 결과마다 목록 항목(캡션: 결과 글, Tag: 결과 핸들)을 만들고 검색어를 최근 검색어에 넣는다.
		/// </summary>
		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Nothing is recorded after cancellation, an error or no result list, but the dialog
			// still closes.
			if (!e.Cancelled && null == e.Error && null != ResultHandles)
			{
				foreach (IntPtr handle in ResultHandles)
				{
					// Each item's caption is the result text, and its Tag holds the handle for
					// later use.
					SearchResults.Add(new Data(Frame.MarkerProxy.GetSearchResultText(handle), null, handle));
				}
				HpdfApp.RecentManager.AddFindString(HpdfApp.PathManager.AppName, SearchKeyword);
			}

			this.Close();
		}

		#endregion


		#region Implements of IHpdfProgressDialog

		void IHpdfProgressDialog.SetProgressValue(int value)
		{
			// Ignored when the dialog has no progress control.
			if (null != StatusProgress)
			{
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
