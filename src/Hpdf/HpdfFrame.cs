/*
 * Ties one frame window to its document view and an engine proxy, and routes file commands, engine
 * actions and view refreshes through them. CreateNewFrame must run first: it builds the proxy, the
 * frame window and the view layout, and the document, action and view members read those. Opening,
 * saving and closing go through the document proxy, report a failure with a warning, and on
 * success call Update(-1) so the widgets and the left view refresh. Refresh requests can be
 * batched with UpdateView and flushed by ExecuteUpdateView, and background engine work hands the
 * engine on through ProxyLocker and IsWorkerRunning.
 */
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using HpdfAppModule;
using Hpdf.Define;
using Hpdf.Dialogs;
using Hpdf.View;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Static;
using TalretecParameterSetModule;

namespace Hpdf
{
    /// <summary>
    /// 프레임 윈도우 하나: 프레임 창, 문서 뷰, 엔진 프록시를 가지고 문서를 열고 액션을 실행한다.
    /// </summary>
    public sealed partial class HpdfFrame
    {
        #region Properties
        /// <summary>
        /// Set only by CreateNewFrame and null before it, as is MainViewLayout.
        /// </summary>
        public FrameWindow FrameWindow { get; private set; }
        public HpdfMainViewLayout MainViewLayout { get; private set; }
        public CommandParser CmdLineHandler { get; set; }

        /// <summary>The window that owns the frame's file dialogs.</summary>
        public Window NativeWindow
        {
            get { return FrameWindow.Window; }
        }

        /// <summary>The folder the last save dialog of the frame chose.</summary>
        public string OpenSaveDirectory { get; set; }

        /// <summary>
        /// Reads through frameProxy, so this property and the marker and merger proxies throw
        /// before CreateNewFrame has run.
        /// </summary>
        public HpdfDocumentProxy DocumentProxy
        {
            get { return frameProxy.DocumentProxy; }
        }

        public HpdfMarkerProxy MarkerProxy
        {
            get { return frameProxy.MarkerProxy; }
        }

        public HpdfMergerProxy MergerProxy
        {
            get { return frameProxy.MergerProxy; }
        }

        public HpdfViewProxy ViewProxy
        {
            // The layout is asked for its native view on each read.
            get { return MainViewLayout.GetNativeView(); }
        }

        public HpdfThumbnailView ThumbnailView
        {
            get { return MainViewLayout.ThumbnailView; }
        }

        public Talretec.Controls.Widgets.List ThumbnailListCtrl
        {
            get { return ThumbnailView.ThumbnailList; }
        }

        /// <summary>The dialog that shows the progress of the engine's current work.</summary>
        public IHpdfProgressDialog ProgressDialogSite { get; set; }

        /// <summary>Held by the background work on the engine: one at a time.</summary>
        public AutoResetEvent ProxyLocker { get; private set; } = new AutoResetEvent(true);

        /// <summary>True while background work runs on the engine; when it ends the engine is free again.</summary>
        public bool IsWorkerRunning
        {
            get { return isWorkerRunning; }
            set
            {
                isWorkerRunning = value;
                // Clearing the flag signals ProxyLocker so the next waiter can take the engine.
                // Setting it to true leaves the event as it is; taking the lock is left to whoever
                // waits on ProxyLocker.
                if (!value)
                    ProxyLocker.Set();
            }
        }

        public Color ViewBackgroundColor
        {
            // Fixed light grays; a new Color value is built on each read.
            get { return Color.FromRgb(0xE6, 0xE6, 0xE6); }
        }

        public Color ViewBorderColor
        {
            get { return Color.FromRgb(0xC8, 0xC8, 0xC8); }
        }
        #endregion

        #region Public Methods
        public void CreateNewFrame()
        {
            // The order matters to the members that read these objects: the proxy exists before
            // the layout is built with this frame. The view host is initialized before the native
            // view is fetched and attached to the proxy, and the layout becomes the window's
            // document space last.
            frameProxy = new HpdfFrameProxy();
            FrameWindow = HpdfApp.FrameManager.CreateFrame();

            MainViewLayout = new HpdfMainViewLayout(this);
            MainViewLayout.DocumentViewLayout.InitializeViewHost();
            frameProxy.AttachView(MainViewLayout.GetNativeView());
            FrameWindow.DocumentSpace = MainViewLayout;
        }

        /// <summary>
        /// 명령줄(CmdLineHandler)에 따라 문서를 열거나 인쇄한다.
        /// </summary>
        public void ExecCmdLine()
        {
            // Without a parsed command line there is nothing to do.
            if (CmdLineHandler == null)
                return;

            switch (CmdLineHandler.ShellCommand)
            {
                case CommandParser.ShellCommandType.FileOpen:
                case CommandParser.ShellCommandType.FileVfs:
                case CommandParser.ShellCommandType.FileTempleteOpen:
                    // The frame variable follows the target frame. The first path opens here, and
                    // each later path goes to a new frame (HpdfApp.Instance.Current after
                    // CreateFrame) only when the current target already holds an open document.
                    // Example: for paths a and b, a opens here and b opens in a new frame; if a
                    // fails to open, b is tried in this same frame.
                    HpdfFrame frame = this;
                    foreach (string path in CmdLineHandler.SourcePaths)
                    {
                        if (string.IsNullOrEmpty(path))
                            continue;

                        if (frame.DocumentProxy.IsOpened())
                        {
                            HpdfApp.Instance.CreateFrame();
                            frame = HpdfApp.Instance.Current;
                        }
                        frame.OpenDocument(path);
                    }
                    break;

                case CommandParser.ShellCommandType.FilePrint:
                case CommandParser.ShellCommandType.FilePrintTo:
                case CommandParser.ShellCommandType.FilePrintFootNote:
                case CommandParser.ShellCommandType.FilePrintFootNoteTo:
                    // The print commands use the single SourcePath, and printing runs only if the
                    // open succeeded. A wrong or cancelled password leaves nothing open, so
                    // nothing prints.
                    OpenDocument(CmdLineHandler.SourcePath);
                    if (DocumentProxy.IsOpened())
                        ExecuteAction((int)HpdfActionID.HPDFAID_FILE_PRINT);
                    break;
            }
        }

        /// <summary>
        /// 문서를 연다. 암호가 필요한 파일은 암호를 물어 그 암호로 연다 (틀린 암호면 알리고 열지 않는다).
        /// </summary>
        public void OpenDocument(string path, string password = "")
        {
            bool opened;
            try
            {
                opened = DocumentProxy.Open(path, password);
            }
            catch (HpdfPasswordException)
            {
                // A non-empty password means the retry with the dialog's password failed, so this
                // warns and stops after one prompt. An empty entry in the dialog calls
                // OpenDocument with an empty password again and prompts again.
                if (!string.IsNullOrEmpty(password))
                {
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_INVALID_PASSWORD"));
                    return;
                }

                using (HpdfDocPasswordDlg passwordDlg = new HpdfDocPasswordDlg(HpdfApp.ControlEngine))
                {
                    passwordDlg.Description = HpdfApp.StringManager.GetString("IDS_InputPermissionPassword");
                    passwordDlg.Caption = Path.GetFileName(path);
                    if (passwordDlg.ShowDialog() == true)
                        OpenDocument(path, passwordDlg.Password);
                }
                return;
            }

            // Open returned false without a password exception, so the warning names the path.
            if (!opened)
            {
                HpdfApp.Framework.WarningMessage(string.Format(HpdfApp.StringManager.GetString("IDS_MSG_FileOpenFail"), path));
                return;
            }

            // After a successful open, any launcher window is closed, the path enters the recent
            // list, the view goes to page 1 and everything refreshes.
            if (FrameWindow.Launcher != null)
                FrameWindow.Launcher.Close();

            HpdfApp.RecentManager.AddRecentFileList(new RecentFileData(path, HpdfApp.PathManager.AppName, false));
            frameProxy.GoToWhatNumber(1, (int)PDV_GOTO.kPageNumber);
            Update(-1);
        }

        /// <summary>
        /// 파일 열기 대화상자에서 고른 PDF 문서를 연다.
        /// </summary>
        public bool ShowOpenFileDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = HpdfApp.StringManager.GetString("IDS_PdfFileFilter");
            // A cancelled dialog returns false. Otherwise the result is the proxy's open state
            // after OpenDocument, which reports its own failures by warning.
            if (dlg.ShowDialog(FrameWindow.Window) != true)
                return false;

            OpenDocument(dlg.FileName);
            return DocumentProxy.IsOpened();
        }

        /// <summary>
        /// 다른 이름으로 저장 대화상자에서 고른 경로에 문서를 저장한다.
        /// </summary>
        public bool ShowSaveAsFileDialog(bool checkFileExist)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = HpdfApp.StringManager.GetString("IDS_PdfFileFilter");
            // The suggested name is the current document's file name. Overwrite confirmation is
            // shown only when checkFileExist is true.
            dlg.FileName = Path.GetFileName(DocumentProxy.GetFilePath());
            dlg.OverwritePrompt = checkFileExist;
            if (dlg.ShowDialog(FrameWindow.Window) != true)
                return false;

            return SaveAs(dlg.FileName);
        }

        public bool Save()
        {
            // Saves in place and, unlike SaveAs, does not touch the recent file list.
            if (!DocumentProxy.Save())
            {
                HpdfApp.Framework.WarningMessage(string.Format(HpdfApp.StringManager.GetString("IDS_MSG_FileSaveFail"), DocumentProxy.GetFilePath()));
                return false;
            }
            Update(-1);
            return true;
        }

        public bool SaveAs(string path)
        {
            if (!DocumentProxy.SaveAs(path))
            {
                HpdfApp.Framework.WarningMessage(string.Format(HpdfApp.StringManager.GetString("IDS_MSG_FileSaveFail"), path));
                return false;
            }
            HpdfApp.RecentManager.AddRecentFileList(new RecentFileData(path, HpdfApp.PathManager.AppName, false));
            Update(-1);
            return true;
        }

        /// <summary>
        /// 문서를 닫는다. 고친 문서는 먼저 저장할지 묻고, 사용자가 취소하면 false.
        /// </summary>
        public bool CloseDocument()
        {
            // No open document returns false, the same result as a cancelled close.
            if (!DocumentProxy.IsOpened())
                return false;

            // Any status other than normal counts as unsaved work and prompts Yes, No or Cancel.
            // No closes without saving.
            if (DocumentProxy.GetDocStatus() != HPDF_DOC_STATUS.HPDF_STATUS_NORMAL)
            {
                MessageBoxResult answer = MessageBox.Show(FrameWindow.Window, string.Format(HpdfApp.StringManager.GetString("IDS_MSG_SaveChanges"), Path.GetFileName(DocumentProxy.GetFilePath())),
                    HpdfApp.PathManager.AppName, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (answer == MessageBoxResult.Cancel)
                    return false;
                // For Yes, a new document that has never been saved goes through Save As with
                // overwrite confirmation, and any other document is saved in place. A failed save
                // or a cancelled dialog aborts the close.
                if (answer == MessageBoxResult.Yes && !(DocumentProxy.GetDocStatus() == HPDF_DOC_STATUS.HPDF_STATUS_NEW ? ShowSaveAsFileDialog(true) : Save()))
                    return false;
            }

            ExecuteAction((int)HpdfActionID.HPDFAID_FILE_CLOSE);
            // The security settings from the last security dialog are dropped together with the
            // document.
            PdfSecureConfigSet = null;
            Update(-1);
            return true;
        }

        public TalretecAction CreateAction(int actionId)
        {
            return frameProxy.CreateAction(actionId);
        }

        public bool ExecuteAction(int actionId)
        {
            // The same as ExecuteSetAction with a null parameter set.
            return frameProxy.ExecuteSetAction(actionId, null);
        }

        public bool ExecuteSetAction(int actionId, TalretecParameterSet set)
        {
            return frameProxy.ExecuteSetAction(actionId, set);
        }

        public bool IsEnabledAction(int actionId)
        {
            return frameProxy.IsEnabledAction(actionId);
        }

        public HpdfUIHelper GetUIHelper()
        {
            return frameProxy.GetUIHelper();
        }

        public System.IntPtr GetOwnerDrawItem(int actionId, int groupIndex, int itemIndex, int width, int height)
        {
            return frameProxy.GetOwnerDrawItem(actionId, groupIndex, itemIndex, width, height);
        }

        public string GetOwnerDrawItemCaption(int actionId, int groupIndex, int itemIndex)
        {
            return frameProxy.GetOwnerDrawItemCaption(actionId, groupIndex, itemIndex);
        }

        public bool IsResetOwnerDraw(int actionId, int groupIndex, int itemIndex, int width, int height)
        {
            return frameProxy.IsResetOwnerDraw(actionId, groupIndex, itemIndex, width, height);
        }

        public void GoToWhatNumber(int target, int number, int gotoKind, bool isSelect)
        {
            // Only number and gotoKind reach the proxy. The refresh afterwards uses flag 8 rather
            // than the full -1.
            frameProxy.GoToWhatNumber(number, gotoKind);
            Update(8);
        }

        public void Update()
        {
            Update(-1);
        }

        /// <summary>
        /// 위젯(업데이터)과 왼쪽 뷰를 갱신한다.
        /// </summary>
        public void Update(int flag)
        {
            // The widgets refresh first, then the left view. The area export runs only when the
            // flag equals kViewMouseUpFlag exactly, so a full refresh with -1 never exports. A
            // batched 0x80000 | 8 = 0x80008 from ExecuteUpdateView does not export either.
            HpdfApp.UpdaterManager.Update(flag);
            MainViewLayout.UpdateLeftView(flag);

            // 영역 선택 도구로 문서 뷰에서 영역을 고르고 마우스를 떼면 (HpdfViewHost) 그 영역을 내보낸다.
            if (flag == kViewMouseUpFlag && MarkerProxy.GetToolMode() == (int)HpdfMarkerProxyType.ToolMode.SELECTAREA
                && MarkerProxy.GetCurrentSelectedSectionType() == (int)SelectionType.SELECTION_FREERECT)
            {
                ExportSelectedArea();
            }
        }

        /// <summary>
        /// 고른 영역을 저장할 곳을 묻고 내보내기 진행 대화상자로 내보낸다.
        /// </summary>
        private void ExportSelectedArea()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = HpdfApp.StringManager.GetString("IDS_Filter_ExportSelectedArea");
            // A cancelled dialog exports nothing. Otherwise the progress dialog gets the chosen
            // path, is shown, and is disposed when ShowDialog returns.
            if (dlg.ShowDialog(FrameWindow.Window) != true)
                return;

            using (HpdfExportSelectedAreaProgressDialog progress = new HpdfExportSelectedAreaProgressDialog(HpdfApp.ControlEngine))
            {
                progress.SaveLocation = dlg.FileName;
                progress.ShowDialog();
            }
        }

        public void UpdateLeftView(int flag)
        {
            // Refreshes the left view only; the widgets are not updated.
            MainViewLayout.UpdateLeftView(flag);
        }

        /// <summary>
        /// 갱신할 플래그를 모아 두고 ExecuteUpdateView에서 한 번에 갱신한다.
        /// </summary>
        public void UpdateView(int flag)
        {
            // Flags accumulate by OR until the next flush, and nothing refreshes here. Example:
            // UpdateView(8) then UpdateView(0x80000) leaves 0x80008 pending.
            pendingUpdateFlag |= flag;
        }

        public void ExecuteUpdateView()
        {
            // The pending flags are taken and cleared before Update runs, so flags added during
            // the refresh wait for the next flush instead of being lost. With nothing pending, no
            // refresh happens.
            int flag = pendingUpdateFlag;
            pendingUpdateFlag = 0;
            if (flag != 0)
                Update(flag);
        }
        #endregion

        #region Fields
        /// <summary>
        /// The exact flag value that lets Update start the selected-area export.
        /// </summary>
        private const int kViewMouseUpFlag = 0x80000;

        /// <summary>
        /// 문서 보안 설정 대화상자가 마지막으로 쓴 설정 (ref 로 넘겨지므로 필드).
        /// </summary>
        public TalretecParameterSet PdfSecureConfigSet;

        /// <summary>
        /// 형광펜 주석의 색.
        /// </summary>
        public Talretec.Controls.Widgets.ColorInfo annotColorInfo;

        /// <summary>
        /// Null until CreateNewFrame assigns it.
        /// </summary>
        private HpdfFrameProxy frameProxy;
        private bool isWorkerRunning;
        /// <summary>
        /// Holds the OR of the flags passed to UpdateView since the last ExecuteUpdateView.
        /// </summary>
        private int pendingUpdateFlag = 0;
        #endregion
    }
}
