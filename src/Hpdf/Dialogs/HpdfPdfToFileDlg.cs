/*
 * Runs a dialog where the user collects PDF files for conversion to other formats, then hands the
 * list to a progress dialog that does the work. Files enter through the add button's open-file
 * dialog, drag and drop onto the list, or the preset SourcePropertiesList; every path goes through
 * AddSource, which checks extension, existence, a combined size cap and the page count, prompting
 * for a password when needed. Each list item keeps its HpdfProperties in Tag, which the
 * properties, open, move and convert actions read back. Update recomputes the enabled state of the
 * buttons after every list change. OK asks for a target folder, hides this dialog, runs the
 * progress dialog modally and then closes.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HpdfAppModule;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Hpdf.Dialogs
{
    /// <summary>
    /// Pdf to X 다이얼로그
    /// </summary>
    public class HpdfPdfToFileDlg : ParameterSetDlg
    {
        /// <summary>다이얼로그 항목 ID</summary>
        public enum ItemId
        {
            /// <summary>없음</summary>
            None = -1
        }

        /// <summary>다이얼로그 컨트롤 ID</summary>
        public enum SetId
        {
            /// <summary>대화상자 본문</summary>
            Main,
        }

        /// <summary>
        /// Upper bound on the summed FileSize of all listed files plus the one being added;
        /// 419430400 is 400 × 1024 × 1024 bytes.
        /// </summary>
        const long MaxMemoryByte = 419430400;   //400 MB
        /// <summary>
        /// Entries put here before the dialog loads are added to the list in OnLoaded, going
        /// through the same checks as user-added files; entries that fail are silently left out.
        /// </summary>
        public List<HpdfProperties> SourcePropertiesList;
        /// <summary>
        /// Set once in the constructor to the Personal folder only while empty, and overwritten in
        /// OnOK with each folder the user confirms.
        /// </summary>
        public static string DefaultSaveLocation;   //전역변수: 창이 닫히더라도 다시 다이얼로그가 불릴 때 마지막으로 저장했던 경로를 기억하고 있기 위함

        /// <summary>
        /// Found in OnInitDialog; most other members dereference it without a null check, so they
        /// expect that lookup to have succeeded.
        /// </summary>
        private Talretec.Controls.Widgets.List FileList;
        private Talretec.Controls.Widgets.Button AddFileButton;
        private Talretec.Controls.Widgets.Button RemoveFileButton;
        private Talretec.Controls.Widgets.Button PropertiesButton;
        private Talretec.Controls.Widgets.Button UpFileButton;
        private Talretec.Controls.Widgets.Button DownFileButton;
        private Talretec.Controls.Widgets.Button ConvertButton;
        /// <summary>
        /// The context-menu buttons are created in code rather than found in the layout, and reuse
        /// the handlers of the matching dialog buttons.
        /// </summary>
        private Talretec.Controls.Widgets.Button OpenFileContextButton;
        private Talretec.Controls.Widgets.Button UpFileContextButton;
        private Talretec.Controls.Widgets.Button DownFileContextButton;
        private Talretec.Controls.Widgets.Button RemoveFileContextButton;
        private Talretec.Controls.Widgets.Button PropertiesContextButton;
        private Talretec.Controls.Widgets.Separator ContextSeparator1;
        private Talretec.Controls.Widgets.Separator ContextSeparator2;

        private Talretec.Controls.Views.ContextMenu FileListContextMenu;

        /// <summary>
        /// Guards Dispose so a second call returns before clearing the list or unregistering
        /// handlers again.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// HpdfFrame
        /// </summary>
        private HpdfFrame AppFrame
        {
            // The frame current at each access, used as owner window for the open-file dialog, for
            // reactivation after a drop and for its MergerProxy page counter.
            get { return HpdfApp.Instance.Current; }
        }

        /// <summary>pdf를 변환할 때 기본 저장 포맷</summary>
        public PdfToX.Format DefaultFormat = PdfToX.Format.docx;
        // ----------------------------------------------------
        // public
        // ----------------------------------------------------
        /// <summary>HpdfPdfToFileDlg에 대한 새 인스턴스를 초기화합니다.</summary>
        /// <param name="engine">호스팅 엔진</param>
        public HpdfPdfToFileDlg(Talretec.Controls.Engine engine)
            : base(engine, "hpdf_convert_pdf_to_x_dlg.xml")
        {
            // Created here so callers can fill it between construction and OnLoaded.
            SourcePropertiesList = new List<HpdfProperties>();

            // Any failure to resolve the folder is swallowed; DefaultSaveLocation then stays empty
            // and the folder dialog opens with no preset path.
            try
            {
                if (String.IsNullOrEmpty(DefaultSaveLocation))
                {
                    DefaultSaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 관련 리소스를 모두 해제합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first completes.
            if (disposed)
            {
                return;
            }

            // Managed cleanup only runs for explicit disposal; base disposal and the flag are set
            // on both paths.
            if (disposing)
            {
                if (SourcePropertiesList != null)
                {
                    SourcePropertiesList.Clear();
                }

                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Removes the two handlers that OnInitDialog attached to the native list, so the native
        /// control no longer holds references back to this dialog.
        /// </summary>
        private void UnregisterEvent()
        {
            ListImpl nativeList = FileList.GetNativeImpl() as ListImpl;
            if (nativeList != null)
            {
                nativeList.PreviewDrop -= NativeList_PreviewDrop;
                nativeList.PreviewMouseRightButtonUp -= NativeList_PreviewMouseRightButtonUp;
            }
        }

        // ----------------------------------------------------
        // protected
        // ----------------------------------------------------
        /// <summary>다이얼로그가 초기화 될 때 사용합니다.</summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The list widget gets placeholder text for the empty state, and its native
            // implementation is opened to file drops and right-clicks.
            FileList = this.Find("IDC_FileList", true) as Talretec.Controls.Widgets.List;
            if (FileList != null)
            {
                FileList.SetNoList(HpdfApp.StringManager.GetString("IDS_AddFilesDesc"));
                FileList.Commanding += FileList_Commanding;
                FileList.ItemDoubleClick += FileList_ItemDoubleClick;

                ListImpl nativeList = FileList.GetNativeImpl() as ListImpl;
                if (nativeList != null)
                {
                    nativeList.AllowDrop = true;
                    nativeList.PreviewDrop += NativeList_PreviewDrop;
                    nativeList.PreviewMouseRightButtonUp += NativeList_PreviewMouseRightButtonUp;
                }
            }

            AddFileButton = this.Find("IDC_AddButton", true) as Talretec.Controls.Widgets.Button;
            if (AddFileButton != null)
            {
                AddFileButton.Commanding += AddFileButton_Commanding;
            }

            RemoveFileButton = this.Find("IDC_RemoveButton", true) as Talretec.Controls.Widgets.Button;
            if (RemoveFileButton != null)
            {
                RemoveFileButton.Commanding += RemoveFileButton_Commanding;
            }

            PropertiesButton = this.Find("IDC_PropertiesButton", true) as Talretec.Controls.Widgets.Button;
            if (PropertiesButton != null)
            {
                PropertiesButton.Commanding += PropertiesButton_Commanding;
            }

            UpFileButton = this.Find("IDC_UpFileButton", true) as Talretec.Controls.Widgets.Button;
            if (UpFileButton != null)
            {
                UpFileButton.Commanding += UpFileButton_Commanding;
            }

            DownFileButton = this.Find("IDC_DownFileButton", true) as Talretec.Controls.Widgets.Button;
            if (DownFileButton != null)
            {
                DownFileButton.Commanding += DownFileButton_Commanding;
            }

            // The layout's OK button doubles as the convert button; only its enabled state is
            // driven here, while pressing it reaches OnOK through the base dialog.
            ConvertButton = this.Find("IDC_Ok", true) as Talretec.Controls.Widgets.DialogButton;

            OpenFileContextButton = new Talretec.Controls.Widgets.Button(Engine);
            if (OpenFileContextButton != null)
            {
                OpenFileContextButton.Caption = HpdfApp.StringManager.GetString("IDS_OpenFile");
                OpenFileContextButton.Commanding += OpenFileContextButton_Commanding;
            }

            UpFileContextButton = new Talretec.Controls.Widgets.Button(Engine);
            if (UpFileContextButton != null)
            {
                // Captions are copied from the dialog buttons found above, so those lookups must
                // have succeeded before this point.
                UpFileContextButton.Caption = UpFileButton.Caption;
                UpFileContextButton.Commanding += UpFileButton_Commanding;
            }

            DownFileContextButton = new Talretec.Controls.Widgets.Button(Engine);
            if (DownFileContextButton != null)
            {
                DownFileContextButton.Caption = DownFileButton.Caption;
                DownFileContextButton.Commanding += DownFileButton_Commanding;
            }

            RemoveFileContextButton = new Talretec.Controls.Widgets.Button(Engine);
            if (RemoveFileContextButton != null)
            {
                RemoveFileContextButton.Caption = RemoveFileButton.Caption;
                RemoveFileContextButton.Commanding += RemoveFileButton_Commanding;
            }

            PropertiesContextButton = new Talretec.Controls.Widgets.Button(Engine);
            if (PropertiesContextButton != null)
            {
                PropertiesContextButton.Caption = PropertiesButton.Caption;
                PropertiesContextButton.Commanding += PropertiesButton_Commanding;
            }

            ContextSeparator1 = new Talretec.Controls.Widgets.Separator(Engine);
            ContextSeparator2 = new Talretec.Controls.Widgets.Separator(Engine);

            // Menu order is open, remove, separator, up, down, separator, properties; the menu is
            // only opened from the right-click handler.
            FileListContextMenu = new Talretec.Controls.Views.ContextMenu(Engine);
            if (FileListContextMenu != null)
            {
                FileListContextMenu.Add(OpenFileContextButton);
                FileListContextMenu.Add(RemoveFileContextButton);
                FileListContextMenu.Add(ContextSeparator1);
                FileListContextMenu.Add(UpFileContextButton);
                FileListContextMenu.Add(DownFileContextButton);
                FileListContextMenu.Add(ContextSeparator2);
                FileListContextMenu.Add(PropertiesContextButton);
            }
        }

        /// <summary>
        /// 다이얼로그 위젯이 초기화 / 로드되었을 때 호출되는 함수
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Each preset entry goes through the property-based AddSource, so extension,
            // existence, size limit and page count are checked for it too.
            foreach (HpdfProperties properties in SourcePropertiesList)
            {
                AddSource(properties);
            }
        }


        /// <summary>
        /// 화면을 갱신합니다.
        /// </summary>
        public override void Update(int flag)
        {
            // Skipped while hidden, for example after OnOK hides the dialog before running the
            // conversion.
            if (Visibility != Talretec.Controls.AttrType.Visibility.Visible)
            {
                return;
            }

            // Keeps at least one item selected whenever the list is non-empty, so the
            // selection-based buttons have a target.
            if (FileList.ItemsCount > 0 && FileList.SelectedIndexes.Count == 0)
            {
                FileList.SelectedIndex = 0;
            }

            if (FileList != null && FileList.ItemsCount > 0)
            {
                ConvertButton.IsEnabled = true;
            }
            else
            {
                ConvertButton.IsEnabled = false;
            }

            if (FileList.SelectedIndexes.Count > 0)
            {
                RemoveFileButton.IsEnabled = true;
                PropertiesButton.IsEnabled = true;

                // Up is possible unless the selection is exactly the top block: with 5 items and
                // selection {0,1}, indexes 0 and 1 are both selected and Up is disabled; with
                // {0,2}, index 1 is unselected and Up is enabled.
                bool isExistsIndex = false;
                for (int i = 0; i < FileList.SelectedIndexes.Count; i++)
                {
                    if (!FileList.SelectedIndexes.Contains(i))
                    {
                        isExistsIndex = true;
                    }
                }

                UpFileButton.IsEnabled = isExistsIndex;
                UpFileContextButton.IsEnabled = isExistsIndex;

                isExistsIndex = false;
                // Mirror check for Down over the bottom block: with 5 items and selection {3,4},
                // the loop visits 4 and 3, finds both selected and disables Down.
                for (int i = FileList.ItemsCount - 1; i >= FileList.ItemsCount - FileList.SelectedIndexes.Count; i--)
                {
                    if (!FileList.SelectedIndexes.Contains(i))
                    {
                        isExistsIndex = true;
                    }
                }

                DownFileButton.IsEnabled = isExistsIndex;
                DownFileContextButton.IsEnabled = isExistsIndex;
            }

            // With an empty list the dialog buttons are disabled; the context-menu copies are left
            // as they are, since that menu only opens when something is selected.
            if (FileList.ItemsCount == 0)
            {
                RemoveFileButton.IsEnabled = false;
                PropertiesButton.IsEnabled = false;

                UpFileButton.IsEnabled = false;
                DownFileButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// 확인 버튼(또는 Enter키)에 대한 커맨드 처리 함수
        /// </summary>
        protected override void OnOK()
        {
            // The actor run is requested before the folder prompt, so it happens even when the
            // user then cancels.
            HpdfApp.ActorManager.Run("PdfToFile");

            //저장 폴더 선택 다이얼로그
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.Description = HpdfApp.StringManager.GetString("IDS_SaveLocation");

            // Starts the folder browser at the last confirmed folder, or the Personal folder on
            // first use.
            dialog.SelectedPath = DefaultSaveLocation;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DefaultSaveLocation = dialog.SelectedPath;
            }
            else
            {
                // Cancelling the folder dialog leaves this dialog open with its list unchanged.
                return;
            }

            // 다이얼로그 감춤
            this.Hide();

            // The progress dialog receives the properties in current list order, which reflects
            // any moves the user made; it is disposed once its modal loop ends.
            using (HpdfPdfToFileProgressDlg progressDlg = new HpdfPdfToFileProgressDlg(Engine))
            {
                progressDlg.SaveLocation = DefaultSaveLocation;
                foreach (Talretec.Controls.Data item in FileList.ItemsSource)
                {
                    HpdfProperties properties = item.Tag as HpdfProperties;
                    if (properties != null)
                    {
                        progressDlg.SourcePropertiesList.Add(properties);
                    }
                }

                progressDlg.ShowDialog();
            }

            // Closes this dialog after the conversion run returns, whatever its result.
            this.Close();
        }

        /// <summary>
        /// 마우스 우클릭 시 처리 함수
        /// </summary>
        private void NativeList_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the menu only when at least one item is selected and no other context menu is
            // already open.
            if (FileList.SelectedIndexes.Count > 0 && !HpdfApp.ContextMenuManager.IsOpenedContextMenu(false))
            {
                HpdfApp.ContextMenuManager.Open(FileListContextMenu);
            }
        }

        /// <summary>
        /// 파일 리스트 더블클릭 시 처리 함수
        /// </summary>
        private void FileList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click and the properties button share one path, which edits all selected
            // items, not only the clicked one.
            ShowPropertiesDialogForSelected();
        }

        /// <summary>
        /// 속성 버튼 클릭 시 처리 함수
        /// </summary>
        private void PropertiesButton_Commanding(object sender, EventArgs e)
        {
            ShowPropertiesDialogForSelected();
        }

        /// <summary>
        /// 파일리스트 변경 시 처리 함수
        /// </summary>
        private void FileList_Commanding(object sender, EventArgs e)
        {
            // Any command from the list, such as a selection change, triggers a recomputation of
            // the button states.
            this.Update();
        }

        /// <summary>
        /// 리스트에 파일 Drop 시 처리 함수
        /// </summary>
        void NativeList_PreviewDrop(object sender, DragEventArgs e)
        {
            // Only file-system drops yield a string array; other drag data is ignored, but window
            // reactivation and focus still happen.
            string[] fileNames = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileNames != null)
            {
                AddSources(fileNames);
            }

            // Restores activation to the frame window and focus to this dialog, which can be lost
            // while dragging from another application.
            HpdfApp.FrameManager.ActivateEnabledWindow(AppFrame.FrameWindow);
            this.Focus();
        }

        /// <summary>
        /// 아래로 버튼 클릭 시 처리 함수
        /// </summary>
        private void DownFileButton_Commanding(object sender, EventArgs e)
        {
            MoveSelected(false);
        }

        /// <summary>
        /// 위로 버튼 클릭 시 처리 함수
        /// </summary>
        private void UpFileButton_Commanding(object sender, EventArgs e)
        {
            MoveSelected(true);
        }

        /// <summary>
        /// Delete 버튼 클릭 시 처리 함수
        /// </summary>
        private void RemoveFileButton_Commanding(object sender, EventArgs e)
        {
            RemoveSelectedSources();
        }

        /// <summary>
        /// 추가 버튼 클릭 시 처리 함수
        /// </summary>
        private void AddFileButton_Commanding(object sender, EventArgs e)
        {
            HpdfApp.ActorManager.Run("PdfToFileDlgAdd");
            ShowOpenFileDialog();
        }

        /// <summary>
        /// 파일 열기 클릭 시 처리 함수
        /// </summary>
        private void OpenFileContextButton_Commanding(object sender, EventArgs e)
        {
            // Collects the original local paths of every selected item and starts them in one
            // call; nothing is started if no item carries properties.
            List<string> paths = new List<string>();

            foreach (Talretec.Controls.Data item in FileList.SelectedItems)
            {
                HpdfProperties properties = item.Tag as HpdfProperties;
                if (properties != null)
                {
                    paths.Add(properties.LocalPath);
                }
            }

            if (paths.Count != 0)
            {
                HpdfProcess.Start(paths);
            }
        }

        /// <summary>
        /// 다이얼로그 열기 
        /// </summary>
        /// <returns>파일이 추가되면 True, 아니면 False</returns>
        public bool ShowOpenFileDialog()
        {
            // Multiselect lets several PDFs be added in one pass; the frame's native window is the
            // owner so the dialog stays modal to it.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = HpdfApp.StringManager.GetString("IDS_OpenDlg");
            dialog.Multiselect = true;

            dialog.Filter = HpdfApp.StringManager.GetString("IDS_Filter_PDF");
            bool? isOK = dialog.ShowDialog(AppFrame.NativeWindow);

            // A null result is treated like cancel, returning false without touching the list.
            if (isOK == false || !isOK.HasValue)
            {
                return false;
            }

            if (dialog.FileNames == null || dialog.FileNames.Length == 0)
            {
                return false;
            }

            AddSources(dialog.FileNames);
            return true;
        }

        /// <summary>
        /// 파일 리스트 항목 추가
        /// </summary>
        private void AddSources(string[] fileNames)
        {
            // Each file is tried independently, so one rejection does not stop the rest from being
            // added.
            List<string> failedFileNames = new List<string>();

            bool isAdded;
            foreach (string filePath in fileNames)
            {
                isAdded = AddSource(filePath);
                if (!isAdded)
                {
                    failedFileNames.Add(filePath);
                }
            }

            // Rejected files are reported together in one list dialog, each with a failure icon,
            // rather than one message per file.
            if (failedFileNames.Count > 0)
            {
                using (HpdfListMessageDialog dlg = new HpdfListMessageDialog(HpdfApp.ControlEngine))
                {
                    dlg.Title = Caption;
                    dlg.Message = HpdfApp.StringManager.GetString("IDS_ObjectFileMsg");

                    foreach (string fileName in failedFileNames)
                    {
                        Talretec.Controls.Data item = new Talretec.Controls.Data();
                        item.Caption = fileName;
                        item.Image = HpdfApp.ImageManager.GetImage("convert_fail.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                        dlg.DataList.Add(item);
                    }

                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 파일리스트에 파일 추가
        /// </summary>
        private bool AddSource(String filePath, string password = "", string range = "")
        {
            // Builds fresh properties for a path: FilePath and LocalPath are the same path, and
            // the password and range default to empty, which the description treats as the whole
            // document.
            var properties = new HpdfProperties();
            properties.FilePath = filePath;
            properties.LocalPath = filePath;
            properties.Password = password;
            properties.Range = range;

            // The constructor's docx argument is immediately replaced by DefaultFormat.
            properties.PdfToXProp = new PdfToXProperties(PdfToX.Format.docx);
            properties.PdfToXProp.Format = DefaultFormat;
            return AddSource(properties);
        }

        /// <summary>
        /// 파일리스트에 파일 추가
        /// </summary>
        private bool AddSource(HpdfProperties properties)
        {
            // The lowercase comparison accepts .PDF as well; .tmp files are let through alongside
            // .pdf.
            string extension = System.IO.Path.GetExtension(properties.LocalPath).ToLower();

            //.pdf 파일만 처리
            if (extension != ".pdf" && extension != ".tmp")
            {
                return false;
            }

            System.IO.FileInfo fileInfo = null;

            // A missing file is turned into an exception so it shares the catch path with invalid
            // paths and access errors, all returning false.
            try
            {
                fileInfo = new System.IO.FileInfo(properties.LocalPath);

                if (!fileInfo.Exists)
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (fileInfo != null)
            {
                properties.FileSize = fileInfo.Length;
            }

            // Sums the sizes of every listed item plus the new one; for example 300 MB listed plus
            // a 150 MB file gives 450 MB, over the 400 MB cap, so the file is rejected while the
            // list is kept.
            long totalMemory = 0;
            HpdfProperties propertiesTmp;

            foreach (Talretec.Controls.Data item in FileList.ItemsSource)
            {
                propertiesTmp = item.Tag as HpdfProperties;
                if (propertiesTmp != null)
                {
                    totalMemory += propertiesTmp.FileSize;
                }
            }

            totalMemory += properties.FileSize;
            if (totalMemory > MaxMemoryByte)
            {
                return false;
            }

            properties.FileType = DocInfoHelper.GetFileType(properties.LocalPath);

            // The pre-decrement allows five attempts (retryCnt 4 down to 0); on the sixth pass it
            // reaches -1 and the warning is shown. A zero page count retries, and each password
            // prompt also uses one attempt.
            int retryCnt = 5;
            int pageCounts = 0;

            while (pageCounts == 0)
            {
                if (--retryCnt < 0)
                {
                    string errorMsg = string.Format(HpdfApp.StringManager.GetFormatString("IDS_READ_FILE_ERROR", Talretec.Controls.ContainerType.Application), properties.UserFileName);
                    HpdfApp.Framework.WarningMessage(errorMsg);
                    return false;
                }

                try
                {
                    pageCounts = AppFrame.MergerProxy.GetTotalPageCount(properties.LocalPath, properties.Password);
                }
                catch (HpdfPasswordException)
                {
                    // The wrong-password warning appears only when a password was already tried,
                    // so the first prompt for a protected file shows no error.
                    bool displayWrongMsg = !string.IsNullOrEmpty(properties.Password);

                    if (displayWrongMsg)
                    {
                        HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_Protect_Not_Valid"));
                    }

                    using (HpdfDocPasswordDlg dlg = new HpdfDocPasswordDlg(Engine))
                    {
                        dlg.PasswordLabelText = HpdfApp.StringManager.GetString("IDS_PermissionPassword");
                        dlg.Description = HpdfApp.StringManager.GetString("IDS_InputPermissionPassword");
                        dlg.Caption = properties.UserFileName;
                        bool? isOk = dlg.ShowDialog();

                        // An accepted password is stored on the properties and the loop retries
                        // the page count with it; cancelling rejects the file.
                        if (isOk == true)
                        {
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
                    return false;
                }
            }

            properties.TotalPagesCount = pageCounts;

            //pdf to x Images
            Talretec.Controls.Image image = GetConversionIconImage(properties);

            //description
            HighlightItem descWidget = new HighlightItem(Engine);
            // Passed by ref because GetDescriptionWidget may dispose the widget and set the
            // variable to null, in which case the item gets no description.
            GetDescriptionWidget(properties, ref descWidget);

            // The item's Tag carries the properties object itself, so later edits to it are seen
            // by the convert, open and properties actions.
            ToolTipData data = new ToolTipData();
            data.Image = image;
            data.Caption = properties.UserFileName;
            data.Desc = descWidget;
            data.Tag = properties;
            data.ToolTip = properties.UserFileDirectory;

            FileList.AddItem(data);

            // Called per added file, so the convert and move buttons update as each file lands.
            this.Update();

            return true;
        }

        /// <summary>
        /// 포맷에 따른 아이콘 이미지 가져오기
        /// </summary>
        private Talretec.Controls.Image GetConversionIconImage(HpdfProperties properties)
        {
            Talretec.Controls.Image image = null;

            // Pairs of related formats share an icon, the image formats share one, and any other
            // format falls back to the docx icon.
            switch (properties.PdfToXProp.Format)
            {
                case PdfToX.Format.hwp:
                case PdfToX.Format.hwpx:
                    image = HpdfApp.ImageManager.GetImage("lg_pdftohwpdlg.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                    break;
                case PdfToX.Format.docx:
                case PdfToX.Format.rtf:
                    image = HpdfApp.ImageManager.GetImage("lg_pdftodocxdlg.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                    break;
                case PdfToX.Format.show:
                case PdfToX.Format.pptx:
                    image = HpdfApp.ImageManager.GetImage("lg_pdftopptxdlg.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                    break;
                case PdfToX.Format.cell:
                case PdfToX.Format.xlsx:
                    image = HpdfApp.ImageManager.GetImage("lg_pdftoxlsxdlg.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                    break;
                case PdfToX.Format.bmp:
                case PdfToX.Format.jpeg:
                case PdfToX.Format.png:
                case PdfToX.Format.tiff:
                case PdfToX.Format.gif:
                    image = HpdfApp.ImageManager.GetImage("lg_pdftoimagedlg.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                    break;
                default:
                    image = HpdfApp.ImageManager.GetImage("lg_pdftodocxdlg.png", Talretec.Controls.Manager.ImageCategory.Dialog);
                    break;
            }

            return image;
        }

        /// <summary>
        /// 파일 리스트에 표시용 description widget
        /// </summary>
        private void GetDescriptionWidget(HpdfProperties properties, ref HighlightItem descWidget)
        {
            // Returns early on a null widget; the extension check below can also dispose it and
            // null the caller's reference.
            if (descWidget == null)
            {
                return;
            }

            string extension = System.IO.Path.GetExtension(properties.LocalPath).ToLower();

            //.pdf 파일만 처리
            if (extension != ".pdf" && extension != ".tmp")
            {
                descWidget.Dispose();
                descWidget = null;
                return;
            }

            string expressionAll = string.Empty;
            string expression = string.Empty;
            string sizeExpression = string.Empty;

            // An empty range means the whole document and fills Expression3; a custom range fills
            // Expression2 instead, so one of the two is always empty.
            bool isRangeAll = properties.Range == "";
            if (isRangeAll)
            {
                expressionAll += HpdfApp.StringManager.GetString("IDS_Range");
                expressionAll += ": ";
                expressionAll += HpdfApp.StringManager.GetString("IDS_AllDocArea");
            }
            else
            {
                expression += HpdfApp.StringManager.GetString("IDS_Range");
                expression += ": ";
                expression += properties.Range;
            }

            // Builds a line such as the page count, a space and the localized page word, then a
            // comma and the display file size when one is available.
            if (properties.TotalPagesCount > 0)
            {
                sizeExpression += properties.TotalPagesCount.ToString();
                sizeExpression += " ";
                sizeExpression += HpdfApp.StringManager.GetString("IDS_Page");
            }


            if (!String.IsNullOrEmpty(properties.UserFileSize))
            {
                sizeExpression += ", ";
                sizeExpression += properties.UserFileSize;
            }

            descWidget.Expression2 = expression;
            descWidget.Expression3 = expressionAll;
            descWidget.Description = sizeExpression;
        }


        /// <summary>
        /// 속성 다이얼로그
        /// </summary>
        private void ShowPropertiesDialogForSelected()
        {
            // Does nothing without a selection; otherwise all selected items are edited together
            // in one dialog.
            if (FileList.SelectedIndexes.Count == 0)
            {
                return;
            }

            // The dialog receives the same HpdfProperties objects held in the item tags, in
            // SelectedItems order.
            using (HpdfPdfToFilePropertiesDlg dlg = new HpdfPdfToFilePropertiesDlg(Engine))
            {
                HpdfProperties properties;
                foreach (Talretec.Controls.Data item in FileList.SelectedItems)
                {
                    properties = item.Tag as HpdfProperties;
                    if (properties != null)
                    {
                        dlg.PropertiesList.Add(properties);
                    }
                }


                bool? isOk = dlg.ShowDialog();
                if (isOk == true)
                {
                    // On OK, results are written back by position, so the i-th entry of the
                    // dialog's list goes to the i-th selected item, refreshing its icon and
                    // description.
                    for (int i = 0; i < FileList.SelectedItems.Count; i++)
                    {
                        FileList.SelectedItems[i].Tag = dlg.PropertiesList[i];
                        FileList.SelectedItems[i].Image = GetConversionIconImage(dlg.PropertiesList[i]);

                        HighlightItem widget = FileList.SelectedItems[i].Desc as HighlightItem;
                        if (widget != null)
                        {
                            GetDescriptionWidget(dlg.PropertiesList[i], ref widget);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 리스트에 선택된 항목 이동
        /// </summary>
        /// <param name="isDirectionUp">위로 이동</param>
        private void MoveSelected(bool isDirectionUp)
        {
            if (FileList.SelectedIndexes.Count == 0)
            {
                return;
            }

            //이동된 항목
            List<int> movedIndexes = new List<int>();

            //이동-루프를 순방향으로 수행할지, 역방향으로 수행할지를 결정: 루프 시작 시 지정된 방향에 인접한 항목도 이동되어서 겹치는 경우가 발생하므로 미리 확인-대응
            List<int> selectedIndexes =
                isDirectionUp
                ? new List<int>(FileList.SelectedIndexes)
                : new List<int>(FileList.SelectedIndexes.Reverse());

            for (int i = 0; i < selectedIndexes.Count; i++)
            {
                int selectedIndex = selectedIndexes[i];

                int newIndex;
                if (isDirectionUp)
                {
                    // Clamped at the list ends: an item at the top or bottom keeps its index.
                    newIndex = Math.Max(selectedIndex - 1, 0);
                }
                else
                {
                    newIndex = Math.Min(selectedIndex + 1, FileList.ItemsCount - 1);
                }

                // If the target slot was already claimed in this pass, the item stays put; moving
                // {0,1} up gives newIndex 0 for both, so item 1 stays at 1 and the block stays
                // together.
                if (movedIndexes.Contains(newIndex))
                {
                    newIndex = selectedIndex;
                }

                movedIndexes.Add(newIndex);

                if (newIndex != selectedIndex)
                {
                    Talretec.Controls.Data item = FileList.GetItemAt(selectedIndex);

                    // Up inserts a copy before the old position, which shifts the original one
                    // down, so it is removed at selectedIndex + 1; with A,B,C,D and B moving up
                    // this gives B,A,B,C,D and then B,A,C,D.
                    if (isDirectionUp)
                    {
                        FileList.InsertItem(newIndex, item);
                        FileList.RemoveItemAt(selectedIndex + 1);
                    }
                    else
                    {
                        // Down inserts after the neighbour, leaving the original index unchanged
                        // for removal: A,B,C,D with B moving down gives A,B,C,B,D and then
                        // A,C,B,D.
                        FileList.InsertItem(newIndex + 1, item);
                        FileList.RemoveItemAt(selectedIndex);
                    }
                }
            }

            // Reselects the items at their new positions so repeated moves keep acting on the same
            // items.
            FileList.SelectedIndexes = movedIndexes;
            this.Update();
        }

        /// <summary>
        /// 리스트 항목 삭제 처리
        /// </summary>
        private void RemoveSelectedSources()
        {
            if (FileList.SelectedIndexes.Count == 0)
            {
                return;
            }

            int selectedIndex = 0;
            // Removal runs from the back so the indexes still to be removed keep pointing at the
            // same items.
            foreach (int index in FileList.SelectedIndexes.Reverse())
            {
                FileList.RemoveItemAt(index);
                // Ends up holding the last index removed; with 5 items and selection {1,3}, index
                // 3 then 1 are removed and the item now at 1 in the remaining 3 is selected.
                selectedIndex = index;
            }

            if (FileList.ItemsCount > 0)
            {
                // Clamped into the new range so removing the last items selects the new last item.
                selectedIndex = Math.Max(selectedIndex, 0);
                selectedIndex = Math.Min(selectedIndex, FileList.ItemsCount - 1);
                FileList.SelectedIndex = selectedIndex;
            }

            this.Update();
        }
    }
}
