/*
 * Lets the user build an ordered list of PDF files to convert into another document or image
 * format, then hands that list to a progress dialog that runs the conversion. Files arrive from
 * the open-file picker, from drag and drop onto the list, or from SourcePropertiesList filled
 * before the dialog loads. Each one goes through AddSource, which checks the extension, the
 * combined size and whether the file can be read, asks for a password if needed, and stores the
 * resulting HpdfProperties in the Tag of a list item. From then on the list widget holds the
 * working state: moving, removing and the per-file options dialog edit items in place, and Update
 * recomputes which buttons are enabled after each change. The save folder is kept in a static
 * field, and OnOK reads the items' Tags in list order to build the job.
 */
using System;
using System.Windows;
using Talretec.Controls.Views;
using System.Windows.Input;
using System.Resources;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using System.Linq;
using HpdfAppModule;
using HpdfMergerModule;
using HpdfMergerModule.Objects;
using System.Windows.Interop;
using Talretec.Office.Ctrl;
using System.Windows.Threading;
using System.IO.Compression;
using System.Text;
using System.ComponentModel;
using TalretecOfficeModule;
using TalretecBaseModule;
using HpdfAppModule.Office;
using Hpdf.Dialogs;
using PdfToX;
using Talretec.Office.Dlg;

namespace Hpdf.Dialogs
{
    /// <summary>
    /// PDF - PDF to 5종서식 변환하기
    /// </summary>
    public class HpdfConvertPdfToXDialog : ParameterSetDlg
    {
        /// <summary>
        /// Cap on the summed FileSize of every listed source plus the file being added, checked in
        /// AddSource; 400 × 1024 × 1024 = 419430400.
        /// </summary>
        const Int64 MaxMemoryByte = 419430400; //400MB
        
        /// <summary>
        /// Read only once, in OnLoaded, where each entry goes through AddSource; entries that fail
        /// validation are dropped without a message, and files added later are not written back
        /// here.
        /// </summary>
        public List<HpdfProperties> SourcePropertiesList;   // 사용자가 1개이상 선택한 소스 파일 프로퍼티와 "추가 DLG(생성자 매개변수)"에서 사용자가 선택한 소스 파일 프로퍼티만큼 채워진다

        /// <summary>
        /// Output format given to files added by path; entries preloaded through
        /// SourcePropertiesList keep whatever PdfToXProp they already carry.
        /// </summary>
        public PdfToX.Format DefaultFormat = PdfToX.Format.docx;

        /// <summary>
        /// Static, so a folder chosen in one dialog instance is the starting folder for the next
        /// one in the same process.
        /// </summary>
        public static string DefaultSaveLocation;         // 변환 파일이 저장될 경로. 디폴트로는 마지막으로 선택한 경로.

        #region Helper properties
        /// <summary>
        /// Current frame from the application singleton; it provides the owner window for child
        /// dialogs and the merger proxy used to count pages.
        /// </summary>
        private HpdfFrame AppFrame
        {
            get { return HpdfApp.Instance.Current; }
        }
        #endregion

        #region 컨트롤
        private Talretec.Controls.Widgets.List FileList;
        private Edit SavePathEdit;
        private Button SavePathSelectButton;
        private Button AddFileButton;
        private Button RemoveFileButton;
        private Button PropertiesButton;   // "변환 옵션 설정" 버튼
        private Button UpFileButton;
        private Button DownFileButton;
        private Button ConvertButton;
        #endregion

        public enum ItemId
        {
            None = -1
        }

        public enum SetId
        {
            Main = 0,
        }

        #region Dispose
        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls no-ops; handlers are detached only on an explicit
        /// dispose, before base.Dispose releases the controls they hang on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                //Input Resources
                if (SourcePropertiesList != null)
                    SourcePropertiesList.Clear();

                this.UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Mirrors the subscriptions made in OnLoaded, with the same null guards, because any
        /// control lookup in OnInitDialog may have failed.
        /// </summary>
        private void UnregisterEvent()
        {
            if (FileList != null)
            {
                FileList.Commanding -= FileList_Commanding;
                FileList.ItemDoubleClick -= FileList_ItemDoubleClick;
                FileList.ExecuteContextMenu -= FileList_ExecuteContextMenu;
                ListImpl nativeList = FileList.GetNativeImpl() as ListImpl;
                if (nativeList != null)
                    nativeList.PreviewDrop -= NativeList_PreviewDrop;
            }
            if (SavePathSelectButton != null)
            {
                SavePathSelectButton.Commanding -= SavePathOpenDlg_Commanding;
            }
            if (AddFileButton != null)
            {
                AddFileButton.Commanding -= AddFileButton_Commanding;
            }
            if (RemoveFileButton != null)
            {
                RemoveFileButton.Commanding -= RemoveFileButton_Commanding;
            }
            if (PropertiesButton != null)
            {
                PropertiesButton.Commanding -= PropertiesButton_Commanding;
            }
            if (UpFileButton != null)
            {
                UpFileButton.Commanding -= UpFileButton_Commanding;
            }
            if (DownFileButton != null)
            {
                DownFileButton.Commanding -= DownFileButton_Commanding;
            }
        }
        #endregion Dispose

        #region Construction
        public HpdfConvertPdfToXDialog(Talretec.Controls.Engine engine)
            : base(engine, "hpdf_convert_pdf_to_x_dlg.xml")
        {
            // Created before OnLoaded runs so callers can add preselected sources between
            // construction and showing the dialog.
            SourcePropertiesList = new List<HpdfProperties>();

            try
            {
                // Falls back to the user's Personal (Documents) folder only when no folder has
                // been chosen yet in this process; any failure is swallowed and the field stays
                // empty.
                if (string.IsNullOrEmpty(DefaultSaveLocation))
                    DefaultSaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            catch (Exception)
            { }
        }
        #endregion Construction

        #region Overrided methods
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Each lookup uses "as", so a missing control or one of another type leaves its field
            // null rather than throwing.
            FileList = Find("IDC_FileList", true) as Talretec.Controls.Widgets.List;
            SavePathEdit = Find("IDC_SavePathEdit", true) as Edit;
            SavePathSelectButton = Find("IDC_SavePathSelectButton", true) as Button;
            AddFileButton = Find("IDC_AddButton", true) as Button;
            RemoveFileButton = Find("IDC_RemoveButton", true) as Button;
            PropertiesButton = Find("IDC_PropertiesButton", true) as Button;
            UpFileButton = Find("IDC_UpFileButton", true) as Button;
            DownFileButton = Find("IDC_DownFileButton", true) as Button;
            // The OK control is a DialogButton kept in a Button field; pressing it leads to OnOK.
            ConvertButton = Find("IDC_Ok", true) as Talretec.Controls.Widgets.DialogButton;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            #region List
            if (this.FileList != null)
            {
                // Placeholder text the list shows while it has no items.
                this.FileList.SetNoList(HpdfApp.StringManager.GetString("IDS_AddFilesDesc"));
                this.FileList.Commanding += FileList_Commanding;
                this.FileList.ItemDoubleClick += FileList_ItemDoubleClick;
                this.FileList.ExecuteContextMenu += FileList_ExecuteContextMenu;

                // Drop handling is attached to the native list implementation, where PreviewDrop
                // is available, not to the widget wrapper.
                ListImpl nativeList = FileList.GetNativeImpl() as ListImpl;
                if (nativeList != null)
                {
                    nativeList.AllowDrop = true;
                    nativeList.PreviewDrop += NativeList_PreviewDrop;
                }
            }
            #endregion List
            if (this.SavePathSelectButton != null)
            {
                this.SavePathSelectButton.Commanding += SavePathOpenDlg_Commanding;
            }
            if (this.AddFileButton != null)
            {
                this.AddFileButton.Commanding += AddFileButton_Commanding;
            }
            if (this.RemoveFileButton != null)
            {
                this.RemoveFileButton.Commanding += RemoveFileButton_Commanding;
            }
            if (this.PropertiesButton != null)
            {
                this.PropertiesButton.Commanding += PropertiesButton_Commanding;
            }
            if (this.UpFileButton != null)
            {
                this.UpFileButton.Commanding += UpFileButton_Commanding;
            }
            if (this.DownFileButton != null)
            {
                this.DownFileButton.Commanding += DownFileButton_Commanding;
            }

            // The edit only ever receives text from DefaultSaveLocation; OnOK passes that field
            // on, not the edit's contents.
            if (this.SavePathEdit != null)
            {
                this.SavePathEdit.Text = DefaultSaveLocation;
            }

            if (this.ConvertButton != null)
            {
                this.ConvertButton.Focus();
            }

            // Preset sources are added after the handlers are wired, so each AddSource call can
            // refresh the buttons through Update. Each entry must already have a non-null
            // PdfToXProp, because the icon lookup reads its Format.
            foreach (HpdfProperties p in this.SourcePropertiesList)
            {
                this.AddSource(p);
            }
        }

        // 리스트에서의 선택에 따라 아래 버튼들이 활성화된다
        public override void Update(int flag)
        {
            // Refreshes button states from the list's contents and selection; the flag argument is
            // ignored, and nothing happens while the dialog is hidden.
            if (Visibility != Talretec.Controls.AttrType.Visibility.Visible)
                return;

            // Keeps one item selected whenever the list is non-empty, so the selection-dependent
            // buttons have something to act on.
            if (this.FileList.ItemsCount > 0 && this.FileList.SelectedIndexes.Count == 0)
            {
                this.FileList.SelectedIndex = 0;
            }
            // Convert is enabled exactly when at least one file is listed.
            if (this.FileList != null && this.FileList.ItemsCount > 0)
            {
                this.ConvertButton.IsEnabled = true;
            }
            else
            {
                this.ConvertButton.IsEnabled = false;
            }

            if (this.FileList.SelectedIndexes.Count > 0)
            {
                this.RemoveFileButton.IsEnabled = true;
                this.PropertiesButton.IsEnabled = true;

                // Up is enabled only if some index below the selection count is unselected,
                // meaning the selection is not already packed at the top. With 3 items, selection
                // {0,1} checks 0 and 1, both selected, so Up is disabled; selection {0,2} finds 1
                // unselected, so Up is enabled.
                bool upFileEnable = false;
                for (int i = 0; i < FileList.SelectedIndexes.Count; i++)
                {
                    if (!FileList.SelectedIndexes.Contains(i))
                        upFileEnable = true;
                }
                this.UpFileButton.IsEnabled = upFileEnable;

                // Same test against the last k positions, where k is the number of selected items.
                // With 4 items and selection {2,3}, positions 3 and 2 are both selected, so Down
                // is disabled.
                bool downFileEnable = false;
                for (int i = FileList.ItemsCount - 1; i >= FileList.ItemsCount - FileList.SelectedIndexes.Count; i--)
                {
                    if (!FileList.SelectedIndexes.Contains(i))
                        downFileEnable = true;
                }
                this.DownFileButton.IsEnabled = downFileEnable;
            }

            // An empty list disables every selection-dependent button, overriding the block above.
            if (this.FileList.ItemsCount == 0)
            {
                this.RemoveFileButton.IsEnabled = false;
                this.PropertiesButton.IsEnabled = false;
                this.UpFileButton.IsEnabled = false;
                this.DownFileButton.IsEnabled = false;
            }

            // Keeps the edit in step after the folder dialog changes the static location.
            if (this.SavePathEdit != null)
            {
                this.SavePathEdit.Text = DefaultSaveLocation;
            }
        }

        // ConvertButton이 눌렸을 때 실행되는 루틴
        protected override void OnOK()
        {
            // Runs the actor registered as "PdfToX" before the dialog is hidden.
            HpdfApp.ActorManager.Run("PdfToX");

            // Hidden rather than closed, so FileList and its items stay usable while the progress
            // dialog is built below.
            this.Hide();

            // 진행률 표시 창 띄우기
            using (var dlg = new HpdfConvertPdfToXProgressDialog(Engine))
            {
                // 변환 파일이 저장될 경로
                dlg.SaveLocation = DefaultSaveLocation;

                // 변환 대상인 소스 파일들의 정보
                foreach (Data data in this.FileList.ItemsSource)
                {
                    // Items without HpdfProperties in their Tag are skipped; the rest are passed
                    // on in their current list order.
                    var properties = data.Tag as HpdfProperties;
                    if (properties != null)
                        dlg.SourcePropertiesList.Add(properties);
                }

                // 진행률 표시 창
                dlg.ShowDialog();
            }

            // Closes after the progress dialog returns, whatever its outcome.
            this.Close();
        }
        #endregion Overrided methods

        #region Event receivers
        #region File list
        /// <summary>
        /// Builds the right-click menu on every request, wiring its items to the same actions as
        /// the dialog buttons.
        /// </summary>
        private void FileList_ExecuteContextMenu(object sender, EventArgs e)
        {
            Widget widget = sender as Widget;
            if (widget == null)
                return;

            Talretec.Controls.Widgets.List fileList = widget as Talretec.Controls.Widgets.List;
            if (fileList == null)
                return;

            var contextMenu = HpdfApp.ContextMenuManager.Load("IDC_FileListDlgMenu");
            if (contextMenu != null)
            {
                var removeFileMenuItem = contextMenu.FindMenuItem("IDC_RemoveFile");
                if (removeFileMenuItem != null)
                {
                    removeFileMenuItem.Commanding += MenuRemoveFile_Commanding;
                }
                var upFileMenuItem = contextMenu.FindMenuItem("IDC_UpFile");
                if (upFileMenuItem != null)
                {
                    upFileMenuItem.Commanding += MenuUpFile_Commanding;
                }
                var downFileMenuItem = contextMenu.FindMenuItem("IDC_DownFile");
                if (downFileMenuItem != null)
                {
                    downFileMenuItem.Commanding += MenuDownFile_Commanding;
                }
                var filePropertiesMenuItem = contextMenu.FindMenuItem("IDC_FileProperties");
                if (filePropertiesMenuItem != null)
                {
                    filePropertiesMenuItem.Commanding += MenuFileProperties_Commanding;
                }

                // Uses the same enablement rules as Update; with nothing selected, the items keep
                // whatever state the loaded menu defines.
                if (fileList.SelectedIndexes.Count > 0)
                {
                    removeFileMenuItem.IsEnabled = true;
                    filePropertiesMenuItem.IsEnabled = true;

                    // Up stays disabled when the selection already occupies the topmost positions.
                    bool upFileEnable = false;
                    for (int i = 0; i < fileList.SelectedIndexes.Count; i++)
                    {
                        if (!fileList.SelectedIndexes.Contains(i))
                            upFileEnable = true;
                    }
                    upFileMenuItem.IsEnabled = upFileEnable;

                    // Down stays disabled when the selection already occupies the bottommost
                    // positions.
                    bool downFileEnable = false;
                    for (int i = fileList.ItemsCount - 1; i >= fileList.ItemsCount - fileList.SelectedIndexes.Count; i--)
                    {
                        if (!fileList.SelectedIndexes.Contains(i))
                            downFileEnable = true;
                    }
                    downFileMenuItem.IsEnabled = downFileEnable;
                }

                // The menu is opened only if it was found by name; otherwise the right-click does
                // nothing.
                HpdfApp.ContextMenuManager.Open(contextMenu);
            }
        }

        private void MenuFileProperties_Commanding(object sender, EventArgs e)
        {
            this.ShowPropertiesDialogForSelected();
        }

        private void MenuDownFile_Commanding(object sender, EventArgs e)
        {
            this.MoveSelected(isDirectionUp: false);
        }

        private void MenuUpFile_Commanding(object sender, EventArgs e)
        {
            this.MoveSelected(isDirectionUp: true);
        }

        private void MenuRemoveFile_Commanding(object sender, EventArgs e)
        {
            this.RemoveSelectedSources();
        }

        private void FileList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ShowPropertiesDialogForSelected();
        }

        private void PropertiesButton_Commanding(object sender, EventArgs e)
        {
            this.ShowPropertiesDialogForSelected();
        }

        /// <summary>
        /// Fired on list interaction such as selection changes, so the buttons follow the new
        /// selection.
        /// </summary>
        private void FileList_Commanding(object sender, EventArgs e)
        {
            this.Update(-1);
        }

        private void NativeList_PreviewDrop(object sender, DragEventArgs e)
        {
            // Only shell file drops yield a string array; other drag data is ignored, though the
            // window is still reactivated below.
            String[] fileNames = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileNames != null)
            {
                this.AddSources(fileNames);
            }
            // Reactivates the application frame window and focuses the dialog after the drop,
            // since the drag came from another window.
            HpdfApp.FrameManager.ActivateEnabledWindow(this.AppFrame.FrameWindow);
            Focus();
        }
        #endregion File list

        private void DownFileButton_Commanding(object sender, EventArgs e)
        {
            this.MoveSelected(isDirectionUp: false);
        }

        private void UpFileButton_Commanding(object sender, EventArgs e)
        {
            this.MoveSelected(isDirectionUp: true);
        }

        private void RemoveFileButton_Commanding(object sender, EventArgs e)
        {
            this.RemoveSelectedSources();
        }

        private void AddFileButton_Commanding(object sender, EventArgs e)
        {
            // Runs the actor registered as "PdfToXDlgAddFile" before the picker is shown.
            HpdfApp.ActorManager.Run("PdfToXDlgAddFile");
            this.ShowOpenFileDialog();
        }
        private void SavePathOpenDlg_Commanding(object sender, EventArgs e)
        {
            // Folder-mode picker owned by the frame window and seeded with the current save
            // location.
            using (var dialog = new TalretecBaseModule.ExplorerStyleFileDlg(TalretecBaseModule.ExplorerStyleFileDlg.DIALOG_TYPE.DIALOG_TYPE_FOLDER, HpdfApp.Framework))
            {
                // 제목을 설정한다.
                var msg = HpdfApp.StringManager.GetString("IDS_SavePathSelect");

                dialog.SetTitle(msg);
                dialog.SetFolder(DefaultSaveLocation);

                // 다이얼로그를 띄웁니다.
                // OK를 누르지 않은 상황입니다.
                if (!dialog.ShowDialog(AppFrame.FrameWindow.GetWindowHandle()))
                    return;

                // The new folder goes into the static field; cancelling returns early, so the old
                // folder and the edit stay unchanged.
                DefaultSaveLocation = dialog.GetPathName();
            }

            // Pushes the new folder into SavePathEdit through Update.
            this.Update(-1);
        }
        #endregion Event receivers

        #region Methods

        #region Add sources
        /// <summary>
        /// 파일 추가 버튼을 클릭했을 때 실행되는 코드
        /// 오픈파일 다이얼로그를 띄워준다
        /// </summary>
        public bool ShowOpenFileDialog()
        {
            // Multi-select PDF picker; its title and filter come from the string table.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = HpdfApp.StringManager.GetString("IDS_OpenDlg");
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = HpdfApp.StringManager.GetString("IDS_Filter_PDF");

            // ShowDialog returns a nullable bool; both false and null count as cancel.
            var result = openFileDialog.ShowDialog(AppFrame.NativeWindow);
            if (result == false || !result.HasValue)
                return false;

            if (openFileDialog.FileNames == null || openFileDialog.FileNames.Length == 0)
                return false;

            // Returns true once files were handed to AddSources, even if some of them are then
            // rejected.
            AddSources(openFileDialog.FileNames);

            return true;
        }

        /// <summary>
        /// Adds each path independently, so one bad file does not stop the rest, then reports all
        /// rejected paths together.
        /// </summary>
        private void AddSources(string[] fileNames)
        {
            List<string> failFiles = new List<string>();
            foreach (string filename in fileNames)
            {
                bool result = AddSource(filename);
                if (!result)
                    failFiles.Add(filename);
            }

            // One list dialog names every rejected file with a failure icon; no dialog appears
            // when all files succeed. Files rejected after a read error or a cancelled password
            // prompt appear here too.
            if (failFiles.Count > 0)
            {
                using (var failListDlg = new HpdfListMessageDialog(HpdfApp.ControlEngine))
                {
                    failListDlg.Title = this.Caption;
                    failListDlg.Message = HpdfApp.StringManager.GetString("IDS_ObjectFileMsg");
                    foreach (var file in failFiles)
                    {
                        var data = new Data();
                        data.Caption = file;
                        data.Image = HpdfApp.ImageManager.GetImage("convert_fail.png");
                        failListDlg.DataList.Add(data);
                    }
                    failListDlg.ShowDialog();
                }

            }
        }

        /// <summary>
        /// filePath 경로의 문서 프로퍼티를 읽어와서 AddSource를 호출합니다.
        /// </summary>
        /// <param name="filePath">추가될 문서의 경로</param>
        /// Return: 추가 성공여부 
        private bool AddSource(string filePath, string password = "", string range = "")
        {
            // Wraps a bare path in fresh properties, with the same path as FilePath and LocalPath,
            // before the shared validation overload.
            HpdfProperties properties = new HpdfProperties();
            properties.FilePath = filePath;
            properties.LocalPath = filePath;
            properties.Password = password;
            properties.Range = range;
            // The constructor receives docx, and the next line overwrites the format with
            // DefaultFormat.
            properties.PdfToXProp = new PdfToXProperties(PdfToX.Format.docx);
            properties.PdfToXProp.Format = DefaultFormat;

            return AddSource(properties);
        }

        /// <summary>
        /// properties.FilePath의 문서가 PDF가 맞는지 확인하고, 필요하면 사용자에게 비밀번호를 입력 받은 후
        /// 속성 정보를 DLG의 파일 리스트에 추가합니다.
        /// </summary>
        /// <param name="properties">소스 파일의 속성정보</param>
        /// Return: 추가 성공여부
        private bool AddSource(HpdfProperties properties)
        {
            // 파일이 확장자 PDF 검사
            string fileExt = System.IO.Path.GetExtension(properties.LocalPath).ToLower();
            // Only .pdf and .tmp pass, compared in lower case, so "A.PDF" is accepted; anything
            // else returns false before the disk is touched.
            if (fileExt != ".pdf" && fileExt != ".tmp")
                return false;

            // 파일 사이즈 구하기
            // 리스트에 등록된 파일 사이즈 합이 최대 크기를 넘지 않도록
            FileInfo fi = null;

            // 문서가 존재하는지 검사
            try
            {
                // A missing file and any FileInfo failure, such as a malformed path, both end in
                // the same false return.
                fi = new FileInfo(properties.LocalPath);
                if (!fi.Exists)
                    throw new Exception();
            }
            catch (Exception)
            {
                return false;
            }
            if (fi != null)
                properties.FileSize = fi.Length;

            // Sums the sizes already listed. Example: 300 MB listed plus a 150 MB file gives 450
            // MB, which exceeds the 400 MB cap, so the new file is refused and the list is
            // unchanged.
            Int64 totalSize = 0;
            foreach (Data data in this.FileList.ItemsSource)
            {
                HpdfProperties p = data.Tag as HpdfProperties;
                if (p == null)
                    continue;

                totalSize += p.FileSize;
            }

            totalSize += properties.FileSize;
            if (totalSize > MaxMemoryByte)
                return false;

            // File type is recorded only after the size check passes.
            properties.FileType = DocInfoHelper.GetFileType(properties.LocalPath);

            // 파일을 오픈해 페이지 수를 구한다.
            // 페이지 수가 0이면, 루프 횟수만큼 총페이지 수를 읽기를 시도
            // 실패할 경우 false 리턴
            int retryCount = 5;
            // A page count of 0 is treated as a failed read and retried. retryCount is decremented
            // before each try, so there are at most five attempts, counting 4, 3, 2, 1 and 0; the
            // sixth pass finds -1, warns with the file name and returns false.
            int totalPagesCount = 0;
            while (totalPagesCount == 0)
            {
                // 5번이상 파일 읽기에 실패한 경우
                if ((--retryCount) < 0)
                {
                    string msg = String.Format(HpdfApp.StringManager.GetFormatString("IDS_READ_FILE_ERROR"), properties.UserFileName);
                    HpdfApp.Framework.WarningMessage(msg);
                    return false;
                }
                try
                {
                    // Reads the page count with the current password, which starts empty for files
                    // added by path.
                    totalPagesCount = AppFrame.MergerProxy.GetTotalPageCount(properties.LocalPath, properties.Password);
                }
                catch (HpdfPasswordException)
                {
                    // 입력한 비밀번호로 파일을 읽을 수 없습니다.
                    if (!String.IsNullOrEmpty(properties.Password))
                        HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_Protect_Not_Valid"));

                    // A password error asks the user for a password and loops again, using up one
                    // attempt; a wrong password triggers the warning above on the next failure.
                    // Cancelling the prompt rejects the file.
                    using (var dlg = new HpdfPasswordDialog(this.Engine))
                    {
                        dlg.PasswordLabelText = HpdfApp.StringManager.GetString("IDS_PermissionPassword");
                        dlg.Description = HpdfApp.StringManager.GetString("IDS_InputPermissionPassword");
                        dlg.Caption = properties.UserFileName;
                        var result = dlg.ShowDialog();
                        if (result == true)
                        {
                            // The entered password is stored in the properties, so it travels with
                            // the file to the options dialog and the conversion.
                            properties.Password = dlg.Password;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any other read error rejects the file at once without retrying.
                    return false;
                }
            }
            // Stored before building the description, which reads this count.
            properties.TotalPagesCount = totalPagesCount;

            Image conversionIconImage = GetConversionIconImage(properties);

            // The description widget is created here and filled in place; GetDescriptionWidget may
            // dispose and null it through the ref argument.
            HighlightItem descWidget = new HighlightItem(Engine);
            GetDescriptionWidget(properties, ref descWidget);

            ToolTipData data_ = new ToolTipData();
            data_.Image = conversionIconImage;
            data_.Caption = properties.UserFileName;
            data_.Desc = descWidget;
            // The Tag is the single link between the list item and its properties, read back by
            // the size check, the options dialog and OnOK.
            data_.Tag = properties;
            data_.ToolTip = properties.UserFileDirectory;
            // Items are always appended at the end; reordering happens only through MoveSelected.
            this.FileList.AddItem(data_);

            // Refreshes the buttons, and selects the first item if this is the first file added.
            this.Update(-1);

            return true;
        }
        #endregion Add sources

        #region Description widget and convert icon
        /// <summary>
        /// Maps the target format to a family icon; related formats share one icon (hwp and hwpx,
        /// docx and rtf, show and pptx, cell and xlsx, and the five raster types), and any other
        /// format gets the generic icon.
        /// </summary>
        private Image GetConversionIconImage(HpdfProperties properties)
        {
            Image image = null;
            switch (properties.PdfToXProp.Format)
            {
                case PdfToX.Format.hwp:
                case PdfToX.Format.hwpx:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_hwp.png");
                    break;
                case PdfToX.Format.docx:
                case PdfToX.Format.rtf:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_word.png");
                    break;
                case PdfToX.Format.show:
                case PdfToX.Format.pptx:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_show.png");
                    break;
                case PdfToX.Format.cell:
                case PdfToX.Format.xlsx:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_cell.png");
                    break;
                case PdfToX.Format.txt:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_txt.png");
                    break;
                case PdfToX.Format.html:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_ezix.png");
                    break;
                case PdfToX.Format.bmp:
                case PdfToX.Format.jpeg:
                case PdfToX.Format.png:
                case PdfToX.Format.tiff:
                case PdfToX.Format.gif:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_ezi.png");
                    break;
                default:
                    image = HpdfApp.ImageManager.GetImage("lg_ic_etc.png");
                    break;
            }
            return image;
        }

        /// <summary>
        /// Fills the range and page/size lines of an item's description. It is called both on add
        /// and after the options dialog, and ref lets it null the caller's widget after disposing
        /// it.
        /// </summary>
        private void GetDescriptionWidget(HpdfProperties properties, ref HighlightItem descWidget)
        {
            if (descWidget == null)
                return;

            // 파일이 확장자 PDF 검사
            string fileExt = System.IO.Path.GetExtension(properties.LocalPath).ToLower();
            // For non-PDF sources the widget is disposed and set to null, leaving the item without
            // a description.
            if (fileExt != ".pdf" && fileExt != ".tmp")
            {
                descWidget.Dispose();
                descWidget = null;
                return;
            }

            string 전체범위 = string.Empty;
            string 변환범위 = string.Empty;
            string 페이지파일용량 = string.Empty;

            // An empty Range means the whole document. Only one of the two range strings is
            // filled, and both are assigned below, so re-running the method clears the one no
            // longer in use.
            bool bConvertAll = (properties.Range == "");
            if (bConvertAll)
            {
                전체범위 += HpdfApp.StringManager.GetString("IDS_Range");
                전체범위 += ": ";
                전체범위 += HpdfApp.StringManager.GetString("IDS_AllDocArea");
            }
            else
            {
                변환범위 += HpdfApp.StringManager.GetString("IDS_Range");
                변환범위 += ": ";
                변환범위 += properties.Range;
            }

            // Builds text such as "12 <page label>, <size>"; the page part appears only for a
            // positive count and the size part only when UserFileSize is non-empty.
            if (properties.TotalPagesCount > 0)
            {
                페이지파일용량 += properties.TotalPagesCount.ToString();
                페이지파일용량 += " ";
                페이지파일용량 += HpdfApp.StringManager.GetString("IDS_Page");
            }
            if (!String.IsNullOrEmpty(properties.UserFileSize))
            {
                페이지파일용량 += ", ";
                페이지파일용량 += properties.UserFileSize;
            }

            descWidget.Expression2 = 변환범위;
            descWidget.Expression3 = 전체범위;
            descWidget.Description = 페이지파일용량;
        }

        #endregion Description widget and convert icon

        #region Change sources
        /// <summary>
        /// 선택되어진 PDF 소스 파일들의 옵션 창을 띄움
        /// </summary>
        private void ShowPropertiesDialogForSelected()
        {
            // Opens the options dialog for every selected file at once; it does nothing without a
            // selection.
            if (this.FileList.SelectedIndexes.Count == 0)
                return;

            // The dialog receives the selected properties in SelectedItems order; entries whose
            // Tag is not HpdfProperties are not added.
            using (var propertiesDlg = new HpdfPdfToFilePropertiesDlg(this.Engine))
            {
                foreach (Data data in this.FileList.SelectedItems)
                {
                    HpdfProperties fileProperties = data.Tag as HpdfProperties;
                    if (fileProperties != null)
                        propertiesDlg.PropertiesList.Add(fileProperties);
                }

                // Changes are applied only on OK; cancelling leaves the items untouched.
                var result = propertiesDlg.ShowDialog();
                if (result == true)
                {
                    // 선택되었던 클래스에도 변경된 PropertiesList을 넣어주기
                    for (int i = 0; i < this.FileList.SelectedItems.Count; i++)
                    {
                        // Results are written back by position, so the dialog's list must stay in
                        // the same order as SelectedItems.
                        this.FileList.SelectedItems[i].Tag = propertiesDlg.PropertiesList[i];
                        this.FileList.SelectedItems[i].Image = GetConversionIconImage(propertiesDlg.PropertiesList[i]);
                        // The existing description widget is updated in place, so no new widget is
                        // created for the item.
                        HighlightItem widget = this.FileList.SelectedItems[i].Desc as HighlightItem;
                        if (widget != null)
                            GetDescriptionWidget(propertiesDlg.PropertiesList[i], ref widget);
                    }
                }
            }
        }
        #endregion Change sources

        #region Move & Remove sources
        /// <summary>
        /// Moves each selected item one place up or down, keeping selected blocks together, then
        /// reselects the items at their new positions.
        /// </summary>
        private void MoveSelected(bool isDirectionUp)
        {
            if (this.FileList.SelectedIndexes.Count == 0)
                return;

            List<Int32> newSelectedIndexes = new List<Int32>();

            // 선택된 목록을 변경하기 때문에, 조건이 맞지 않게 되어버림
            // 때문에, 방향에 따라 리스트를 뒤집어서
            // 거꾸로 조건을 찾을 수 있도록 해준다
            List<Int32> indexes;
            // Up processes the indexes in their stored order and Down processes them reversed, so
            // the item nearest the edge being approached is handled first and can claim the slot
            // beside it.
            if (isDirectionUp)
            {
                indexes = new List<int>(this.FileList.SelectedIndexes);
            }
            else
            {
                indexes = this.FileList.SelectedIndexes.Reverse().ToList();
            }

            // 목록을 순회
            // 선택된 소스들을 옮기고, newSelectedIndexes에 index를 추가한다.
            for (int i = 0; i < indexes.Count; i++)
            {
                int selectedIndex = indexes[i];
                int swapTargetIndex;
                if (isDirectionUp)
                {
                    // Clamped to the list bounds, so an item already at the edge targets its own
                    // index and does not move.
                    swapTargetIndex = Math.Max(selectedIndex - 1, 0);
                }
                else
                {
                    swapTargetIndex = Math.Min(selectedIndex + 1, this.FileList.ItemsCount - 1);
                }

                // 옮기는 인덱스를 체크
                // 대상 Swap 항목이 이미 사용되고 있을 경우, 현재 인덱스로 재설정
                // ex) 3,2,0,1 처럼 옮겨질 경우, 3,2,2,3으로 체크 되야하기 때문에 재설정 해줌
                if (newSelectedIndexes.Contains(swapTargetIndex))
                {
                    // If an earlier item already took the target slot, this item stays where it
                    // is. With 0 and 1 selected and moving up, 0 targets itself, 1 targets 0,
                    // finds it taken and stays at 1, so a top block does not change.
                    swapTargetIndex = selectedIndex;
                }
                //새 인덱스 목록에 추가
                newSelectedIndexes.Add(swapTargetIndex);
                // 인덱스가 바꼈을 경우만 아이템 서로 교체
                if (swapTargetIndex != selectedIndex)
                {
                    // The item at the original index is inserted at the target and then the
                    // original entry is removed.
                    Data clone = this.FileList.GetItemAt(selectedIndex);
                    if (isDirectionUp)
                    {
                        // Moving up, inserting at the target shifts the original down by one, so
                        // it is removed at selectedIndex + 1.
                        this.FileList.InsertItem(swapTargetIndex, clone);
                        this.FileList.RemoveItemAt(selectedIndex + 1);
                    }
                    else
                    {
                        // Moving down, the copy goes after the neighbour and the original index is
                        // unaffected. Example: with A B C and A moving down, A is inserted at 2 to
                        // give A B A C, then index 0 is removed, giving B A C.
                        this.FileList.InsertItem(swapTargetIndex + 1, clone);
                        this.FileList.RemoveItemAt(selectedIndex);
                    }
                }
            }

            // 새로 만든 목록의 인덱스로 셀렉션을 다시 설정
            this.FileList.SelectedIndexes = newSelectedIndexes;

            // Update runs after the new selection is set, so the Up/Down states reflect the moved
            // positions.
            this.Update(-1);
        }
        /// <summary>
        /// Removes all selected items, then selects the item now sitting where the last-removed
        /// index was, so the user stays near the same spot.
        /// </summary>
        private void RemoveSelectedSources()
        {
            if (this.FileList.SelectedIndexes.Count == 0)
                return;

            // 선택된 목록을 뒤에서부터 지우고,
            // 목록이 하나라도 남았을 경우, 마지막으로 지워진 인덱스 위치의 항목을 선택해줌
            int lastRemovedIndex = 0;
            // Removes from the back so earlier removals do not shift indexes still waiting to be
            // removed; lastRemovedIndex ends as the first index in stored order.
            foreach (int index in this.FileList.SelectedIndexes.Reverse())
            {
                this.FileList.RemoveItemAt(index);
                lastRemovedIndex = index;
            }

            // 만약 리스트가 비어있지 않다면, 마지막으로 지워진 인덱스를 목록 범위 안으로 맞춰줌
            if (this.FileList.ItemsCount > 0)
            {
                // Clamped into the shortened list. Example: 5 items with 1 and 3 selected; 3 and
                // then 1 are removed, 3 items remain, and index 1, the item formerly at 2, becomes
                // selected.
                lastRemovedIndex = Math.Max(lastRemovedIndex, 0);
                lastRemovedIndex = Math.Min(lastRemovedIndex, this.FileList.ItemsCount - 1);

                this.FileList.SelectedIndex = lastRemovedIndex;
            }

            this.Update(-1);
        }
        #endregion Move & Remove sources

        #endregion Methods
    }
}
