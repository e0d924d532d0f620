/*
 * Lets the user build an ordered list of PDF files, each with its own password and page range, and
 * passes that list to HpdfMergeProgressDialog when OK is pressed. OnInitDialog looks up the layout
 * controls and wires the toolbar buttons and drag-and-drop. It also builds a context menu whose
 * buttons reuse the toolbar handlers. Every way of adding a file (the preset SourcePropertiesList
 * in OnLoaded, the open-file dialog, a drop) ends in AddSource(HpdfProperties), which validates
 * the file and stores its properties in the list item's Tag. Later methods read Tag back to
 * reorder, edit, open or merge, and then call Update to refresh which buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hpdf.Controls;
using Hpdf.Util;
using HpdfAppModule;
using Microsoft.Win32;

namespace Hpdf.Dialogs
{
    public partial class HpdfMergeDialog : ParameterSetDlg
    {
        /// <summary>
        /// Cap on the summed FileSize of all listed files: 1024 * 1024 * 400 = 419,430,400 bytes.
        /// AddSource compares against it with a strict greater-than, so a total of exactly this
        /// size is still accepted.
        /// </summary>
        private const Int64 MaxMemoryByte = 1024 * 1024 * 400;

        /// <summary>
        /// Re-read from HpdfApp.Instance.Current on every access rather than cached. It supplies
        /// the MergerProxy used for page counting, the owner window of the open-file dialog, and
        /// the window reactivated after a drop.
        /// </summary>
        private HpdfFrame AppFrame { get { return HpdfApp.Instance.Current; } }

        #region members
        /// <summary>
        /// Filled by the caller before the dialog loads; OnLoaded runs each entry through
        /// AddSource. It is not updated afterwards: the merge and every list operation work on the
        /// Tag of the FileList items instead.
        /// </summary>
        public List<HpdfProperties> SourcePropertiesList;
        #endregion

        #region controls
        private List    FileList;
        private Button  AddFileButton;
        private Button  RemoveFileButton;
        private Button  PropertiesButton;
        private Button  UpFileButton;
        private Button  DownFileButton;
        private Button  MergeButton;

        private Button      OpenFileContextButton;
        private Button      UpFileContextButton;
        private Button      DownFileContextButton;
        private Button      RemoveFileContextButton;
        private Button      PropertiesContextButton;
        private Separator   ContextSeparator1;
        private Separator   ContextSeparator2;
        private ContextMenu FileListContextMenu;
        #endregion

        #region constructor & destructor
        public enum ItemId
        {
            None = -1,
        }

        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// The layout file name passed to base supplies the controls that OnInitDialog looks up by
        /// id. The list is created here so a caller can fill it before showing the dialog.
        /// </summary>
        public HpdfMergeDialog(Talretec.Controls.Engine engine)
            : base(engine, "hpdf_merge_dlg.xml")
        {

            SourcePropertiesList = new List<HpdfProperties>();
        }

        private bool disposed = false;

        /// <summary>
        /// The disposed flag makes repeat calls do nothing. The list is cleared and the native
        /// handlers unhooked only on the managed path, while base.Dispose runs on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (SourcePropertiesList != null)
                    SourcePropertiesList.Clear();

                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Detaches exactly the two handlers that OnInitDialog attached to the native ListImpl
        /// behind FileList.
        /// </summary>
        private void UnregisterEvent()
        {
            var fileList = FileList.GetNativeImpl() as ListImpl;
            if (fileList != null)
            {
                fileList.PreviewDrop -= NativeList_PreviewDrop;
                fileList.PreviewMouseRightButtonUp -= NativeList_PreviewMouseRightButtonUp;
            }
        }

        #endregion

        /// <summary>
        /// The toolbar buttons must be looked up before the context-menu buttons are built, because
        /// those copy their captions and reuse the same Commanding handlers. As a result, a toolbar
        /// click and the matching menu entry run identical code.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // 파일 목록
            FileList = Find("IDC_FileList") as List;
            if (FileList != null)
            {
                FileList.SetNoList(HpdfApp.StringManager.GetString("IDS_AddFilesDesc"));
                FileList.Commanding += FileList_Commanding;
                FileList.ItemDoubleClick += new MouseButtonEventHandler(FileList_ItemDoubleClick);

                //for Drag & Drop
                ListImpl fileList = FileList.GetNativeImpl() as ListImpl;
                if (fileList != null)
                {
                    // The native list only receives drop events once AllowDrop is set. PreviewDrop
                    // then hands the dropped paths to AddSources.
                    fileList.AllowDrop = true;
                    fileList.PreviewDrop += new DragEventHandler(NativeList_PreviewDrop);
                    fileList.PreviewMouseRightButtonUp += NativeList_PreviewMouseRightButtonUp;
                }
            }

            // 추가
            AddFileButton = Find("IDC_AddButton") as Button;
            if (AddFileButton != null)
                AddFileButton.Commanding += new EventHandler(AddFileButton_Commanding);

            // 제거
            RemoveFileButton = Find("IDC_RemoveButton") as Button;
            if (RemoveFileButton != null)
                RemoveFileButton.Commanding += new EventHandler(RemoveFileButton_Commanding);

            // 속성
            PropertiesButton = Find("IDC_PropertiesButton") as Button;
            if (PropertiesButton != null)
                PropertiesButton.Commanding += PropertiesButton_Commanding;

            // 위로
            UpFileButton = Find("IDC_UpFileButton") as Button;
            if (UpFileButton != null)
                UpFileButton.Commanding += UpFileButton_Commanding;

            // 아래로
            DownFileButton = Find("IDC_DownFileButton") as Button;
            if (DownFileButton != null)
                DownFileButton.Commanding += DownFileButton_Commanding;

            // 확인
            MergeButton = Find("IDC_Ok") as DialogButton;


            // context menu init
            OpenFileContextButton = new Button(Engine);
            if (OpenFileContextButton != null)
            {
                OpenFileContextButton.Caption = HpdfApp.StringManager.GetString("IDS_OpenFile");
                OpenFileContextButton.Commanding += OpenFileContextButton_Commanding;
            }

            UpFileContextButton = new Button(Engine);
            if (UpFileContextButton != null)
            {
                // Copies the caption from the toolbar button found above, so this reads
                // UpFileButton without a null check, unlike the guarded lookup.
                UpFileContextButton.Caption = UpFileButton.Caption;
                UpFileContextButton.Commanding += UpFileButton_Commanding;
            }

            DownFileContextButton = new Button(Engine);
            if (DownFileContextButton != null)
            {
                DownFileContextButton.Caption = DownFileButton.Caption;
                DownFileContextButton.Commanding += DownFileButton_Commanding;
            }

            RemoveFileContextButton = new Button(Engine);
            if (RemoveFileContextButton != null)
            {
                RemoveFileContextButton.Caption = RemoveFileButton.Caption;
                RemoveFileContextButton.Commanding += RemoveFileButton_Commanding;
            }

            PropertiesContextButton = new Button(Engine);
            if (PropertiesContextButton != null)
            {
                PropertiesContextButton.Caption = PropertiesButton.Caption;
                PropertiesContextButton.Commanding += PropertiesButton_Commanding;
            }

            ContextSeparator1 = new Separator(Engine);
            ContextSeparator2 = new Separator(Engine);

            // Menu order is Open, Remove, separator, Up, Down, separator, Properties.
            FileListContextMenu = new ContextMenu(Engine);
            if(FileListContextMenu != null)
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
        /// Preset entries go through the same checks as user-added files (extension, existence,
        /// size cap, readable page count). AddSource's result is ignored here, so a rejected preset
        /// is simply left out without the failure report that AddSources shows.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            foreach (HpdfProperties properties in SourcePropertiesList)
            {
                AddSource(properties);
            }
        }

        /// <summary>
        /// Recomputes the enabled state of the Merge, Remove, Properties, Up and Down buttons from
        /// the current item count and selection. The flag argument is not read, and nothing happens
        /// while the dialog is not visible.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Visible)
                return;

            // Auto-selects the first item whenever items exist but none is selected, so the
            // selection-based checks below always see at least one index when the list is
            // non-empty.
            if (FileList.ItemsCount > 0 && FileList.SelectedIndexes.Count == 0)
                FileList.SelectedIndex = 0;

            if (FileList != null && FileList.ItemsCount > 0)
                MergeButton.IsEnabled = true;
            else
                MergeButton.IsEnabled = false;

            if (FileList.SelectedIndexes.Count > 0)
            {
                RemoveFileButton.IsEnabled = true;
                PropertiesButton.IsEnabled = true;

                // check top boundary
                bool haveTopSpace = false;
                // With k items selected, moving up is possible if any of the first k positions is
                // unselected. Example: 5 items, selection {0,1} fills positions 0 and 1, so Up is
                // disabled; selection {0,2} leaves position 1 free, so Up is enabled.
                for (int i = 0; i < FileList.SelectedIndexes.Count; i++)
                {
                    if (FileList.SelectedIndexes.Contains(i) == false)
                        haveTopSpace = true;
                }
                UpFileButton.IsEnabled = haveTopSpace;
                UpFileContextButton.IsEnabled = haveTopSpace;

                // check bottom boundary
                bool haveBottomSpace = false;
                // Mirror of the top check over the last k positions. Example: 5 items, selection
                // {3,4} covers positions 4 and 3, so Down is disabled; selection {2,4} leaves
                // position 3 free, so Down is enabled.
                for (int i = FileList.ItemsCount - 1; i >= FileList.ItemsCount - FileList.SelectedIndexes.Count; i--)
                {
                    if (FileList.SelectedIndexes.Contains(i) == false)
                        haveBottomSpace = true;
                }
                DownFileButton.IsEnabled = haveBottomSpace;
                DownFileContextButton.IsEnabled = haveBottomSpace;

            }

            // Only the toolbar buttons are reset here. The context menu is opened only while a
            // selection exists.
            if (FileList.ItemsCount == 0)
            {
                RemoveFileButton.IsEnabled = false;
                PropertiesButton.IsEnabled = false;

                UpFileButton.IsEnabled = false;
                DownFileButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// If any listed file carries a password, the IDS_MSG_MergeSecuriyRemoved warning is shown,
        /// and anything but OK leaves the dialog open. An empty temp path also keeps the dialog
        /// open. Otherwise the dialog hides, runs the progress dialog modally, and then closes
        /// whatever that dialog returned.
        /// </summary>
        protected override void OnOK()
        {
            // 문서보안 암호가 있으면 경고 메시지가 뜬다.
            HpdfApp.ActorManager.Run("MergePdf");
            if (HasPassword())
            {
                string warningStr = HpdfApp.StringManager.GetString("IDS_MSG_MergeSecuriyRemoved");
                if (HpdfApp.Framework.WarningMessage(warningStr, string.Empty, MessageButtons.OKCancel) != DialogResult.OK)
                    return;
            }

            var outFilePath = HpdfPathUtil.GetTempFilePath();
            if (string.IsNullOrEmpty(outFilePath))
            {
                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_FileReadError"));
                return;
            }

            Hide();
            using (HpdfMergeProgressDialog mergeProgressDlg = new HpdfMergeProgressDialog(Engine))
            {
                // 진행 다이얼로그에게 데이터 전달.
                mergeProgressDlg.OutPath = outFilePath;
                // Reads the list items in their displayed order, so reordering and property edits
                // made in this dialog determine the merge input and order.
                foreach (Data selectedData in FileList.ItemsSource)
                {
                    HpdfProperties selectedProperties = selectedData.Tag as HpdfProperties;
                    if (selectedProperties != null)
                        mergeProgressDlg.SourcePropertiesList.Add(selectedProperties);
                }

                mergeProgressDlg.ShowDialog();//progress dialog show
            }

            Close();
        }

        #region eventhandler

        /// <summary>
        /// Opens the context menu only when something is selected and ContextMenuManager reports no
        /// menu already open.
        /// </summary>
        void NativeList_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (FileList.SelectedIndexes.Count > 0 && !HpdfApp.ContextMenuManager.IsOpenedContextMenu(false))
            {
                HpdfApp.ContextMenuManager.Open(FileListContextMenu);
            }
        }

        private void FileList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShowPropertiesDialogForSelected();
        }

        private void PropertiesButton_Commanding(object sender, EventArgs e)
        {
            ShowPropertiesDialogForSelected();
        }

        private void FileList_Commanding(object sender, EventArgs e)
        {
            Update(-1);
        }
        #endregion

        #region Drag&Drop
        /// <summary>
        /// GetData with FileDrop yields a string array of paths, or null for drags that carry no
        /// files, in which case nothing is added. Afterwards the main frame window is reactivated
        /// and focus is returned to this dialog.
        /// </summary>
        private void NativeList_PreviewDrop(object sender, DragEventArgs e)
        {
            //Drop 목록만들어서 넘겨준다.
            string[] fileNames = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileNames != null)
                AddSources(fileNames);

            // 메인창이 비활성 상태일 경우 메인창 활성화
            HpdfApp.FrameManager.ActivateEnabledWindow(AppFrame.FrameWindow);
            // 다른 창 활성화 되었을때 방지
            this.Focus();
        }
        #endregion

        #region Buttons(Right)

        private void DownFileButton_Commanding(object sender, EventArgs e)
        {
            MoveSelected(false);
        }

        private void UpFileButton_Commanding(object sender, EventArgs e)
        {
            MoveSelected(true);
        }

        private void RemoveFileButton_Commanding(object sender, EventArgs e)
        {
            RemoveSelectedSources();
        }

        private void AddFileButton_Commanding(object sender, EventArgs e)
        {
            // Runs the MergePdfDlgAddFile actor before the open-file dialog is shown.
            HpdfApp.ActorManager.Run("MergePdfDlgAddFile");
            ShowOpenFileDialog();
        }

        /// <summary>
        /// Collects the LocalPath of every selected item whose Tag holds properties and passes them
        /// to HpdfProcess.Start in a single call. Nothing is started when none qualify.
        /// </summary>
        private void OpenFileContextButton_Commanding(object sender, EventArgs e)
        {
            List<string> filePaths = new List<string>();
            foreach (Data data in FileList.SelectedItems)
            {
                HpdfProperties properties = data.Tag as HpdfProperties;
                if (properties != null)
                    filePaths.Add(properties.LocalPath);
            }

            if (filePaths.Count != 0)
                HpdfProcess.Start(filePaths);
        }

        #endregion

        #region private functions
        /// <summary>
        /// Multi-select dialog owned by the frame's native window. Returns false on cancel or when
        /// no files are chosen. Returns true once AddSources has run, even if some files were
        /// rejected and reported.
        /// </summary>
        public bool ShowOpenFileDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = HpdfApp.StringManager.GetString("IDS_OpenDlg");
            dlg.Multiselect = true;
            dlg.Filter = HpdfApp.StringManager.GetString("IDS_Filter_PDF");
            bool? dialogResult = dlg.ShowDialog(AppFrame.NativeWindow);

            if (dialogResult == false || dialogResult == null)
                return false;

            if (dlg.FileNames == null || dlg.FileNames.Length == 0)
                return false;

            AddSources(dlg.FileNames);

            return true;
        }

        /// <summary>
        /// 문서 합치기에 파일을 추가
        /// </summary>
        /// <param name="fileNames">파일 경로의 리스트</param>
        private void AddSources(string[] fileNames)
        {
            // Each path is tried on its own, so one bad file does not stop the rest. All rejected
            // paths, in input order, are then listed together in one dialog, each with the
            // convert_fail.png image.
            var failsToAdd = new List<string>();

            foreach (string filePath in fileNames)
            {
                bool result = AddSource(filePath);

                if (!result)
                    failsToAdd.Add(filePath);
            }

            // 실패 파일이 있을 경우 리포트
            if (failsToAdd.Count > 0)
            {
                using (var errorReporter = new HpdfListMessageDialog(HpdfApp.ControlEngine))
                {
                    errorReporter.Title = Caption;
                    errorReporter.Message = HpdfApp.StringManager.GetString("IDS_ObjectFileMsg");
                    foreach (var failPath in failsToAdd)
                    {
                        var listData = new Talretec.Controls.Data();
                        listData.Caption = failPath;
                        listData.Image = HpdfApp.ImageManager.GetImage("convert_fail.png");

                        errorReporter.DataList.Add(listData);
                    }
                    errorReporter.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Wraps a bare path into new properties. FilePath and LocalPath get the same value, and
        /// the empty range is what GetDescriptionWidget shows as the whole document.
        /// </summary>
        private bool AddSource(string filePath, string password = "", string range = "")
        {
            HpdfProperties properties = new HpdfProperties();
            properties.FilePath = filePath;
            properties.LocalPath = filePath;
            properties.Password = password;
            properties.Range = range;

            return AddSource(properties);
        }

        /// <summary>
        /// Pipeline: extension must be .pdf or .tmp (case-insensitive), the file must exist, the
        /// running size total must stay within MaxMemoryByte, and a page count must be read,
        /// prompting for a password if needed. Only then is a list item built with the properties
        /// in its Tag, and Update is called. Any false return leaves the list unchanged.
        /// </summary>
        private bool AddSource(HpdfProperties properties)
        {
            // pdf 또는 tmp 가 아니면 추가하지 않는다.
            string extension = System.IO.Path.GetExtension(properties.LocalPath).ToLower();
            if (extension != ".pdf" && extension != ".tmp")
                return false;

            // 입력된 파일들의 총 용량을 구하기 위해 현재 파일의 부피를 구해보자.
            System.IO.FileInfo fileInfo = null;
            // A missing file is turned into an exception so that it, and a FileInfo constructor
            // failure on a malformed path, both end in the same false return.
            try
            {
                fileInfo = new System.IO.FileInfo(properties.LocalPath);
                if (fileInfo.Exists == false)
                    throw new Exception();
            }
            catch (Exception)
            {
                //실패 했다면 파일 경로의 이슈이다
                return false;
            }

            if (fileInfo != null)
                properties.FileSize = fileInfo.Length;

            // 리스트에 있는 파일 용량을 계산한다.
            long totalFileSize = 0;
            // Sums the sizes already listed plus this file. Example: 300 MB listed and a 150 MB
            // file gives 450 MB, which is over 400 MB, so the file is rejected.
            foreach (Data data in FileList.ItemsSource)
            {
                HpdfProperties property = data.Tag as HpdfProperties;
                if (property != null)
                    totalFileSize += property.FileSize;
            }
            totalFileSize += properties.FileSize;

            // 400mb 초과라면 추가하지 않는다.
            if (totalFileSize > MaxMemoryByte)
                return false;

            // 추출에 사용될 파일 타입
            properties.FileType = DocInfoHelper.GetFileType(properties.LocalPath);

            // 파일 열기까지 시도
            int remainingTries = 5;
            // 파일의 페이지 수
            int totalPagesCount = 0;
            // remainingTries is pre-decremented, so attempts run with values 4, 3, 2, 1 and 0,
            // giving five tries. The sixth pass reaches -1 and shows the read error. A zero page
            // count, a wrong password or a cancelled prompt each behave differently: zero uses up
            // a try and loops, a password exception prompts and then retries, and a cancelled
            // prompt returns false.
            while (totalPagesCount == 0)
            {
                if (--remainingTries < 0)
                {
                    string readErrorStr = string.Format(HpdfApp.StringManager.GetFormatString("IDS_READ_FILE_ERROR"), properties.UserFileName);
                    HpdfApp.Framework.WarningMessage(readErrorStr);
                    return false;
                }

                try
                {
                    totalPagesCount = AppFrame.MergerProxy.GetTotalPageCount(properties.LocalPath, properties.Password);
                }
                catch (HpdfPasswordException)
                {
                    // A non-empty password at this point, whether preset or typed in an earlier
                    // prompt, has just been refused, so the invalid-password warning is shown
                    // before prompting again.
                    if (!string.IsNullOrEmpty(properties.Password))
                        HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_Protect_Not_Valid"));

                    using (HpdfDocPasswordDlg passwordDlg = new HpdfDocPasswordDlg(Engine))
                    {
                        passwordDlg.PasswordLabelText = HpdfApp.StringManager.GetString("IDS_PermissionPassword");
                        passwordDlg.Description = HpdfApp.StringManager.GetString("IDS_InputPermissionPassword");
                        passwordDlg.Caption = properties.UserFileName;
                        bool? confirmResult = passwordDlg.ShowDialog();
                        if (confirmResult == true)
                            properties.Password = passwordDlg.Password;
                        else
                            return false;
                    }
                }
                catch (Exception)
                {
                    // Any other read failure returns false with no message here; AddSources
                    // reports it along with the other rejected paths.
                    return false;
                }
            }

            // 속성 값 등록
            properties.TotalPagesCount = totalPagesCount;

            // 리스트에 추가될 파일 아이템 생성
            Image fileItemImage = Image.CreateFromIcon(Engine, properties.LocalPath);
            HighlightItem fileItemDescriptionWidget = new HighlightItem(Engine);
            GetDescriptionWidget(properties, ref fileItemDescriptionWidget);
            ToolTipData fileItemData = new ToolTipData();
            fileItemData.Image = fileItemImage;
            fileItemData.Caption = properties.UserFileName;
            fileItemData.Desc = fileItemDescriptionWidget;
            fileItemData.Tag = properties;
            fileItemData.ToolTip = properties.UserFileDirectory;


            // 리스트에 추가
            FileList.AddItem(fileItemData);

            // Runs after every single add, so during AddSources the buttons are refreshed once per
            // accepted file.
            Update(-1);

            return true;
        }

        /// <summary>
        /// Taken by ref so that, for a non-PDF/TMP extension, the widget can be disposed and the
        /// caller's variable set to null. Example: Range "1-3", 10 pages and UserFileSize "2 MB"
        /// give Expression2 "Range: 1-3", an empty Expression3 and Description "10 Page, 2 MB",
        /// using the localized words. With an empty Range, Expression3 receives the whole-document
        /// text instead.
        /// </summary>
        private void GetDescriptionWidget(HpdfProperties properties, ref HighlightItem descWidget)
        {
            if (descWidget == null)
                return;

            string extension = System.IO.Path.GetExtension(properties.LocalPath).ToLower();
            if (extension != ".pdf" && extension != ".tmp")
            {
                descWidget.Dispose();
                descWidget = null;
                return;
            }

            string expression1 = string.Empty; // 문자색 파랑
            string expression2 = string.Empty; // 문자색 파랑
            string expression3 = string.Empty; // 문자색 검정

            bool setRangeToAll = properties.Range == "";
            if (setRangeToAll)
            {
                expression1 += HpdfApp.StringManager.GetString("IDS_Range");
                expression1 += ": ";
                expression1 += HpdfApp.StringManager.GetString("IDS_AllDocArea");
            }
            else
            {
                expression2 += HpdfApp.StringManager.GetString("IDS_Range");
                expression2 += ": ";
                expression2 += properties.Range;
            }


            if (properties.TotalPagesCount > 0)
            {
                expression3 += properties.TotalPagesCount.ToString();
                expression3 += " ";
                expression3 += HpdfApp.StringManager.GetString("IDS_Page");
            }

            
            // When TotalPagesCount is 0 but a size exists, the description starts with the ", "
            // separator.
            if(!string.IsNullOrEmpty(properties.UserFileSize) )
            {
                expression3 += ", ";
                expression3 += properties.UserFileSize;
            }

            descWidget.Expression2 = expression2;
            descWidget.Expression3 = expression1;
            descWidget.Description = expression3;
        }

        /// <summary>
        /// Sends the selected items' properties in SelectedItems order. On OK, each returned entry
        /// is written back to the item at the same index and its description is rebuilt, so the
        /// properties dialog must keep the list's count and order. Cancel changes nothing.
        /// </summary>
        private void ShowPropertiesDialogForSelected()
        {
            if (FileList.SelectedIndexes.Count == 0)
                return;

            using (HpdfMergePropertiesDialog mergePropertiesDlg = new HpdfMergePropertiesDialog(Engine))
            {
                foreach (Data selectedData in FileList.SelectedItems)
                {
                    HpdfProperties selectedProperties = selectedData.Tag as HpdfProperties;
                    if (selectedProperties != null)
                        mergePropertiesDlg.PropertiesList.Add(selectedProperties);
                }

                bool? dialogResult = mergePropertiesDlg.ShowDialog();
                if (dialogResult == true)
                {
                    for (int selectedIndex = 0; selectedIndex < FileList.SelectedItems.Count; selectedIndex++)
                    {
                        FileList.SelectedItems[selectedIndex].Tag = mergePropertiesDlg.PropertiesList[selectedIndex];
                        HighlightItem descWidget = FileList.SelectedItems[selectedIndex].Desc as HighlightItem;
                        if (descWidget != null)
                            GetDescriptionWidget(mergePropertiesDlg.PropertiesList[selectedIndex], ref descWidget);
                    }
                }
            }
        }

        /// <summary>
        /// 선택된 파일을 지정된 방향으로 하나 이동시킨다.
        /// </summary>
        /// <param name="isDirectionUp">이동 방향</param>
        private void MoveSelected(bool isDirectionUp)
        {
            if (FileList.SelectedIndexes.Count == 0)
                return;

            List<int> destinationIndexes = new List<int>();
            List<int> sourceIndexes;
            if (isDirectionUp)
                sourceIndexes = new List<int>(FileList.SelectedIndexes);
            else
                sourceIndexes = FileList.SelectedIndexes.Reverse().ToList<int>();

            for (int index = 0; index < sourceIndexes.Count; ++index)
            {
                int sourceIndex = sourceIndexes[index];
                int destinationIndex;
                if (isDirectionUp)
                    destinationIndex = Math.Max(sourceIndex - 1, 0);
                else
                    destinationIndex = Math.Min(sourceIndex + 1, FileList.ItemsCount - 1);

                if (destinationIndexes.Contains(destinationIndex))
                    destinationIndex = sourceIndex;

                destinationIndexes.Add(destinationIndex);

                // Up: inserting at source-1 shifts the original to source+1, which is then
                // removed. Down: the copy is inserted at source+2 and the original at source is
                // removed, so the copy lands at source+1. Example: in 5 items, moving index 2 down
                // inserts at 4 and removes 2, leaving the item at 3.
                if (destinationIndex != sourceIndex)
                {
                    Data mergeInfo = FileList.GetItemAt(sourceIndex);
                    if (isDirectionUp)
                    {
                        FileList.InsertItem(destinationIndex, mergeInfo);
                        FileList.RemoveItemAt(sourceIndex + 1);
                    }
                    else
                    {
                        FileList.InsertItem(destinationIndex + 1, mergeInfo);
                        FileList.RemoveItemAt(sourceIndex);
                    }
                }
            }

            // Reselects the new positions so repeated Up/Down clicks keep moving the same items.
            FileList.SelectedIndexes = destinationIndexes;
            Update(-1);
        }

        /// <summary>
        /// Removes from the highest index down so earlier removals don't shift indexes still to be
        /// removed. removedIndex ends as the last one processed, and that position is reselected,
        /// clamped to the new end. Example: 5 items with {1,3} removed leaves 3 items with index 1
        /// selected; with {3,4} removed, 3 is clamped to 2, the new last item.
        /// </summary>
        private void RemoveSelectedSources()
        {
            if (FileList.SelectedIndexes.Count == 0)
                return;
                
            int removedIndex = 0;
            foreach (int selectedIndex in FileList.SelectedIndexes.Reverse())
            {
                FileList.RemoveItemAt(selectedIndex);
                removedIndex = selectedIndex;
            }

            if (FileList.ItemsCount > 0)
            {
                removedIndex = Math.Max(removedIndex, 0);
                removedIndex = Math.Min(removedIndex, FileList.ItemsCount - 1); // 원래 idx가 마지막 것이었으면 하나 줄여준다.
                FileList.SelectedIndex = removedIndex;
            }

            Update(-1);
        }

        /// <summary>
        /// Counts passwords typed in AddSource's prompt as well as preset ones, because the prompt
        /// writes into the same properties object stored in Tag.
        /// </summary>
        private bool HasPassword()
        {
            if (FileList.ItemsCount == 0)
                return false;

            foreach (Data data in FileList.ItemsSource)
            {
                HpdfProperties properties = data.Tag as HpdfProperties;
                if (properties != null && !string.IsNullOrEmpty(properties.Password))
                    return true;
            }

            return false;
        }
        #endregion
    }
}
