/*
 * Drives the launcher's panel of recent PDF files. It loads the panel layout, wires the list,
 * view-mode, pin, delete and login controls, and keeps the list in step with Engine.RecentManager.
 * Each reload walks the manager's entries, adds a list item for any path not yet shown, and queues
 * a background thumbnail load for it. Pin and delete actions write to the recent manager first,
 * then call Update(0) on the launcher's category-panel RecentFileList and re-subscribe to its
 * items' PropertyChanged, so a pin change made there flows back here. The isOnlyUpate flag links
 * UpdateFixedState to the next FiexdStateChanged event, so that echo is only redisplayed and not
 * written back; image fields are reference-counted through their property setters and released in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Marker;
using Talretec.Controls.Messaging;
using Talretec.Controls.Messaging.Native;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Runtime;
using Talretec.Controls.Utilities;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using Talretec.Hnml;
using Talretec.Office.Dlg;
using Talretec.Office.IO;
using Talretec.Office.IO.Marker;
using System.Xml.XPath;

using HnframeModule;
using HnmsgModule;
using HnmarkModule;
using Hncnfw;
using HncnfwModule;
using HncmsgModule;
using Hpdf.Controls.ViewModel;
using Talretec.Controls.Widgets.PropertyEditor;
using Talretec.Controls.Native.PropertyEditor;
using Hpdf.Controls.Widget;
using Hpdf.Controls;
using Hpdf.Util;
using TalretecOfficeModule;

namespace Hpdf.Dialogs
{
	/// <summary>
	/// Panel built from hpdf_lc_recent_file_list_panel.xml. OninitPanel must run before the
	/// handlers below, because several of them use the controls it looks up (recentFileList,
	/// FiexdButtonCtrl, DeleteButtonCtrl, ViewModeButtonCtrl) directly.
	/// </summary>
	public class LauncherRecentFileListPanel : LauncherPanel
	{
		#region 멤버변수
		private Button FiexdButtonCtrl;
		private Button DeleteButtonCtrl;
		private Button ViewModeButtonCtrl;
		private Button logInButton;
		private RichEdit richEdit;
		private RichEdit dotrichEdit;
		/// <summary>
		/// Every image property below follows one ownership rule. Assigning a different image
		/// disposes the one held and adds one to the new image's RefCount, so the panel keeps one
		/// reference per field. Assigning null releases it, which is how Dispose frees them.
		/// Assigning the same instance again does nothing, so the count is never raised twice.
		/// </summary>
		private Talretec.Controls.Image ViewModeWrapPanelImageCtrl
		{
			get { return viewModeWrapPanelImageCtrl; }
			set
			{
				if(viewModeWrapPanelImageCtrl != value)
				{
					if(viewModeWrapPanelImageCtrl != null)
						viewModeWrapPanelImageCtrl.Dispose();
					viewModeWrapPanelImageCtrl = value;
					if(viewModeWrapPanelImageCtrl != null)
						viewModeWrapPanelImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image viewModeWrapPanelImageCtrl;
		private Talretec.Controls.Image ViewModeStackPanelImageCtrl
		{
			get { return viewModeStackPanelImageCtrl; }
			set
			{
				if(viewModeStackPanelImageCtrl != value)
				{
					if(viewModeStackPanelImageCtrl != null)
						viewModeStackPanelImageCtrl.Dispose();
					viewModeStackPanelImageCtrl = value;
					if(viewModeStackPanelImageCtrl != null)
						viewModeStackPanelImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image viewModeStackPanelImageCtrl;
		private Talretec.Controls.Image PdfIconImageCtrl
		{
			get { return pdfIconImageCtrl; }
			set
			{
				if(pdfIconImageCtrl != value)
				{
					if(pdfIconImageCtrl != null)
						pdfIconImageCtrl.Dispose();
					pdfIconImageCtrl = value;
					if(pdfIconImageCtrl != null)
						pdfIconImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image pdfIconImageCtrl;
		private Talretec.Controls.Image NetfficeImageCtrl
		{
			get { return netfficeImageCtrl; }
			set
			{
				if(netfficeImageCtrl != value)
				{
					if(netfficeImageCtrl != null)
						netfficeImageCtrl.Dispose();
					netfficeImageCtrl = value;
					if(netfficeImageCtrl != null)
						netfficeImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image netfficeImageCtrl;


		private Talretec.Controls.Image FixedUncheckedImageCtrl
		{
			get { return fixedUncheckedImageCtrl; }
			set
			{
				if(fixedUncheckedImageCtrl != value)
				{
					if(fixedUncheckedImageCtrl != null)
						fixedUncheckedImageCtrl.Dispose();
					fixedUncheckedImageCtrl = value;
					if(fixedUncheckedImageCtrl != null)
						fixedUncheckedImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image fixedUncheckedImageCtrl;
		private Talretec.Controls.Image FixedCheckedImageCtrl
		{
			get { return fixedCheckedImageCtrl; }
			set
			{
				if(fixedCheckedImageCtrl != value)
				{
					if(fixedCheckedImageCtrl != null)
						fixedCheckedImageCtrl.Dispose();
					fixedCheckedImageCtrl = value;
					if(fixedCheckedImageCtrl != null)
						fixedCheckedImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image fixedCheckedImageCtrl;
		private Talretec.Controls.Image FixedUncheckedHoverImageCtrl
		{
			get { return fixedUncheckedHoverImageCtrl; }
			set
			{
				if(fixedUncheckedHoverImageCtrl != value)
				{
					if(fixedUncheckedHoverImageCtrl != null)
						fixedUncheckedHoverImageCtrl.Dispose();
					fixedUncheckedHoverImageCtrl = value;
					if(fixedUncheckedHoverImageCtrl != null)
						fixedUncheckedHoverImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image fixedUncheckedHoverImageCtrl;
		private Talretec.Controls.Image FixedCheckedHoverImageCtrl
		{
			get { return fixedCheckedHoverImageCtrl; }
			set
			{
				if(fixedCheckedHoverImageCtrl != value)
				{
					if(fixedCheckedHoverImageCtrl != null)
						fixedCheckedHoverImageCtrl.Dispose();
					fixedCheckedHoverImageCtrl = value;
					if(fixedCheckedHoverImageCtrl != null)
						fixedCheckedHoverImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image fixedCheckedHoverImageCtrl;
		private Talretec.Controls.Image SelectCheckedImageCtrl
		{
			get { return selectCheckedImageCtrl; }
			set
			{
				if(selectCheckedImageCtrl != value)
				{
					if(selectCheckedImageCtrl != null)
						selectCheckedImageCtrl.Dispose();
					selectCheckedImageCtrl = value;
					if(selectCheckedImageCtrl != null)
						selectCheckedImageCtrl.RefCount++;
				}
			}
		}
		private Talretec.Controls.Image selectCheckedImageCtrl;

		/// <summary>
		/// The list control found as IDC_RecentFileList. It is separate from the launcher's
		/// category-panel RecentFileList, which several handlers look up by
		/// IDC_LauncherRecentFileList.
		/// </summary>
		HpdfLauncherRecentFileList recentFileList;

		/// <summary>
		/// false selects the layout whose button shows the list icon set in OninitPanel; the
		/// view-mode handler flips it and passes it to PanelType.
		/// </summary>
		bool ViewModeType = false;
		/// <summary>
		/// Thumbnails are requested at up to 186 by 186, while each item's preview border is set to
		/// 186 wide and 136 high.
		/// </summary>
		private const int previewImageMaxSize = 186;
		private const int previewBorderHeight = 136;
		private const int previewBorderWidth = 186;
		/// <summary>
		/// Set just before recentFileList.UpdateFixedState is called. The next FiexdStateChanged
		/// consumes and clears it, so that event only refreshes the list instead of persisting the
		/// pin state again.
		/// </summary>
		bool isOnlyUpate = false;
		#endregion

		#region 생성자/디스트럭터
		public LauncherRecentFileListPanel(Engine engine) : base(engine, "hpdf_lc_recent_file_list_panel.xml")
		{
		}

		bool disposed = false;
		/// <summary>
		/// Runs once: the disposed flag is set only after base.Dispose, so a second call returns at
		/// once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposed) return; // 중복 방지
			if(disposing)
			{
				// Handlers are detached before the list is disposed, so it keeps no delegates
				// pointing back at this panel. Shared images are cleared on the list before this
				// panel disposes them through its own properties below.
				if(recentFileList != null)
				{
					recentFileList.Commanding -= RecentFileList_Commanding;
					recentFileList.CheckStateChanged -= RecentFileList_CheckStateChanged;
					recentFileList.FiexdStateChanged -= RecentFileList_FiexdStateChanged;
					recentFileList.FixedCheckedImage = null;
					recentFileList.FixedUncheckedImage = null;
					recentFileList.SelectCheckedImage = null;
					recentFileList.NoListItemImage = null;
					recentFileList.NoListItemText = null;
					recentFileList.Dispose();
					recentFileList = null;
				}
				
				if(ViewModeButtonCtrl != null)
				{
					ViewModeButtonCtrl.Commanding -= ViewModeButtonCtrl_Commanding;
					ViewModeButtonCtrl.Dispose();
					ViewModeButtonCtrl = null;
				}
				if(FiexdButtonCtrl != null)
				{
					FiexdButtonCtrl.Commanding -= FiexdButtonCtrl_Commanding;
				}
				if(DeleteButtonCtrl != null)
				{
					DeleteButtonCtrl.Commanding -= DeleteButtonCtrl_Commanding;
				}
				if(logInButton != null)
				{
					logInButton.Commanding -= LogInButton_Commanding;
					logInButton.Dispose();
					logInButton = null;
				}
				if(richEdit != null)
				{
					richEdit.Dispose();
					richEdit = null;
				}
				// 이미지는 Dispose 필수
				ViewModeWrapPanelImageCtrl = null;
				// Each null assignment goes through the property setter, which calls Dispose on
				// the held image.
				ViewModeStackPanelImageCtrl = null;
				PdfIconImageCtrl = null;
				NetfficeImageCtrl = null;
				FixedUncheckedImageCtrl = null;
				FixedCheckedImageCtrl = null;
				FixedUncheckedHoverImageCtrl = null;
				FixedCheckedHoverImageCtrl = null;
				SelectCheckedImageCtrl = null;
			}
			
			base.Dispose(disposing);
			disposed = true;
		}
		#endregion

		#region 프레임워크 응용 - 패널 갱신하기
		/// <summary>
		/// Any framework update rebuilds the list after the base class handles the flag, so new
		/// recent entries appear on refresh.
		/// </summary>
		public override void Update(int flag)
		{
			base.Update(flag);
			InitRecentFileList();
		}
		#endregion

		#region 프레임워크 응용 - 프레임 UI 초기화
		/// <summary>
		/// 컨트롤들의 condition값과 command를 설정하는 부분으로,        
		/// Content 플래그와 CONTROL_INIT_MESSAGE 메시지를 통해 이루어지며,
		/// Update()로 항목을 갱신해 주어야 한다.
		/// </summary>
		protected override void OninitPanel()
		{
			// Images are loaded first because the list and buttons below are handed references to
			// them.
			base.OninitPanel();

			NetfficeImageCtrl = Engine.SkinManager.GetImage("file_pin_overlay_netffice.png");
			FixedUncheckedImageCtrl = Engine.SkinManager.GetImage("file_pin_unchecked.png");
			FixedCheckedImageCtrl = Engine.SkinManager.GetImage("file_pin_checked.png");
			FixedUncheckedHoverImageCtrl = Engine.ImageManager.GetImage("file_pin_unchecked_hover.png");
			FixedCheckedHoverImageCtrl = Engine.ImageManager.GetImage("file_pin_checked_hover.png");
			SelectCheckedImageCtrl = Engine.ImageManager.GetImage("launcher_check.png");
			PdfIconImageCtrl = this.Engine.ImageManager.GetImage("hpdfdoc_48.png");
			
			ViewModeStackPanelImageCtrl = Engine.ImageManager.GetImage("launcher_btn_view_thumbnail.png");
			ViewModeWrapPanelImageCtrl = Engine.ImageManager.GetImage("launcher_btn_view_list.png");

			// 컨트롤 객체 가져오기, 몇가지 속성 및 이벤트 핸들러 설정  
			recentFileList = this.Find("IDC_RecentFileList", true) as HpdfLauncherRecentFileList;
			// Find searches recursively (true argument). If the layout lacks the control or it has
			// another type, the cast yields null and all list wiring is skipped.
			if(recentFileList != null)
			{
				recentFileList.Commanding += RecentFileList_Commanding;
				recentFileList.CheckStateChanged += RecentFileList_CheckStateChanged;
				recentFileList.FiexdStateChanged += RecentFileList_FiexdStateChanged;

				// The list is handed the same instances held by the panel's properties; Dispose
				// clears several of these on the list before the panel releases them.
				recentFileList.NetfficeImage = NetfficeImageCtrl;
				recentFileList.FixedCheckedImage = FixedCheckedImageCtrl;
				recentFileList.FixedUncheckedImage = FixedUncheckedImageCtrl;
				recentFileList.FixedCheckedHoverImage = FixedCheckedHoverImageCtrl;
				recentFileList.FixedUncheckedHoverImage = FixedUncheckedHoverImageCtrl;
				recentFileList.SelectCheckedImage = SelectCheckedImageCtrl;
				recentFileList.NoListItemImage = Engine.ImageManager.GetImage("launcher_no_recent_document_pdf.png");
				recentFileList.NoListItemText = Engine.StringManager.GetString("IDS_Launcher_LauncherRecentFileListNoItem");
			}


			ViewModeButtonCtrl = this.Find("IDC_ViewMode", true) as Button;
			if(ViewModeButtonCtrl != null)
			{
				// Starts with the list icon and tooltip, matching ViewModeType being false.
				ViewModeButtonCtrl.Image = ViewModeWrapPanelImageCtrl;
				ViewModeButtonCtrl.ToolTip = HpdfApp.StringManager.GetString("IDS_RecentFileViewList");
				ViewModeButtonCtrl.Commanding += ViewModeButtonCtrl_Commanding;
			}

			FiexdButtonCtrl = this.Find("IDC_Fiexd", true) as Button;
			if(FiexdButtonCtrl != null)
			{
				FiexdButtonCtrl.Commanding += FiexdButtonCtrl_Commanding;
				// Pin and delete start disabled; RecentFileList_CheckStateChanged enables them
				// once at least one item is checked.
				FiexdButtonCtrl.IsEnabled = false;
				FiexdButtonCtrl.BorderVisibility = true;
			}

			DeleteButtonCtrl = this.Find("IDC_Delete", true) as Button;
			if(DeleteButtonCtrl != null)
			{
				DeleteButtonCtrl.ContainerType = ContainerType.TextBox;
				DeleteButtonCtrl.Commanding += DeleteButtonCtrl_Commanding;
				DeleteButtonCtrl.IsEnabled = false;
				DeleteButtonCtrl.BorderVisibility = true;
			}

			// This editor only shows a decorative bullet. It is made non-interactive (no document
			// input, no context menu, no hit testing) and fixed at 25 wide.
			dotrichEdit = this.Find("IDC_DotRichEdit", true) as RichEdit;
			if(dotrichEdit != null)
			{
				dotrichEdit.IsDocumentEnabled = false;
				dotrichEdit.SetContextMenu(null);

				dotrichEdit.GetNativeImpl().IsHitTestVisible = false;

				dotrichEdit.BorderVisibility = false;
				dotrichEdit.MinWidth = 25;
				dotrichEdit.Width = 25;
			}

			richEdit = this.Find("IDC_InduceLogInRichEdit", true) as RichEdit;
			if(richEdit != null)
			{
				// The negative left margin pulls the prompt text 6 units left. IsDocumentEnabled
				// lets the hyperlink built in InitRichEditText receive clicks.
				richEdit.Margin = new Thickness(-6, 3, 3, 3);
				richEdit.IsDocumentEnabled = true;
				richEdit.BorderVisibility = false;
				richEdit.SetContextMenu(null);
			}

			logInButton = this.Find("IDC_LogInButton", true) as Button;
			if(logInButton != null)
			{
				logInButton.ContainerType = ContainerType.Image;
				logInButton.BorderVisibility = true;
				logInButton.Commanding += LogInButton_Commanding;

				logInButton.FontSize = 14;
			}
		}
		#endregion

		#region 프레임워크 응용 - 로드
		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Nothing is done if the current frame has no launcher, since both steps below depend
			// on it.
			if (HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher == null) { return; }

			// The login prompt is hidden when both the TFOffice and LightSize options are on, or
			// when CheckLogIn finds a session. Otherwise it is shown and its text is built.
			if (richEdit != null)
			{			
				//라이트 버전에서는 출력 안되게
				if( ( Engine.Framework.IsOption("TFOffice") && Engine.Framework.IsOption("LightSize"))
					|| CheckLogIn()) //로그인한 정보를 가져와서 없으면 보이게, 있으면 안보이게
				{
					SetLogInVisibility(false);
				}
				else
				{
					SetLogInVisibility(true);
					InitRichEditText(); 
				}
			}
			// 앱 실행시 자료가 없을때 문서 선택창 띄우기
			if(HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading == false) { return; }

			// Reached only while the app is still loading. If the manager returns null or an empty
			// list, the open-file dialog is queued at ApplicationIdle, so it appears after pending
			// startup work rather than during load.
			List<RecentFileData> recentFileList = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);
			if(recentFileList != null && recentFileList.Count > 0) { return; }
			System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				HpdfApp.Instance.Current.ShowOpenFileDialog();
			}), DispatcherPriority.ApplicationIdle);
		}
		#endregion

		#region 프레임워크 응용 - 비지블 체인지
		protected override void OnVisibiliyChanged(bool isVisible)
		{
			base.OnVisibiliyChanged(isVisible);
			// Reloads whenever the panel becomes visible, so entries added while it was hidden are
			// picked up.
			if(isVisible)
				InitRecentFileList();
		}
		#endregion

		#region 가시성보기모드 버튼
		void ViewModeButtonCtrl_Commanding(object sender, System.EventArgs e)
		{
			// Example: starting from false, the first click sets true, shows the stack-panel image
			// with the larger-view tooltip and calls PanelType(true). A second click restores the
			// list icon and calls PanelType(false).
			ViewModeType = !ViewModeType;

			if(ViewModeType)
			{
				ViewModeButtonCtrl.Image = ViewModeStackPanelImageCtrl;
				ViewModeButtonCtrl.ToolTip = HpdfApp.StringManager.GetString("IDS_RecentFileViewLarger");
			}
			else
			{
				ViewModeButtonCtrl.Image = ViewModeWrapPanelImageCtrl;
				ViewModeButtonCtrl.ToolTip = HpdfApp.StringManager.GetString("IDS_RecentFileViewList");
			}

			recentFileList.PanelType(ViewModeType);
		}
		#endregion
		
		#region 최근 사용문서 삭제버튼
		void DeleteButtonCtrl_Commanding(object sender, System.EventArgs e)
		{
			// Checked items are matched to manager entries by exact string comparison of FilePath
			// against PathName.
			List<HpdfLauncherRecentFileData> items = recentFileList.GetCheckedItems();
			List<RecentFileData> recentFileDataList;

			foreach(var item in items)
			{
				// The list is fetched again for every checked item because DelRecentFileList works
				// by index, and each deletion shifts later entries. Example: with entries [A, X,
				// B] and A and B checked, A is removed at 0; the refetch gives [X, B], so B is
				// found at 1 rather than the stale 2.
				recentFileDataList = Engine.RecentManager.GetRecentFileListInfos(null);
				for(int i = 0; i < recentFileDataList.Count; i++)
				{
					if(item.FilePath == recentFileDataList[i].PathName)
					{
						Engine.RecentManager.DelRecentFileList(i);
						break;
					}
				}
			}
			// Reloads this panel's list from the manager once all deletions are done.
			UpdateRecentFiles();

			// 최근 항목 변경 알림  
			if(HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
			{
				Linear categoryPanel = HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.GetImpl().GetCategoryPanel();
				if(categoryPanel != null)
				{
					RecentFileList recentFileList = categoryPanel.Find("IDC_LauncherRecentFileList", false) as RecentFileList;

					if(recentFileList != null)
					{
						// Handlers are removed from the old items before Update(0) and added to
						// the items it returns afterward. This leaves each current RecentFileData
						// with exactly one subscription to this panel.
						var fileList = recentFileList.GetImpl().GetRecentFileList();
						foreach(var info in fileList)
							info.PropertyChanged -= LauncherRecentFileListPanel_PropertyChanged;

						recentFileList.Update(0);

						recentFileDataList = recentFileList.GetImpl().GetRecentFileList();
						foreach(RecentFileData info in recentFileDataList)
							info.PropertyChanged += LauncherRecentFileListPanel_PropertyChanged;
					}
				}
			}
		}
		#endregion

		#region 최근 사용문서 고정버튼
		void FiexdButtonCtrl_Commanding(object sender, System.EventArgs e)
		{
			// Toggles the checked items first, so their IsFiexd values below already hold the new
			// state.
			recentFileList.ChangeFiexdStateCheckedItems();

			List<HpdfLauncherRecentFileData> items = recentFileList.GetCheckedItems();
			// Only entries whose fixed flag actually differs are written with
			// ModifyRecentFileFixedIcon. A null list from the manager ends the handler before the
			// launcher is notified.
			List<RecentFileData> recentFileDataList = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);

			if(recentFileDataList == null) { return; }

			foreach(HpdfLauncherRecentFileData fileData in items)
			{
				for(int i = 0; i < recentFileDataList.Count; i++)
				{
					if(fileData.FilePath == recentFileDataList[i].PathName && fileData.IsFiexd != recentFileDataList[i].IsFixed)
					{
						recentFileDataList[i].IsFixed = fileData.IsFiexd;
						Engine.RecentManager.ModifyRecentFileFixedIcon(recentFileDataList[i]);
					}
				}
			}

			// 최근 항목 변경 알림
			if(HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
			{
				Linear categoryPanel = HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.GetImpl().GetCategoryPanel();
				if(categoryPanel != null)
				{
					RecentFileList recentFileList = categoryPanel.Find("IDC_LauncherRecentFileList", false) as RecentFileList;
					if(recentFileList != null)
					{
						// This path only calls Update(0) on the launcher list and does not touch
						// PropertyChanged subscriptions.
						recentFileList.Update(0);
					}
				}
			}
		}
		#endregion

		#region 최근 사용문서 체크항목 갯수 체크상태 버튼 제어
		void RecentFileList_CheckStateChanged(object sender, int itemIndex)
		{
			// Both action buttons follow the checked count: any checked item enables them, and
			// zero disables them. A sender of another type is ignored.
			HpdfLauncherRecentFileList recentFileList = sender as HpdfLauncherRecentFileList;
			if(recentFileList != null)
			{
				if(recentFileList.GetCheckedItemCount() > 0)
				{
					FiexdButtonCtrl.IsEnabled = true;
					DeleteButtonCtrl.IsEnabled = true;
				}
				else
				{
					FiexdButtonCtrl.IsEnabled = false;
					DeleteButtonCtrl.IsEnabled = false;
				}
			}
		}
		#endregion

		#region 최근 사용문서 고정이미지 클릭시
		void RecentFileList_FiexdStateChanged(object sender, int itemIndex)
		{
			// This is the echo of UpdateFixedState. The flag is cleared first so only this one
			// event is skipped, then the list is reloaded from the manager.
			if(isOnlyUpate == true) {
				isOnlyUpate = false;
				UpdateRecentFiles();
				return;
			}
			//데이터 저장
			HpdfLauncherRecentFileList recentFileList = sender as HpdfLauncherRecentFileList;
			if(recentFileList != null)
			{
				// The item is taken from the index the event supplies, and its IsFiexd already
				// reflects the click. The manager entry with the same path is updated only when
				// its IsFixed differs.
				HpdfLauncherRecentFileData fileData = recentFileList.GetItemAt(itemIndex);
				List<RecentFileData> recentFileDataList = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);

				if(recentFileDataList == null) { return; }

				for(int i = 0; i < recentFileDataList.Count; i++)
				{
					if(fileData.FilePath == recentFileDataList[i].PathName && fileData.IsFiexd != recentFileDataList[i].IsFixed)
					{
						recentFileDataList[i].IsFixed = fileData.IsFiexd;
						Engine.RecentManager.ModifyRecentFileFixedIcon(recentFileDataList[i]);
					}
				}

				// 최근 항목 변경 알림    
				if(HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
				{
					Linear categoryPanel = HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.GetImpl().GetCategoryPanel();
					if(categoryPanel != null)
					{
						RecentFileList recentFileList_l = categoryPanel.Find("IDC_LauncherRecentFileList", false) as RecentFileList;
						if(recentFileList_l != null)
						{
							// Uses the same detach, update and reattach order as the delete
							// handler, so the launcher list's items keep a single PropertyChanged
							// subscription to this panel.
							var fileList = recentFileList_l.GetImpl().GetRecentFileList();
							foreach(var info in fileList)
								info.PropertyChanged -= LauncherRecentFileListPanel_PropertyChanged;

							recentFileList_l.Update(0);

							fileList = recentFileList_l.GetImpl().GetRecentFileList();
							foreach(var info in fileList)
								info.PropertyChanged += LauncherRecentFileListPanel_PropertyChanged;
						}
					}
				}

				// Runs last, so this panel shows the state just persisted and refreshed.
				UpdateRecentFiles();

			}
		}
		#endregion

		#region 최근 사용문서 싱글클릭
		void RecentFileList_Commanding(object sender, System.EventArgs e)
		{
			// Opening needs a current frame, a sender of the expected list type and a selected
			// index of zero or more. A null item at that index also ends the handler.
			HpdfFrame frame = HpdfApp.Instance.Current;
			if(frame == null) { return; }

			HpdfLauncherRecentFileList recentFileList_v = sender as HpdfLauncherRecentFileList;
			if(recentFileList_v == null) { return; }

			if(recentFileList_v.SelectedIndex < 0) { return; }

			HpdfLauncherRecentFileData fileData = recentFileList_v.GetItemAt(recentFileList_v.SelectedIndex);

			if(fileData == null) { return; }

			frame.OpenDocument(fileData.FilePath);
		}
		#endregion

		#region ImageRequest 처리
		/// <summary>
		/// Requests a thumbnail without blocking. The work is queued on the application dispatcher
		/// at Background priority, so it runs after higher-priority input and rendering work. The
		/// returned operation is stored on the item's current preview image.
		/// </summary>
		void Image_RequestSource(HpdfLauncherRecentFileData data)
		{
			// Captured by the queued lambda. It stays false unless a non-zero bitmap handle was
			// turned into an image.
			bool isLoaded = false;

			HpdfFrame frame = HpdfApp.Instance.Current;
			if(frame == null) { return; }
			if(recentFileList == null) { return; }

			data.FilePreviewImage.DispatcherOperation = System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				// The queued work may run late, so it returns if the control engine is gone by
				// then.
				if(HpdfApp.ControlEngine == null)
					return;
				if(data.IsNetffice == false)
				{
					string path = data.FilePath;
					if(File.Exists(path))
					{
						// Asks the frame's MarkerProxy for a preview bitmap handle of at most 186
						// by 186; IntPtr.Zero means none was made.
						IntPtr hPreviewBitmap = frame.MarkerProxy.GetFilePreviewImage(data.FilePath, previewImageMaxSize, previewImageMaxSize);

						if(hPreviewBitmap != IntPtr.Zero)
						{
							Talretec.Controls.Image img = Talretec.Controls.Image.CreateFromHBitmap(HpdfApp.ControlEngine, hPreviewBitmap);
							data.FilePreviewImage = img;
							isLoaded = true;
						}
					}
					// A missing file and a zero handle both end with the no-preview image. Items
					// with IsNetffice set get that image directly, without the file being read.
					if(!isLoaded)
						data.FilePreviewImage = Engine.ImageManager.GetImage("launcher_no_preview_document_pdf.png");
				}
				else
				{
					data.FilePreviewImage = Engine.ImageManager.GetImage("launcher_no_preview_document_pdf.png");
				}
			}), DispatcherPriority.Background);
			// Each handler reads data.FilePreviewImage when it fires, so it resets whichever image
			// the item holds at that moment, not the one present when the handler was attached.
			data.FilePreviewImage.DispatcherOperation.Aborted += (object obj, EventArgs args) => Talretec.Controls.Image.ResetDispatcherOperation(data.FilePreviewImage);
			data.FilePreviewImage.DispatcherOperation.Completed += (object obj, EventArgs args) => Talretec.Controls.Image.ResetDispatcherOperation(data.FilePreviewImage);

		}
		#endregion

		/// <summary>
		/// updateFixed is passed through to the list. InitRecentFileList passes true; every other
		/// caller in this class uses the default false.
		/// </summary>
		void UpdateRecentFiles(bool updateFixed = false)
		{
			List<RecentFileData> dataList = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);
			if(dataList == null) return;
			recentFileList.UpdateRecentFiles(dataList, updateFixed);
		}

		void UpdateFixedState()
		{
			// Both UpdateFixedState overloads set isOnlyUpate before calling the list, so a
			// FiexdStateChanged that follows is treated as a refresh only.
			List<RecentFileData> dataList = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);
			if(dataList == null) return;
			isOnlyUpate = true;
			recentFileList.UpdateFixedState(dataList);
		}

		void UpdateFixedState(RecentFileData data)
		{
			// Null data, for example a PropertyChanged sender that is not a RecentFileData, is
			// ignored.
			if(data == null) return;
			isOnlyUpate = true;
			recentFileList.UpdateFixedState(data);
		}

		void InitRecentFileList()
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if(frame == null) { return; }
			// A rebuild needs a current frame, this panel's list and a non-null list from the
			// manager; any one missing ends the call.
			if(recentFileList == null) return;
			List<RecentFileData> dataList = Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName);
			if(dataList == null) return;
			Linear categoryPanel = HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.GetImpl().GetCategoryPanel();
			RecentFileList launcherRecentFileList = categoryPanel.Find("IDC_LauncherRecentFileList", false) as RecentFileList;

			if(launcherRecentFileList == null)
				return;

			var fileList = launcherRecentFileList.GetImpl().GetRecentFileList();
			foreach(var info in fileList)
			{
				// Removing before adding keeps exactly one subscription per item, however often
				// this method runs.
				info.PropertyChanged -= LauncherRecentFileListPanel_PropertyChanged;
				info.PropertyChanged += LauncherRecentFileListPanel_PropertyChanged;
			}


			for(int i = 0; i < dataList.Count; i++)
			{
				string fileName = Path.GetFileName(dataList[i].PathName);
				// Only paths not already in the list get a new item, so repeated calls add nothing
				// twice. Each new item records its position i in the manager's list and whether
				// HpdfPathUtil.IsNetfficeFile matched its path.
				HpdfLauncherRecentFileData newItem = recentFileList.GetItem(dataList[i].PathName);
				if(newItem == null) {
					bool bIsNetfficeFile = false;
					if(HpdfPathUtil.IsNetfficeFile(dataList[i].PathName))
					{
						bIsNetfficeFile = true;
					}
					newItem = new HpdfLauncherRecentFileData(dataList[i].PathName, dataList[i].IsFixed, bIsNetfficeFile, i);
					// A null image tagged with the path is created first and then replaced by the
					// loading placeholder. Image_RequestSource later swaps in the real preview.
					newItem.FilePreviewImage = Talretec.Controls.Image.CreateNullImage(HpdfApp.ControlEngine, previewImageMaxSize, previewImageMaxSize);
					newItem.FilePreviewImage.Tag = dataList[i].PathName;
					var item = dataList[i].PathName;

					newItem.FilePreviewImage = Engine.ImageManager.GetImage("launcher_thumbnail_loding_pdf.png");
					newItem.PdfIconImage = PdfIconImageCtrl;
					newItem.FilePreviewBorderWidth = previewBorderWidth;
					newItem.FilePreviewBorderHeight = previewBorderHeight;
					// The request is queued before Add, so the item enters the list already
					// showing the loading image.
					Image_RequestSource(newItem);

					recentFileList.Add(newItem);
				}
			}
			// After new items are added, the list is refreshed from the manager with updateFixed
			// set to true.
			UpdateRecentFiles(true);
		}
		void LauncherRecentFileListPanel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) 
		{
			// Fires when a RecentFileData in the launcher list changes. The pin state is mirrored
			// onto this panel's list through the isOnlyUpate path, so it is not written back to
			// the manager.
			RecentFileData recent = (sender as RecentFileData);
			UpdateFixedState(recent);
		}

		#region 허브 로그인 정보
		bool CheckLogIn()
		{
			// True when the proxy finds an existing session for the drive URL; OnLoaded then hides
			// the login prompt.
			var netfficeUtilProxy = new NetfficeUtilProxy();
			if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
			{
				return true;
			}
			else
				return false;
		}
		#endregion
		#region 허브에 업로드 유도 텍스트 변경
		private void InitRichEditText()
		{
			// Rebuilds the prompt from string resources each time. Paragraph one is bold with one
			// substring recolored; paragraph two has a substring replaced by a clickable
			// hyperlink. The dot editor gets a single bullet.
			if (richEdit != null)
			{
				richEdit.Document.Blocks.Clear();
				richEdit.FontSize = 14;
				SolidColorBrush black = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x33, 0x33, 0x33));
				SolidColorBrush Blue = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4c, 0x73, 0xd5));

				Paragraph para1 = new Paragraph();
				para1.FontWeight = System.Windows.FontWeights.Bold;
				
				Run run1 = new Run();
				// InitRun returns a fresh Run, so the Run passed in is replaced.
				run1 = InitRun(run1, "IDS_InduceLogInDramezaSpace1", black);

				para1.Inlines.Add(run1);
				// Runs after the run is added to para1, so the recolored text is inserted into
				// that paragraph.
				FindTextChangeColorBlue(run1, "IDS_InduceLogInDramezaSpaceColor1");
				richEdit.Document.Blocks.Add(para1);

				Paragraph para2 = new Paragraph();
				para2.LineHeight = 4; // 줄 간격 조정
				// The same variable is reused for the second paragraph's text.
				run1 = InitRun(run1, "IDS_InduceLogInDramezaSpace2", black);
				para2.Inlines.Add(run1);
				
				// 텍스트 바꿔주기
				string searchText = Engine.StringManager.GetString("IDS_InduceLogInDramezaSpaceColor2");
				TextRange textRange = new TextRange(run1.ContentStart, run1.ContentEnd);
				// The search ignores case. A result of -1 leaves the second paragraph as plain
				// text with no link.
				int index = textRange.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase);

				if (0 <= index)
				{
					// Offsets count from the run's content start, and for plain text in one run
					// they equal character positions. Example: with text "see link now" and search
					// "link", index is 4, so the range from 4 to 8 is cleared and the new Run is
					// inserted at 4.
					TextPointer start = textRange.Start.GetPositionAtOffset(index);
					TextPointer end = textRange.Start.GetPositionAtOffset(index + searchText.Length);
					TextRange textRangeValider = new TextRange(start, end);
					textRangeValider.Text = ""; //원래 텍스트 삭제

					// The inserted text is the resource string itself, so its casing replaces the
					// casing of the matched text.
					run1 = new Run(searchText, start);
					run1.Foreground = Blue;
					run1.FontWeight = System.Windows.FontWeights.Bold;
					
					//텍스트 링크 생성
					var link = new Hyperlink(run1, start);
					link.Foreground = Blue;
					link.IsEnabled = true;
					link.Click += HyperLink_Click;
				}
				richEdit.Document.Blocks.Add(para2);
			}
			if (dotrichEdit != null)
			{
				dotrichEdit.Document.Blocks.Clear();
				dotrichEdit.FontSize = 24;
				Paragraph para3 = new Paragraph();
				para3.FontWeight = System.Windows.FontWeights.Bold;

				Run run3 = new Run();
				// The bullet uses the same blue as the link text.
				run3 = new Run("•");
				run3.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4c, 0x73, 0xd5));

				para3.Inlines.Add(run3);
				dotrichEdit.Document.Blocks.Add(para3);

			}
		}
		/// <summary>
		/// Finds the resource string inside run and replaces the match with a new blue Run at the
		/// same position. Reassigning the parameter does not change the caller's variable.
		/// </summary>
		private void FindTextChangeColorBlue(Run run , string key)
		{
			string searchText = Engine.StringManager.GetString(key);
			TextRange textRange = new TextRange(run.ContentStart, run.ContentEnd);
			int index = textRange.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase);

			if (0 <= index)
			{
				TextPointer start = textRange.Start.GetPositionAtOffset(index);
				TextPointer end = textRange.Start.GetPositionAtOffset(index + searchText.Length);
				TextRange textRangeValider = new TextRange(start, end);
				textRangeValider.Text = "";

				run = new Run(searchText, start);
				run.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x4c, 0x73, 0xd5));
			}
		}

		/// <summary>
		/// The incoming run is not used. A new Run is built from the resource string for key and
		/// given the supplied brush.
		/// </summary>
		private Run InitRun(Run run , string key, SolidColorBrush foreGroundColor)
		{
			run = new Run(Engine.StringManager.GetString(key));
			run.Foreground = foreGroundColor;
			return run;
		}
		#endregion
		private void HyperLink_Click(object sender, RoutedEventArgs e)
		{
			Login();
		}
		/// <summary>
		/// Each failing step returns false: the proxy is not usable, the protocol module does not
		/// initialise, or the login dialog is not usable. An existing session also returns false
		/// and opens no dialog.
		/// </summary>
		private bool Login()
		{
			var netfficeUtilProxy = new NetfficeUtilProxy();
			if (!netfficeUtilProxy.IsUsable())
			{
				return false;
			}
			if (!netfficeUtilProxy.InitProtocolModule())
			{
				return false;
			}
			if (!netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
			{
				if (!NetfficeLoginWebViewDlg.IsUsable())
				{
					return false;
				}
				// 로그인 WebView2 윈도우 & 로그인 처리
				var dlg = new NetfficeLoginWebViewDlg(this.Engine);
				// ShowDialog returns a nullable bool, so only an explicit true counts as success.
				// The prompt is hidden on success, and the whole frame is updated with -1 either
				// way.
				var dlgRet = dlg.ShowDialog();
				bool loginResult = (dlgRet == true);
				SetLogInVisibility(!loginResult);

				HpdfApp.Instance.Current.Update(-1);
				return loginResult;
			}
			else
				return false;
		}
		private void SetLogInVisibility(bool isVisible)
		{
			// Toggles the prompt's layout row and its separator together; either control missing
			// from the layout is skipped.
			Linear dramezaSpaceLinear = this.Find("IDC_DramezaSpaceLinear", true) as Linear;
			
			if (dramezaSpaceLinear != null)
			{
				dramezaSpaceLinear.Visibility = (isVisible ? AttrType.Visibility.Visible : AttrType.Visibility.Hidden);
			}
			Separator dramezaSpaceSeparator = this.Find("IDC_DramezaSpaceSeparator", true) as Separator;
			if (dramezaSpaceSeparator != null)
			{
				dramezaSpaceSeparator.Visibility = isVisible ? AttrType.Visibility.Visible : AttrType.Visibility.Hidden;
			}
		}

		private void LogInButton_Commanding(object sender, EventArgs e)
		{
			// The login button and the hyperlink share the same Login path; the result is ignored
			// here.
			Login();
		}
	}
}
