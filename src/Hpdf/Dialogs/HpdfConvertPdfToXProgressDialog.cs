/*
 * Shows the progress and results of converting a batch of PDF files to other formats, running the
 * conversions on a BackgroundWorker that starts once the dialog loads. The caller fills
 * SourcePropertiesList and SaveLocation. Worker_DoWork walks that list, builds a parameter set for
 * each file and runs the frame's conversion action. It queues label, progress and result-row
 * updates onto the frame window's dispatcher. While open, the dialog is registered as the frame's
 * ProgressDialogSite, which exposes its IHpdfProgressDialog methods; CurrentProperties, written by
 * the worker, tells those methods which format is running. Cancel, closing and completion all go
 * through CancelWorker and Worker_RunWorkerCompleted, and clicking a result row opens the
 * converted file or its folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using Talretec.Controls;
using static Talretec.Controls.AttrType;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using TalretecParameterSetModule;

using Hpdf.Util;
using static Hpdf.Define.HpdfSetId;

namespace Hpdf.Dialogs
{
    [ParameterSetDlgAttribute("CID_ProgressDlg")]
    public class HpdfConvertPdfToXProgressDialog : ParameterSetDlg, IHpdfProgressDialog
    {
        // Output Save Location 
        public List<HpdfProperties> SourcePropertiesList = new List<HpdfProperties>();
        /// <summary>
        /// Folder the outputs go in. It is shown in savePathEdit, opened by the path button and
        /// combined with each file's UserFileName in GetOutPath. When it is empty, the open button
        /// does nothing.
        /// </summary>
        public string SaveLocation = string.Empty;

        // Worker
        private BackgroundWorker Worker = null;
        /// <summary>
        /// The entry being converted right now. It is set on the worker thread and read by
        /// SetProgressMaxValue to pick the progress range, so it stays null until the first file
        /// starts.
        /// </summary>
        private HpdfProperties CurrentProperties = null;

        private Label pdfToOfficeLabel;
        private Progress pdfToOfficeProgress;
        private Label savePathLabel;
        private Edit savePathEdit;
        private Button savePathOpenButton;
        private List resultList;
        private DialogButton OkButton;
        private DialogButton CancelButton;
        /// <summary>
        /// Caption color for failed rows in resultList, built in InitializeControls.
        /// </summary>
        private System.Windows.Media.SolidColorBrush failureColor;
        /// <summary>
        /// Guards both Dispose overloads so the cleanup runs only once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Resolved from the app's current frame on every access rather than stored, so it reflects
        /// whichever frame is current at the time of the call.
        /// </summary>
        private HpdfFrame Frame
        {
            get { return HpdfApp.Instance.Current; }
        }

        public HpdfConvertPdfToXProgressDialog(Engine engine) : base(engine, "hpdf_convert_pdf_to_x_progress_dlg.xml")
        {
        }

        /// <summary>
        /// Cacheable dialogs are kept for reuse, so the public Dispose tears down only when
        /// IsCacheable is false.
        /// </summary>
        public override void Dispose()
        {
            if (disposed)
                return;

            if (IsCacheable == false)
                Dispose(true);
        }

        /// <summary>
        /// Unhooks and disposes the worker, empties the source list, clears the frame's
        /// ProgressDialogSite so it no longer points at this dialog, unhooks control events and
        /// then lets the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Dispose 내부에서 Close 함수와 관계되어 GC에 의해 호출될 확률이 존재함.
                if (Worker != null)
                {
                    Worker.DoWork -= Worker_DoWork;
                    Worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
                    Worker.Dispose();
                }

                SourcePropertiesList.Clear();
                Frame.ProgressDialogSite = null;
                UnregisterEvent();
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Any control may be null if Find failed in OnInitDialog, so each removal is guarded.
        /// These removals mirror the subscriptions made in InitializeControls and the dialog button
        /// hookups.
        /// </summary>
        private void UnregisterEvent()
        {
            if (savePathOpenButton != null)
                savePathOpenButton.Commanding -= SavePathOpenButton_Commanding;

            if (resultList != null)
            {
                resultList.ExecuteContextMenu -= ResultList_ExecuteContextMenu;
                resultList.Commanding -= ResultList_Commanding;
            }

            if (CancelButton != null)
                CancelButton.Commanding -= CancelButton_Commanding;

            if (OkButton != null)
                OkButton.Commanding -= OkButton_Commanding;
        }

        /// <summary>
        /// Looks up controls by ID. The "as" casts leave a field null when the ID is missing or has
        /// another type, which is why later code null-checks these fields.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Set Delegate.
            Closing = new CancelEventHandler(impl_Closing);
            // Registers this dialog with the frame as its progress site; Dispose(bool) clears it
            // again.
            Frame.ProgressDialogSite = this;

            pdfToOfficeLabel = this.Find("IDC_PdfToOffice_Label", true) as Label;
            pdfToOfficeProgress = this.Find("IDC_PdfToOffice_Progress", true) as Progress;
            savePathLabel = this.Find("IDC_SavePathLabel", true) as Label;
            savePathEdit = this.Find("IDC_SavePathEdit", true) as Edit;
            savePathOpenButton = this.Find("IDC_SavePathOpenButton", true) as Button;
            resultList = this.Find("IDC_PdfToOffice_ResultList", true) as List;

            CancelButton = this.Find("IDC_Cancel", true) as DialogButton;
            OkButton = this.Find("IDC_Ok", true) as DialogButton;
        }

        /// <summary>
        /// Order matters here: the controls and their handlers must exist before the worker starts
        /// posting updates to them.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            InitializeControls();
            InitializeWorker();
            RunWorker();
        }

        /// <summary>
        /// Clears the result list selection; the open handlers call Update(-1) after they act.
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(flag);

            if (resultList != null)
                resultList.SelectedIndex = -1;
        }

        private void InitializeControls()
        {
            failureColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(195, 85, 85));

            if (savePathEdit != null)
                savePathEdit.Text = SaveLocation;

            if (savePathOpenButton != null)
                savePathOpenButton.Commanding += SavePathOpenButton_Commanding;


            if (resultList != null)
            {
                resultList.ExecuteContextMenu += ResultList_ExecuteContextMenu;
                resultList.Commanding += ResultList_Commanding;

                // Reaches into the native WPF implementation to show a hand cursor over the rows
                // and remove the list's border. Each tweak is skipped if its native part is not
                // found.
                ListImpl listImpl = resultList.GetNativeImpl() as ListImpl;
                if (listImpl != null)
                {
                    System.Windows.Controls.ItemsPresenter itemsPresenter = listImpl.StackPanel;
                    if (itemsPresenter != null)
                        itemsPresenter.Cursor = System.Windows.Input.Cursors.Hand;

                    System.Windows.Controls.Border borderControl = (System.Windows.Controls.Border)listImpl.Template.FindName("PART_Root", listImpl);
                    if (borderControl != null)
                        borderControl.BorderThickness = new System.Windows.Thickness(0d);
                }
            }

            if (CancelButton != null)
            {
                // Cancel takes focus as the action available while the worker runs.
                CancelButton.Focus();
                CancelButton.Commanding += new System.EventHandler(CancelButton_Commanding);
            }

            if (OkButton != null)
            {
                OkButton.Commanding += new System.EventHandler(OkButton_Commanding);
            }
        }

        /// <summary>
        /// Hands SaveLocation to the shell to open; any failure is swallowed.
        /// </summary>
        private void SavePathOpenButton_Commanding(object sender, EventArgs e)
        {
            // 파일 경로를 연다. 

            if (string.IsNullOrEmpty(SaveLocation) == true)
                return;

            try
            {
                System.Diagnostics.Process.Start(SaveLocation);
            }
            catch (Exception)
            {
                // 파일의 경로를 여는데 실패했습니다.
            }
        }

        /// <summary>
        /// Loads the result list's context menu each time it is requested and wires Open File and
        /// Open Folder to it. Both menu items act on the row at resultList.ExecuteIndex.
        /// </summary>
        private void ResultList_ExecuteContextMenu(object sender, EventArgs e)
        {
            // Context Menu를 보여준다.
            Widget senderWidget = sender as Widget;
            if (senderWidget == null)
                return;

            Talretec.Controls.Views.ContextMenu popupMenu = HpdfApp.ContextMenuManager.Load("IDC_PdfToFileResultListMenu", true);
            if (popupMenu != null)
            {
                MenuItemBase openFileMenu = popupMenu.FindMenuItem("IDC_OpenFile", true);
                if (openFileMenu != null)
                    openFileMenu.Commanding += OpenFile_Commanding;

                MenuItemBase openFolderMenu = popupMenu.FindMenuItem("IDC_OpenFolder", true);
                if (openFolderMenu != null)
                    openFolderMenu.Commanding += OpenFolder_Commanding;

                HpdfApp.ContextMenuManager.Open(popupMenu, senderWidget, senderWidget);
            }
        }

        /// <summary>
        /// Reads the output path stored in the row's Tag. Failed rows have a null Tag, which
        /// OpenPath ignores. Any exception, such as a bad index, is swallowed, and the selection is
        /// cleared either way.
        /// </summary>
        private void OpenFolder_Commanding(object sender, EventArgs e)
        {
            try
            {
                Data item = resultList.ItemsSource.GetAt(resultList.ExecuteIndex);
                string path = (string)item.Tag;

                OpenPath(path, true);
            }
            catch (Exception)
            {
                // 실패했습니다.
            }

            Update(-1);
        }

        /// <summary>
        /// Works like OpenFolder_Commanding, but hands the path to the frame to open as a document
        /// instead of selecting it in Explorer.
        /// </summary>
        private void OpenFile_Commanding(object sender, EventArgs e)
        {
            try
            {
                Data item = resultList.ItemsSource.GetAt(resultList.ExecuteIndex);
                string path = (string)item.Tag;

                OpenPath(path, false);
            }
            catch (Exception)
            {
                // 실패했습니다.
            }

            Update(-1);
        }

        /// <summary>
        /// A row click uses SelectedItem rather than ExecuteIndex. With no selection, item is null
        /// and the resulting exception is caught.
        /// </summary>
        private void ResultList_Commanding(object sender, EventArgs e)
        {
            try
            {
                Data item = resultList.SelectedItem;
                string path = (string)item.Tag;

                OpenPath(path, false);
            }
            catch (Exception)
            {
                // 실패했습니다.
            }

            Update(-1);
        }

        /// <summary>
        /// Close raises Closing, and impl_Closing deals with a worker that is still running.
        /// </summary>
        private void OkButton_Commanding(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only requests cancellation. The dialog stays open so the completion handler can report
        /// the cancelled state.
        /// </summary>
        private void CancelButton_Commanding(object sender, EventArgs e)
        {
            CancelWorker();
        }

        /// <summary>
        /// Does not set e.Cancel, so the close goes ahead right after cancellation is requested.
        /// </summary>
        private void impl_Closing(object sender, CancelEventArgs e)
        {
            // UserCancel에 의해 변환이 실행 될 수 있으므로, Close Message가 왔을 때에는
            // 변환을 중지하는 명령을 실행한 이후에 Close Message를 진행해야 한다.
            if (Worker != null && Worker.IsBusy == true)
            {
                CancelWorker();
            }
        }

        // BackgroundWorker functions.
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Marks the frame busy for the whole batch; the flag is reset at the end of this
            // method.
            Frame.IsWorkerRunning = true;
            // Tries the frame's ProxyLocker without waiting; if it is taken, blocks until it is
            // free, so the batch does not start while something else holds it.
            if (Frame.ProxyLocker.WaitOne(0) == false)
            {
                Frame.ProxyLocker.WaitOne();
            }

            foreach (HpdfProperties properties in SourcePropertiesList)
            {
                // Cancellation is checked only between files and again just before conversion. A
                // file already handed to ExecuteSetAction is not interrupted by these checks.
                if (Worker.CancellationPending == true)
                    break;

                if (properties != null)
                {
                    CurrentProperties = properties;

                    string source_file = properties.LocalPath;
                    // Computed once, before conversion, so the progress label and the result row
                    // show the same path.
                    string out_file = GetOutPath(properties);
                    string page_range = properties.Range;
                    // The enum name as text, e.g. "docx". The result-row switch below matches on
                    // these names.
                    string format = properties.PdfToXProp.Format.ToString();

                    string outFileName = Path.GetFileName(out_file);

                    // DoWork runs on a thread-pool thread, so UI updates are posted to the frame
                    // window's dispatcher, and the IsShow check drops them once the dialog is not
                    // shown. The lambda captures locals declared inside the loop body, so each
                    // post sees its own file's values.
                    this.Frame.FrameWindow.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (!this.IsShow)
                            return;

                        if (pdfToOfficeLabel != null)
                        {
                            // 작업의 설명은 outPath를 보여준다.
                            pdfToOfficeLabel.Desc = out_file;
                            pdfToOfficeLabel.Caption = string.Format(HpdfApp.StringManager.GetFormatString("IDS_Converting"), outFileName);
                        }

                        if (pdfToOfficeProgress != null)
                        {
                            pdfToOfficeProgress.Text = "0 %";
                        }
                    }), System.Windows.Threading.DispatcherPriority.DataBind, null);

                    // Stays ResultDefault if cancellation arrives between the loop check and the
                    // conversion. In that case the file is listed as a failure with
                    // ResultDefault's message.
                    int resultCode = (int)PdfToX.ConversionResultStatus.ResultDefault;

                    if (Worker.CancellationPending == false)
                    {
                        // The set is disposed only after the result code has been read back from
                        // it.
                        using (TalretecParameterSet ps = new TalretecParameterSet(10))
                        {
                            // Input Format.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_FORMAT, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.Format);

                            // Input PDF Path.
                            ps.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PDF_PATH, source_file);

                            // Output PDF Path.
                            // outputPath is file path to save, not directory.
                            ps.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OUT_PATH, out_file);

                            // Page Range.
                            ps.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PAGE_RANGE, page_range);

                            // Password.
                            ps.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PASSWORD, this.CurrentProperties.Password);

                            // DOCX Reconstruction Mode.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_DOCX_IMODE, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.DocxReconstructionMode);

                            // DOCX Support RTL.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_DOCX_SUPPORT_RTL, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.DocxSupportRTL);

                            // XLSX Tables on Sheet.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_XLSX_SINGLE_TABLE, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.XlsxTablesOnSheet);

                            // XLSX Tables from Content.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_XLSX_TABLES_FROM_CONTENT, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.XlsxTablesFromContent);

                            // Image Conversion Type.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_IMAGE_CONVERSION_TYPE, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.ImageConversionType);

                            // Image DPI.
                            ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_IMAGE_PAGE_DPI, (int)TalretecParameterSet.ItemType.Int, this.CurrentProperties.PdfToXProp.ImageDPI);

                            // OCR Language.
                            if (this.CurrentProperties.PdfToXProp.OCRLanguage != PdfToX.OCRLanguageCode.none)
                            {
                                // OCR items are added only when a language other than none is
                                // chosen, and both the enum value and its name are sent.
                                ps.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_CODE, (int)TalretecParameterSet.ItemType.Int, (int)this.CurrentProperties.PdfToXProp.OCRLanguage);
                                ps.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_LANGUAGE, this.CurrentProperties.PdfToXProp.OCRLanguage.ToString());
                            }

                            // Runs synchronously on the worker thread. Afterwards the result code
                            // is read from the same parameter set.
                            Frame.ExecuteSetAction((int)ePublicAction.HPDF_PDFToPDENC, ps);

                            resultCode = ps.GetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_RESULT_CODE);
                        }
                    }

                    this.Frame.FrameWindow.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (!this.IsShow)
                            return;

                        if (resultList != null)
                        {
                            // Successful rows carry the output path in Tag for the open handlers.
                            // Failed rows get a null Tag, a two-line caption and the failure
                            // color.
                            Data item = new Data(null, null, null);

                            if (resultCode == (int)PdfToX.ConversionResultStatus.ResultSuccess)
                            {
                                item.Caption = outFileName;
                                item.Tag = out_file;

                                // For example, Format.xlsx gives "xlsx" and the spreadsheet icon.
                                // Any format name not listed here gets the generic icon.
                                switch (format)
                                {
                                    case "hwp":
                                    case "hwpx":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_hwp_16.png");
                                        break;

                                    case "docx":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_hword_16.png");
                                        break;

                                    case "pptx":
                                    case "show":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_hshow_16.png");
                                        break;

                                    case "xlsx":
                                    case "cell":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_hcell_16.png");
                                        break;

                                    case "txt":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_txt_16.png");
                                        break;

                                    case "rtf":
                                    case "html":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_ezi_16.png");
                                        break;

                                    case "bmp":
                                    case "jpeg":
                                    case "png":
                                    case "tiff":
                                    case "gif":
                                        item.Image = HpdfApp.ImageManager.GetImage(@"sm_picture.png");
                                        break;

                                    default:
                                        item.Image = HpdfApp.ImageManager.GetImage(@"file_etc_16.png");
                                        break;
                                }
                            }
                            else
                            {
                                // The caption is the output file name on the first line and the
                                // message for the result code on the second.
                                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                sb.AppendLine(outFileName);
                                sb.AppendLine(PdfToX.GetErrorMessage((PdfToX.ConversionResultStatus)resultCode));

                                item.Caption = sb.ToString();
                                item.Image = HpdfApp.ImageManager.GetImage(@"convert_fail.png");
                                item.Tag = null;
                                item.CaptionColor = failureColor;
                            }

                            this.resultList.AddItem(item);
                        }
                    }), System.Windows.Threading.DispatcherPriority.DataBind, null);
                }
            }

            // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true.
            if (Worker.CancellationPending == true)
                e.Cancel = true;

            Frame.IsWorkerRunning = false;
        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context captured by
        /// RunWorkerAsync, here the thread that ran OnLoaded. It swaps Cancel for OK, fills the
        /// bar, then reports one of three outcomes.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 취소 버튼을 숨기고 OK 버튼과 Progress 바를 표시한다.
            CancelButton.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            OkButton.Visibility = Talretec.Controls.AttrType.Visibility.Visible;

            // Fills the bar to 100 % by passing Max as the value.
            this.Frame.FrameWindow.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (!this.IsShow)
                    return;

                ((IHpdfProgressDialog)this).SetProgressValue((int)pdfToOfficeProgress.Max);
            }), System.Windows.Threading.DispatcherPriority.DataBind, null);

            // An exception escaped DoWork: the dialog hides, shows a generic warning and closes.
            if (e.Error != null)
            {
                Hide();

                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_W_UnknownCancel"), "");

                Close();
            }
            else if (e.Cancelled == true)
            {
                // Cancelled: rows already added stay in the list, and only the caption changes.
                this.Frame.FrameWindow.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (!this.IsShow)
                        return;

                    pdfToOfficeLabel.Caption = HpdfApp.StringManager.GetString("IDS_CancelConversion");
                }), System.Windows.Threading.DispatcherPriority.DataBind, null);
            }
            else
            {
                // Complete!
                this.Frame.FrameWindow.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (!this.IsShow)
                        return;

                    if (pdfToOfficeLabel != null && resultList != null)
                    {
                        string str = string.Empty;
                        // ItemsCount counts every row, failed ones included; e.g. three files with
                        // one failure reports 3.
                        str = string.Format(HpdfApp.StringManager.GetFormatString("IDS_FILECOMVERT_COMPLETE"), resultList.ItemsCount);

                        pdfToOfficeLabel.Caption = str;
                    }
                }), System.Windows.Threading.DispatcherPriority.DataBind, null);
            }
        }

        /// <summary>
        /// A second call keeps the existing worker, so the handlers are never added twice.
        /// </summary>
        private void InitializeWorker()
        {
            if (Worker != null)
                return;

            Worker = new BackgroundWorker();
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Does nothing while a run is already in progress.
        /// </summary>
        private void RunWorker()
        {
            if (Worker == null || Worker.IsBusy == true)
                return;

            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Asks the frame to cancel the running conversion, then sets CancellationPending so the
        /// loop stops before the next file. Nothing happens when the worker is idle.
        /// </summary>
        private void CancelWorker()
        {
            if (Worker != null && Worker.IsBusy == true)
            {
                // 취소를 요청합니다.
                Frame.ExecuteAction((int)ePublicAction.HPDF_CancelPDFToPDENC);

                Worker.CancelAsync();
            }
        }

        /// <summary>
        /// Example: SaveLocation "C:\Out", UserFileName "scan.pdf" and Format.docx combine to
        /// "C:\Out\scan.pdf", then the extension changes to "C:\Out\scan.docx" before the helper
        /// below. Null properties or a null PdfToXProp give an empty string.
        /// </summary>
        private string GetOutPath(HpdfProperties properties)
        {
            if (properties == null || properties.PdfToXProp == null)
                return string.Empty;

            string out_file = string.Empty;

            out_file = System.IO.Path.Combine(SaveLocation, properties.UserFileName);
            out_file = Path.ChangeExtension(out_file, properties.PdfToXProp.Format.ToString());

            // Formats not listed below keep the combined path unchanged.
            switch (properties.PdfToXProp.Format)
            {
                case PdfToX.Format.hwp:
                case PdfToX.Format.hwpx:
                case PdfToX.Format.show:
                case PdfToX.Format.cell:
                case PdfToX.Format.docx:
                case PdfToX.Format.pptx:
                case PdfToX.Format.xlsx:
                case PdfToX.Format.txt:
                case PdfToX.Format.rtf:
                case PdfToX.Format.html:
                    // Document formats pass the file path with false and the " ({0})" pattern.
                    out_file = Hpdf.Util.HpdfPathUtil.GetAutoPathNotExist(out_file, false, " ({0})");
                    break;

                case PdfToX.Format.bmp:
                case PdfToX.Format.jpeg:
                case PdfToX.Format.png:
                case PdfToX.Format.tiff:
                case PdfToX.Format.gif:
                    // 이미지 Convert 시 경로의 폴더를 생성 후 File Name으로 저장하므로, 
                    // 이미지 SaveLocation Path
                    out_file = Hpdf.Util.HpdfPathUtil.GetAutoPathNotExist(out_file, true, " ({0})");
                    // Image outputs nest a file inside a folder of the same name. If the helper
                    // returns "C:\Out\scan.png", the result is "C:\Out\scan.png\scan.png".
                    out_file = Path.Combine(out_file, Path.GetFileName(out_file));
                    break;
            }

            return out_file;
        }

        /// <summary>
        /// Opens the path stored on the row at ExecuteIndex. A null list or a null row does
        /// nothing.
        /// </summary>
        private void OpenResultListPath(Talretec.Controls.Widgets.List list, bool openFolder)
        {
            if (list == null)
                return;

            Data item = list.ItemsSource.GetAt(list.ExecuteIndex);
            if (item == null)
                return;

            OpenPath((string)item.Tag, openFolder);
        }

        /// <summary>
        /// An empty path returns at once, and every failure inside is swallowed.
        /// </summary>
        private void OpenPath(string path, bool openFolder)
        {
            if (string.IsNullOrEmpty(path))
                return;

            try
            {
                // Image outputs sit in their own folder, so the first file found there is opened
                // in place of the stored path. An empty folder throws into the catch.
                if (HpdfPathUtil.IsImageFormat(path))
                {
                    string folderPath = Path.GetDirectoryName(path);
                    string[] files = Directory.GetFiles(folderPath);
                    path = files[0];
                }

                if (openFolder)
                {
                    // The /select switch makes Explorer open the containing folder with the file
                    // highlighted.
                    Process.Start("explorer.exe", string.Format("/select,\"{0}\"", path));
                }
                else
                {
                    // 파일은 기본 프로그램을 이용해서 파일을 오픈한다.
                    Frame.OpenDocument(path, "");
                }
            }
            catch (Exception)
            {
                // 파일의 경로를 여는데 실패했습니다.
            }
        }

        #region IHpdfProgressDialog Members

        /// <summary>
        /// Example: value 50 with Max 200 gives Cur 50 and "25 %". Integer arithmetic truncates the
        /// percentage, and Max must be nonzero.
        /// </summary>
        void IHpdfProgressDialog.SetProgressValue(int value)
        {
            if (pdfToOfficeProgress != null)
            {
                pdfToOfficeProgress.Cur = value;
                pdfToOfficeProgress.Text = ((int)(100 * value / pdfToOfficeProgress.Max)).ToString() + " %";
            }
        }

        /// <summary>
        /// Reads CurrentProperties, so it relies on the worker having started a file. The argument
        /// is used only for page extraction to images; every other format gets a fixed maximum from
        /// PdfToX.MaxProgressValue.
        /// </summary>
        void IHpdfProgressDialog.SetProgressMaxValue(int value)
        {
            if (pdfToOfficeProgress == null)
                return;

            switch (CurrentProperties.PdfToXProp.Format)
            {
                case PdfToX.Format.hwp:
                case PdfToX.Format.hwpx:
                    pdfToOfficeProgress.Max = (int)PdfToX.MaxProgressValue.TalretecOffice;
                    break;

                case PdfToX.Format.show:
                case PdfToX.Format.cell:
                case PdfToX.Format.docx:
                case PdfToX.Format.pptx:
                case PdfToX.Format.xlsx:
                case PdfToX.Format.rtf:
                    pdfToOfficeProgress.Max = (int)PdfToX.MaxProgressValue.MSOffice;
                    break;

                case PdfToX.Format.txt:
                case PdfToX.Format.html:
                    pdfToOfficeProgress.Max = (int)PdfToX.MaxProgressValue.Text;
                break;

                case PdfToX.Format.bmp:
                case PdfToX.Format.jpeg:
                case PdfToX.Format.png:
                case PdfToX.Format.tiff:
                case PdfToX.Format.gif:
                    // An image conversion type other than these two leaves Max as it was.
                    switch (CurrentProperties.PdfToXProp.ImageConversionType)
                    {
                        case PdfToX.Image.ConversionType.ExtractPages:
                            pdfToOfficeProgress.Max = value;
                            break;

                        case PdfToX.Image.ConversionType.ExtractImages:
                            pdfToOfficeProgress.Max = (int)PdfToX.MaxProgressValue.Image;
                            break;
                    }
                    break;

                default:
                    // Formats not listed here get Max 0.
                    pdfToOfficeProgress.Max = 0;
                    break;
            }
        }

        #endregion
    }
}
