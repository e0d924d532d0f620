/*
 * Lists the current document's file attachments with name, size and location, and opens or saves
 * the selected one. Controls are looked up by id once Initialized fires. Update rebuilds the list
 * only when the frame's document path differs from the path recorded at the last build, then
 * enables both buttons only when rows exist. Opening asks for confirmation, saves the attachment
 * into the temp folder under its bare file name and launches it; saving asks for a target with a
 * save dialog. Both use the selected row position as the attachment index.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using Talretec.Controls.Widgets;
using Talretec.Controls.Event;
using Talretec.Controls.Views;

using HpdfAppModule;
using Hpdf.Dialogs;

namespace Hpdf.Workspace
{
    public class HpdfAttachmentWS : WorkspaceItem
    {
        /// <summary>
        /// GetAttachmentLocation result meaning the attachment belongs to the document rather than
        /// to a page.
        /// </summary>
        private const int documentLocationIndex = -1;

        /// <summary>
        /// Values passed to WarningMessage and compared with its result; they match the Win32
        /// message box flag and result codes.
        /// </summary>
        private const int MB_OK = 0;
        private const int MB_OKCANCEL = 1;
        private const int IDOK = 1;
        private const int IDCANCEL = 2;
        
        private ListView PDFAttachmentList;
        private Button OpenAttachmentButton;
        private Button SaveAttachmentButton;

        /// <summary>
        /// Path of the document the list was built for. It is empty after Reset, which makes
        /// IsDocumentChanged true for any non-empty path.
        /// </summary>
        string FilePath = String.Empty;

        /// <summary>
        /// Re-read from HpdfApp.Instance.Current on each access, so it follows the current frame;
        /// Update and InitPDFAttachment check it for null.
        /// </summary>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }
        

        /// <summary>
        /// The control fields stay null until Initialized fires and OnInitialized finds them.
        /// </summary>
        public HpdfAttachmentWS() : base(HpdfApp.ControlEngine)
        {
            this.Initialized += OnInitialized;
        }

        private void OnInitialized(object sender, EventArgs e)
        {    
            // Each control is optional: handlers are attached only to controls that were found,
            // and UpdateButtons does nothing unless all three exist.
            PDFAttachmentList = this.Find("IDC_PDF_Attachment", true) as ListView;
            if (PDFAttachmentList != null) 
            {
                PDFAttachmentList.SetNoList(HpdfApp.StringManager.GetString("IDS_NoAttachment"));
                PDFAttachmentList.Commanding += PDFAttachmentList_Commanding;
                PDFAttachmentList.ItemDbClicked += this.PDFAttachmentList_OnItemDbClicked;
            }

            OpenAttachmentButton = this.Find("IDC_BUTTON_Open", true) as Button;
            if (OpenAttachmentButton != null) {
                OpenAttachmentButton.BindCommanding += OpenAttachmentButton_BindCommanding;
            }

            SaveAttachmentButton = this.Find("IDC_BUTTON_Save", true) as Button;
            if (SaveAttachmentButton != null) {
                SaveAttachmentButton.BindCommanding += SaveAttachmentButton_BindCommanding;
            }
        }

        public override bool OnBeforeShowVisibilityStatus()
        {
            // The progress dialog runs first. The result is whether MarkerProxy then reports the
            // attachment information as loaded.
            var progressDlg = new HpdfAttachmentProgressDialog(HpdfApp.ControlEngine);
            progressDlg.ShowDialog();

            if(Frame.MarkerProxy.IsLoadedAttachmentInfo())
                return true;
            else 
                return false;
        }

        protected override void Dispose(bool disposing)
        {
            // Each handler is detached before its control is disposed, and base.Dispose runs in
            // both cases.
            if (disposing) {
                this.Initialized -= OnInitialized;
                if (PDFAttachmentList != null) {
                    PDFAttachmentList.Commanding -= PDFAttachmentList_Commanding;
                    PDFAttachmentList.ItemDbClicked -= this.PDFAttachmentList_OnItemDbClicked;
                    PDFAttachmentList.Dispose();
                }
                if (OpenAttachmentButton != null) {
                    OpenAttachmentButton.BindCommanding -= OpenAttachmentButton_BindCommanding;
                    OpenAttachmentButton.Dispose();
                }
                if (SaveAttachmentButton != null) {
                    SaveAttachmentButton.BindCommanding -= SaveAttachmentButton_BindCommanding;
                    SaveAttachmentButton.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void PDFAttachmentList_Commanding(object sender, EventArgs e)
        {
            HpdfFrame mainframe = Frame;
        }
		
        private void PDFAttachmentList_OnItemDbClicked(object sender, EventArgs e)
        {   
            // Double-clicking a row follows the same confirm-then-open flow as the Open button.
            // Only IDOK opens the attachment; IDCANCEL runs the deny actor, and other results do
            // nothing.
            HpdfApp.ActorManager.Run("AttatchmentOpenFile");

            int nResult = HpdfApp.Framework.WarningMessage(
                HpdfApp.StringManager.GetString("IDS_OLESecurityViewerMsg"), "", MB_OKCANCEL);

            switch (nResult)
            {
                case IDOK:

                    HpdfApp.ActorManager.Run("OleSecurityViewerAllow");
                    {                        
                        OpenAttachment();                        
                    }
                    break;
                case IDCANCEL:

                    HpdfApp.ActorManager.Run("OleSecurityViewerDeny");
                    break;
            }
        }

        public bool IsDocumentChanged()
        {
            // Dereferences Frame, so it needs a current frame; Update checks for one before
            // calling.
            return (FilePath != Frame.DocumentProxy.GetFilePath());
        }
        
        public void InitPDFAttachment()
        {
            if (Frame == null) {
                return;
            }

            FilePath = Frame.DocumentProxy.GetFilePath();                 
            PDFAttachmentList.Clear();
            if(Frame.DocumentProxy.IsOpened() == true){
                // Rows are added in attachment order, skipping zero handles. OpenAttachment and
                // SaveAttachment map the selected row position straight back to GetAttachment.
                int nbAttachments = Frame.MarkerProxy.GetAttachmentCount();                
                for (int i = 0; i < nbAttachments; ++i) {                                        
                    IntPtr hAttach = Frame.MarkerProxy.GetAttachment(i);                    
                    if (hAttach == IntPtr.Zero) {
                        continue;
                    }                    

                    string strName = Frame.MarkerProxy.GetAttachmentName(hAttach);
                    string strSize = MakeFileSizeString(Frame.MarkerProxy.GetAttachmentSize(hAttach));  
                    string strLocation = String.Empty;                    
                    int attachPosition = Frame.MarkerProxy.GetAttachmentLocation(hAttach);

                    // -1 shows the document-level label. 0 and up show a 1-based page, such as "3
                    // " plus the page text for position 2. Other negative values leave the
                    // location empty.
                    if (attachPosition == documentLocationIndex) {
                        strLocation = HpdfApp.StringManager.GetString("IDS_AttachmentsLocation");
                    }
                    else if (attachPosition >= 0){                        
                        strLocation = (attachPosition + 1) + " " + HpdfApp.StringManager.GetString("IDS_Page");  
                    }
                    PDFAttachmentList.AddRow(new object[] { strName, strSize, strLocation });
                }
            }
            FilePath = Frame.DocumentProxy.GetFilePath();
        }

        public override void Update(int flag)
        {
            // A hidden panel is not refreshed, so its list can belong to an earlier document until
            // Update runs while the panel is visible.
            if (Visibility != Talretec.Controls.AttrType.Visibility.Visible) {
                return;
            }

            if (Frame == null) {
                return;
            }

            // The list is rebuilt only when the path changes; the buttons are refreshed on every
            // visible Update.
            if (IsDocumentChanged()) {
                Reset();
                InitPDFAttachment();
            }

            UpdateButtons();
        }

        private void Reset()
        {
            if (PDFAttachmentList != null) {
                PDFAttachmentList.Clear();
            }
            // Clearing the path makes the next IsDocumentChanged true whenever the frame reports a
            // non-empty path.
            FilePath = String.Empty;

            UpdateButtons();
        }

        private bool OpenAttachment()
        {
            if(Frame.DocumentProxy.IsOpened() == false){
                return false;
            }
            if (PDFAttachmentList == null || PDFAttachmentList.RowCount == 0) {
                return false;
            }

            int sel = PDFAttachmentList.SelectedIndex;
            if (sel < 0) {
                return false;
            }

            IntPtr hAttach = Frame.MarkerProxy.GetAttachment(sel);
            string strName = Frame.MarkerProxy.GetAttachmentName(hAttach);
            
 
            if(strName.Length == 0){
                return false;
            }
            
            string strFileName;
            try {
                // GetFileName keeps only the last path segment, so any directories inside the
                // stored name are dropped and the file lands directly in the temp folder. An
                // ArgumentException from it rejects the name.
                strFileName = System.IO.Path.GetFileName(strName);
            }
            catch (ArgumentException) {
                return false;
            }
            // Names made only of dots and spaces, such as "..", are rejected before being combined
            // with the temp path.
            if (String.IsNullOrEmpty(strFileName) || strFileName.Trim('.', ' ').Length == 0) {
                return false;
            }

            string strTrgPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), strFileName);

            // SaveAttachment gets an explicit path here, so no dialog appears, and only a
            // successful save is launched.
            if(SaveAttachment(strTrgPath)){                
                try {
                    // Process.Start opens the file with its associated program. A Win32Exception,
                    // such as when no program is associated, returns false.
                    System.Diagnostics.Process.Start(strTrgPath);
                }
                catch (System.ComponentModel.Win32Exception) {
                    return false;
                }
                return true;
            }else{
                return false;
            }
        }

        //attachment파일 저장, targetPath==null이면 파일저장 검색창 표시
        private bool SaveAttachment(string targetPath)
        {
            if(Frame.DocumentProxy.IsOpened() == false){
                return false;
            }
            if (PDFAttachmentList == null || PDFAttachmentList.RowCount == 0) {
                return false;
            }

            int sel = PDFAttachmentList.SelectedIndex;
            if (sel < 0) {
                return false;
            }

            IntPtr hAttach = Frame.MarkerProxy.GetAttachment(sel);
            string strName = Frame.MarkerProxy.GetAttachmentName(hAttach);
           
            if(strName.Length == 0){
                return false;
            }
            bool retValue = false;
            // A null targetPath means the user picks the destination. The dialog starts in the
            // frame's last open/save folder with the attachment name filled in.
            if(targetPath == null){
                 Microsoft.Win32.SaveFileDialog dlg =
                     new Microsoft.Win32.SaveFileDialog();
                dlg.Title = HpdfApp.StringManager.GetString("IDS_SaveAsDlg");
                dlg.InitialDirectory = Frame.OpenSaveDirectory;
                dlg.Filter = HpdfApp.StringManager.GetString("IDS_Filter_All");
                dlg.FileName = strName;
                
                bool? retVal = dlg.ShowDialog(Frame.NativeWindow);
                // ShowDialog returns false or null when the dialog is dismissed, and either ends
                // with false.
                if (!retVal.GetValueOrDefault() || !retVal.HasValue) {
                    return false;   
                }

                if (String.IsNullOrEmpty(dlg.FileName)) {
                    return false;
                }
            
                // The chosen folder is remembered before the save, so it is kept even if the save
                // fails.
                Frame.OpenSaveDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);

                try
                {
                    // HpdfOutputFileOpenError is reported with a warning and leaves the result
                    // false; other exceptions pass to the caller.
                    retValue = Frame.MarkerProxy.SaveAttachment(hAttach, dlg.FileName);
                }
                catch (HpdfOutputFileOpenError)
                {
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_MSG_OutputFileOpenError"), "", MB_OK);
                }
            }
            else{

                try
                {
                    retValue = Frame.MarkerProxy.SaveAttachment(hAttach, targetPath);
                }
                catch (HpdfOutputFileOpenError)
                {
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_MSG_OutputFileOpenError"), "", MB_OK);
                }
            }
            return retValue;
        }

        private void UpdateButtons()
        {
            if (PDFAttachmentList == null) {
                return;
            }

            if (OpenAttachmentButton == null || SaveAttachmentButton == null) {
                return;
            }

            // Both buttons are enabled exactly when the list has rows.
            if (PDFAttachmentList.RowCount > 0) {
                OpenAttachmentButton.IsEnabled = true;
                SaveAttachmentButton.IsEnabled = true;
            }
            else {
                OpenAttachmentButton.IsEnabled = false;
                SaveAttachmentButton.IsEnabled = false;
            }
        }
        
        private void OpenAttachmentButton_BindCommanding(object sender, EventArgs e)
        {
            HpdfApp.ActorManager.Run("AttatchmentOpenFile");

            int nResult = HpdfApp.Framework.WarningMessage(
                HpdfApp.StringManager.GetString("IDS_OLESecurityViewerMsg"), "", MB_OKCANCEL);

            switch (nResult) {
                case IDOK:
                    HpdfApp.ActorManager.Run("OleSecurityViewerAllow");
                    
                    OpenAttachment();
                    break;
                case IDCANCEL:
                    HpdfApp.ActorManager.Run("OleSecurityViewerDeny");
                    break;
            }
        }

        private void SaveAttachmentButton_BindCommanding(object sender, EventArgs e)
        {
            HpdfApp.ActorManager.Run("AttatchmentSaveFile");
            
            // A null target makes SaveAttachment show the save dialog; its result is not used.
            SaveAttachment(targetPath:null);
            
        }      
        /// <summary>
        /// Bytes단위의 파일크기를 KB, MB단위의 String으로 반환한다.
        /// </summary>
        private string MakeFileSizeString(UInt32 fileSize)
        {
            double fileSizeD = 0;
            string szType = "";

            string szNum;

            // Uses decimal units of 1000: 999 gives "999 Byte", 1536 gives "1.5 KB" and 2500000
            // gives "2.5 MB".
            if (fileSize <= 999)
            {
                szType = "Byte";
                fileSizeD = fileSize;
            }
            else if (fileSize <= 999999)
            {
                szType = "KB";
                fileSizeD = fileSize / 1000.0;
            }
            else
            {
                szType = "MB";
                fileSizeD = fileSize / 1000000.0;
            }

            // The "0.#" format keeps at most one decimal and drops a zero one, so 2000 gives "2
            // KB". The decimal separator follows the current culture.
            szNum = fileSizeD.ToString("0.#");
            return szNum + " " + szType;
        }
    }
}
