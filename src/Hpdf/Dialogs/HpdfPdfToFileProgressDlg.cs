/*
 * Converts each queued PDF in SourcePropertiesList to another file format on a BackgroundWorker,
 * while showing progress and a list with one result row per file. OnInitDialog binds the controls,
 * registers the dialog as the frame's ProgressDialogSite and starts the worker at once, so the
 * caller must fill SourcePropertiesList and SaveLocation before the dialog initializes. For each
 * item, the worker builds an output path with GetOutPath, fills a parameter set and runs the
 * conversion action through the frame. It then reads the result code back and posts UI updates
 * through the frame window's dispatcher. When the worker finishes, Cancel is swapped for OK and
 * the dialog shows a summary, a cancellation note or a warning.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Hpdf.Util;
using Hpdf.Define;
using static Hpdf.Define.HpdfSetId;

namespace Hpdf.Dialogs
{
    /// <summary>
    /// PDF 파일 변환 Dialog
    /// </summary>
    public class HpdfPdfToFileProgressDlg : ParameterSetDlg, IHpdfProgressDialog
    {
        /// <summary>
        /// Items are converted in list order, and null entries are skipped; the worker reads this
        /// list when the dialog initializes, so it must be filled first.
        /// </summary>
        public List<HpdfProperties> SourcePropertiesList;
        /// <summary>
        /// Output folder: it is combined with each item's UserFileName in GetOutPath, shown in the
        /// save-location label and opened when that label is clicked.
        /// </summary>
        public string SaveLocation;

        /// <summary>
        /// Resolved from HpdfApp.Instance.Current on every access, so it always refers to whichever
        /// frame is current at that moment.
        /// </summary>
        private HpdfFrame Frame
        {
            get { return HpdfApp.Instance.Current; }
        }

        // Worker
        private BackgroundWorker Worker;

        // Controls
        private Label pdfToOfficeLabel;
        /// <summary>
        /// Max is set per output format by SetProgressMaxValue, and Text shows the percentage that
        /// SetProgressValue computes.
        /// </summary>
        private Progress pdfToOfficeProgress;
        private Label saveLocationTitleLabel;
        private Label saveLocationLabel;
        /// <summary>
        /// Receives one row per processed file; only success rows carry the output path in Tag,
        /// which the double-click handler relies on.
        /// </summary>
        private List resultList;

        private DialogButton OkButton;
        private DialogButton CancelButton;

        // Current Status
        private HpdfProperties CurrentProperties;
        /// <summary>
        /// Caption colour for failure rows; it is created in OnInitDialog.
        /// </summary>
        private SolidColorBrush failureColor;

        /// <summary>
        /// Guards both Dispose overloads so teardown runs at most once.
        /// </summary>
        private bool disposed = false;

        public HpdfPdfToFileProgressDlg(Engine engine)
            : base(engine, "hpdf_convert_pdf_to_x_progress_dlg.xml")
        {
            SourcePropertiesList = new List<HpdfProperties>();
        }

        /// <summary>
        /// When IsCacheable is true, nothing is torn down here, so the instance keeps its worker,
        /// list and frame registration.
        /// </summary>
        public override void Dispose()
        {
            if (disposed == true)
                return;

            if (IsCacheable == false)
                Dispose(true);
        }

        /// <summary>
        /// The worker's handlers are detached before it is disposed, and ProgressDialogSite is
        /// cleared so the frame stops forwarding progress calls to this dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing == true)
            {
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

        //==================================================
        // Event
        private void UnregisterEvent()
        {
            // The hover and click handlers were attached to the native WPF label, not to the
            // wrapper, so they must be detached from the same object.
            System.Windows.Controls.Label label = saveLocationLabel.GetNativeImpl() as System.Windows.Controls.Label;

            if (label != null)
            {
                label.MouseEnter -= saveLocationLabel_MouseEnter;
                label.MouseLeave -= saveLocationLabel_MouseLeave;
                label.MouseLeftButtonUp -= saveLocationLabel_MouseLeftButtonUp;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Routing Closing here means that closing while a conversion is running cancels it
            // first; e.Cancel is not set, so the close still goes ahead.
            this.Closing = impl_Closing;

            // This registration lets the frame push progress maximum and value into this dialog
            // through IHpdfProgressDialog while a conversion runs.
            Frame.ProgressDialogSite = this;

            // Controls
            //----------------------------------------
            pdfToOfficeLabel = Find("IDC_PdfToOffice_Label", true) as Label;
            pdfToOfficeProgress = Find("IDC_PdfToOffice_Progress", true) as Progress;
            if (pdfToOfficeProgress != null)
                pdfToOfficeProgress.Text = "0%";

            saveLocationTitleLabel = Find("IDC_SaveLocation_Title", true) as Label;
            if (saveLocationTitleLabel != null)
                saveLocationTitleLabel.Caption = HpdfApp.StringManager.GetString("IDS_SaveLocation") + " :";
            saveLocationLabel = Find("IDC_SaveLocation", true) as Label;

            if (saveLocationLabel != null)
            {
                System.Windows.Controls.Label label = saveLocationLabel.GetNativeImpl() as System.Windows.Controls.Label;
                if (label != null)
                {
                    // The blue text, together with the hover handlers, makes the path look like a
                    // link; clicking it opens SaveLocation.
                    label.Foreground = Brushes.Blue;

                    label.MouseEnter += saveLocationLabel_MouseEnter;
                    label.MouseLeave += saveLocationLabel_MouseLeave;
                    label.MouseLeftButtonUp += saveLocationLabel_MouseLeftButtonUp;
                }
            }

            resultList = Find("IDC_PdfToOffice_ResultList", true) as List;
            if (resultList != null)
            {
                resultList.ItemDoubleClick += resultList_ItemDoubleClick;
            }

            CancelButton = Find("IDC_Cancel", true) as DialogButton;
            if (CancelButton != null)
                CancelButton.Commanding += CancelButton_Commanding;

            OkButton = Find("IDC_Ok", true) as DialogButton;
            if (OkButton != null)
                OkButton.Commanding += OkButton_Commanding;

            // A muted red that sets failure rows apart from success rows.
            failureColor = new SolidColorBrush(Color.FromRgb(195, 85, 85));

            // Worker
            InitializeWorker();
            // The conversion starts as soon as the dialog initializes; it does not wait for any
            // user action.
            RunWorker();
        }

        private void InitializeControls()
        {

        }

        /// <summary>
        /// Process.Start hands the folder path to the shell, which opens it; exceptions (for
        /// example, a folder that no longer exists) are swallowed so the UI keeps running.
        /// </summary>
        private void saveLocationLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (string.IsNullOrEmpty(SaveLocation))
                return;

            try
            {
                System.Diagnostics.Process.Start(SaveLocation);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Mouse.OverrideCursor applies to the whole application, so it must be reset to null here,
        /// or the hand cursor would stay after the pointer leaves.
        /// </summary>
        private void saveLocationLabel_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Label label = sender as System.Windows.Controls.Label;

            if (label != null)
            {
                label.Foreground = Brushes.Blue;
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// The darker blue and the application-wide hand cursor together give link-style hover
        /// feedback.
        /// </summary>
        private void saveLocationLabel_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Label label = sender as System.Windows.Controls.Label;

            if (label != null)
            {
                label.Foreground = Brushes.DarkBlue;
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            }
        }

        /// <summary>
        /// Failure rows have a null Tag and are ignored, so only successful conversions can be
        /// opened.
        /// </summary>
        private void resultList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (resultList == null || resultList.SelectedItem.Tag == null)
                return;

            string path = resultList.SelectedItem.Tag as string;
            if (string.IsNullOrEmpty(path) == true)
                return;

            // GetOutPath places image output inside a folder of its own, so the containing
            // directory is opened instead of a single file.
            if (HpdfPathUtil.IsImageFormat(path))
            {
                try
                {
                    string directoryName = System.IO.Path.GetDirectoryName(path);
                    System.Diagnostics.Process.Start(directoryName);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // 파일로 저장된 결과물을 TalretecOffice에서 오픈해서 확인할 수 있게 한다.
                Frame.OpenDocument(path, "");
            }
        }

        /// <summary>
        /// OK becomes visible only in Worker_RunWorkerCompleted, so this closes a dialog whose work
        /// has finished.
        /// </summary>
        private void OkButton_Commanding(object sender, EventArgs e)
        {
            Close();
        }

        private void CancelButton_Commanding(object sender, EventArgs e)
        {
            // Cancel is hidden when the work completes, so this is reached only while conversion
            // can still be stopped.
            CancelWorker();
        }

        private void impl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Worker != null && Worker.IsBusy == true)
            {
                CancelWorker();
            }
        }

        /// <summary>
        /// Runs on the background thread. IsWorkerRunning is raised for the whole loop, and
        /// ProxyLocker is tried first with a zero timeout; if that does not acquire it at once, the
        /// call blocks until it does.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Frame.IsWorkerRunning = true;

            if (Frame.ProxyLocker.WaitOne(0) == false)
                Frame.ProxyLocker.WaitOne();

            foreach (HpdfProperties properties in SourcePropertiesList)
            {
                if (properties == null)
                    continue;

                // Cancellation is checked before each item and again just before the conversion,
                // so a cancel that arrives while the UI update is being queued still skips the
                // conversion.
                if (Worker.CancellationPending == true)
                    break;

                // Set before the conversion runs, so that SetProgressMaxValue reads the format and
                // image mode of the file being converted now.
                CurrentProperties = properties;

                string filePath = properties.LocalPath;
                // These values are copied into locals because the dispatcher closures run later,
                // by which time CurrentProperties may already point to the next item.
                string outPath = GetOutPath(properties);
                string pageRanges = properties.Range;

                PdfToX.Format format = properties.PdfToXProp.Format;
                string formatString = format.ToString();
                string fileName = System.IO.Path.GetFileName(outPath);

                // BeginInvoke only queues the UI update and the worker does not wait for it; the
                // IsShow check skips the update if the dialog is no longer shown.
                Frame.FrameWindow.Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate
                {
                    if (IsShow == false)
                        return null;

                    if (pdfToOfficeLabel != null)
                    {
                        pdfToOfficeLabel.Desc = outPath;
                        pdfToOfficeLabel.Caption = string.Format(HpdfApp.StringManager.GetFormatString("IDS_Converting"), fileName);
                    }

                    if (pdfToOfficeProgress != null)
                    {
                        pdfToOfficeProgress.Text = "0 %";
                    }

                    if (saveLocationLabel != null)
                    {
                        saveLocationLabel.Caption = SaveLocation;
                    }

                    return null;

                }, DispatcherPriority.DataBind, null);

                // The default stays in place when cancellation skips the conversion, so a skipped
                // item is still listed, as a failure row with the unknown-failure message.
                int resultCode = (int)PdfToX.ConversionResultStatus.Failure_Unknown;

                if (Worker.CancellationPending == false)
                {
                    using (TalretecParameterSetModule.TalretecParameterSet parameterSet = new TalretecParameterSetModule.TalretecParameterSet(10))
                    {
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_FORMAT, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.Format);
                        parameterSet.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PDF_PATH, filePath);                                        // Input File
                        parameterSet.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OUT_PATH, outPath);                                           // Output File
                        parameterSet.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PAGE_RANGE, pageRanges);                                  // Range
                        parameterSet.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PASSWORD, CurrentProperties.Password);                      // Password
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_DOCX_IMODE, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.DocxReconstructionMode);
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_DOCX_SUPPORT_RTL, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.DocxSupportRTL);
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_XLSX_SINGLE_TABLE, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.XlsxTablesOnSheet);
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_XLSX_TABLES_FROM_CONTENT, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.XlsxTablesFromContent);
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_IMAGE_CONVERSION_TYPE, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.ImageConversionType);
                        parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_IMAGE_PAGE_DPI, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, CurrentProperties.PdfToXProp.ImageDPI);

                        // OCR settings are sent only when a language is chosen; both the numeric
                        // code and the enum name are passed.
                        if (CurrentProperties.PdfToXProp.OCRLanguage != PdfToX.OCRLanguageCode.none)
                        {
                            parameterSet.SetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_CODE, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.OCRLanguage);   // OCR Language
                            parameterSet.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_LANGUAGE, CurrentProperties.PdfToXProp.OCRLanguage.ToString());
                        }

                        // The result code is read back from the same parameter set once this
                        // action returns, before the set is disposed.
                        Frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE, parameterSet);

                        resultCode = parameterSet.GetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_RESULT_CODE);
                    }
                }

                Frame.FrameWindow.Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate
                {
                    if (IsShow == false)
                        return null;

                    if (resultList != null)
                    {
                        // ListItem Data 생성
                        Data data = new Data(null, null, null);

                        // Success rows show the file name and keep outPath in Tag; failure rows
                        // show the file name and the error message on two lines, in failureColor,
                        // with Tag left null.
                        if (resultCode == (int)PdfToX.ConversionResultStatus.Success)
                        {
                            // 성공인 경우
                            data.Caption = fileName;
                            data.Image = HpdfApp.ImageManager.GetImage("convert_success.png");
                            data.Tag = outPath;
                        }
                        else
                        {
                            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                            stringBuilder.AppendLine(fileName);
                            stringBuilder.AppendLine(PdfToX.GetErrorMessage((PdfToX.ConversionResultStatus)resultCode));
                            data.Caption = stringBuilder.ToString();

                            data.Image = HpdfApp.ImageManager.GetImage("convert_fail.png");
                            data.Tag = null;
                            data.CaptionColor = failureColor;
                        }

                        resultList.AddItem(data);
                    }

                    return null;

                }, DispatcherPriority.DataBind, null);
            }

            // Setting e.Cancel makes RunWorkerCompleted report Cancelled, even if the last item
            // had already been processed when cancellation was requested.
            if (Worker.CancellationPending == true)
                e.Cancel = true;

            Frame.IsWorkerRunning = false;
        }

        /// <summary>
        /// Once the work ends, OK replaces Cancel and the bar is driven to its maximum; the three
        /// branches then report an error, a cancellation or a completed run.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CancelButton.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            OkButton.Visibility = Talretec.Controls.AttrType.Visibility.Visible;

            Frame.FrameWindow.Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate
            {
                if (IsShow == false)
                    return null;

                ((IHpdfProgressDialog)this).SetProgressValue((int)pdfToOfficeProgress.Max);
                return null;

            }, DispatcherPriority.DataBind, null);

            // Background Thread 에러 및 종료 처리
            if (e.Error != null)
            {
                Hide();

                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_W_UnknownCancel"));

                Close();
            }
            else if (e.Cancelled == true)
            {
                Frame.FrameWindow.Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate
                {
                    if (IsShow == false)
                        return null;

                    pdfToOfficeLabel.Caption = HpdfApp.StringManager.GetString("IDS_CancelConversion");

                    return null;

                }, DispatcherPriority.DataBind, null);
            }
            else
            {
                Frame.FrameWindow.Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate
                {
                    if (IsShow == false)
                        return null;

                    if (pdfToOfficeLabel != null && resultList != null)
                    {
                        string message = string.Empty;
                        // This update is queued at the same DataBind priority after every row
                        // addition, so ItemsCount includes all rows, failures as well as
                        // successes.
                        message = string.Format(HpdfApp.StringManager.GetFormatString("IDS_FILECOMVERT_COMPLETE"), resultList.ItemsCount);
                        pdfToOfficeLabel.Caption = message;
                    }

                    return null;

                }, DispatcherPriority.DataBind, null);
            }
        }

        /// <summary>
        /// Background Thread 초기화
        /// </summary>
        private void InitializeWorker()
        {
            // Idempotent, so the handlers are attached only once for each dialog instance.
            if (Worker != null)
                return;

            Worker = new BackgroundWorker();
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// 변환 작업 시작
        /// </summary>
        private void RunWorker()
        {
            // Does nothing while a run is in progress, so a second call cannot start an
            // overlapping conversion.
            if (Worker == null || Worker.IsBusy == true)
            {
                return;
            }

            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// 변환 작업 취소
        /// </summary>
        private void CancelWorker()
        {
            // The frame is first asked to abort the conversion action that is running, which
            // ExecuteSetAction is waiting on; CancelAsync then only sets the flag that the loop
            // checks before the next item.
            if (Worker != null && Worker.IsBusy == true)
            {
                Frame.ExecuteAction((int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE_CANCEL);
                Worker.CancelAsync();
            }
        }

        /// <summary>
        /// 변환된 파일이 저장된 위치를 탐색기에서 open
        /// </summary>
        /// <param name="outPath">변환된 파일</param>
        private void OpenSaveLocation(string outPath = "")
        {
            // The "/select," argument makes Explorer open the containing folder with the file
            // highlighted; a path that does not exist returns without doing anything.
            try
            {
                if (File.Exists(outPath) == false)
                    return;

                System.Diagnostics.Process.Start("explorer.exe", string.Format("/select,\"{0}\"", outPath));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 변환한 파일을 생성할 Full-Path 반환
        /// </summary>
        /// <param name="properties">변환할 Properties</param>
        /// <returns>변환한 파일을 생성할 Full-Path</returns>
        private string GetOutPath(HpdfProperties properties)
        {
            // Example: SaveLocation C:\Out, UserFileName "report" and format docx combine to
            // C:\Out\report.docx; the extension is the enum name, so jpeg gives .jpeg.
            if (properties == null || properties.PdfToXProp == null)
                return string.Empty;

            string outPath = string.Empty;

            // 사용자가 입력한 변환 파일의 이름 + 변환할 확장자
            outPath = System.IO.Path.Combine(SaveLocation, properties.UserFileName);
            outPath = System.IO.Path.ChangeExtension(outPath, properties.PdfToXProp.Format.ToString());

            // 포맷별 파일 이름 & 경로 조합 및 파일/폴더 이름 변경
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
                    // Document formats pass false to GetAutoPathNotExist along with the " ({0})"
                    // pattern, and the result is used as the file path.
                    outPath = HpdfPathUtil.GetAutoPathNotExist(outPath, false, " ({0})");
                    break;
                case PdfToX.Format.bmp:
                case PdfToX.Format.jpeg:
                case PdfToX.Format.png:
                case PdfToX.Format.tiff:
                case PdfToX.Format.gif:
                    // Image formats pass true, and the returned path is treated as a folder that
                    // gets its own last segment appended: a returned C:\Out\scan.png becomes
                    // C:\Out\scan.png\scan.png. Formats not listed keep the combined path.
                    outPath = HpdfPathUtil.GetAutoPathNotExist(outPath, true, " ({0})");
                    outPath = System.IO.Path.Combine(outPath, System.IO.Path.GetFileName(outPath));
                    break;
            }

            return outPath;
        }

        #region Interface implements

        void IHpdfProgressDialog.SetProgressValue(int value)
        {
            if (pdfToOfficeProgress != null)
            {
                pdfToOfficeProgress.Cur = value;
                // Integer division truncates: a value of 30 with Max 120 gives 3000 / 120 = 25, so
                // the text reads "25 %".
                pdfToOfficeProgress.Text = ((int)((100 * value) / pdfToOfficeProgress.Max)).ToString() + " %";
            }
        }

        void IHpdfProgressDialog.SetProgressMaxValue(int value)
        {
            if (pdfToOfficeProgress == null)
                return;

            // Only image output in ExtractPages mode uses the passed value; other formats use a
            // fixed maximum per format family, and unlisted formats get 0. An image conversion of
            // any other type leaves Max unchanged.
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
                    pdfToOfficeProgress.Max = 0;
                    break;
            }
        }

        #endregion
    }
}
