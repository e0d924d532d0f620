/*
 * Exports the document's selected area to SaveLocation on a BackgroundWorker and shows a progress
 * bar that can be cancelled. OnInitDialog finds the controls, registers the dialog as the frame's
 * ProgressDialogSite and starts the worker. Worker_DoWork writes a PDF directly when the target is
 * PDF. For any other target it writes a temporary PDF and converts it through the PDF-to-file
 * action in ConvertPdfToX. Worker_RunWorkerCompleted then reports the error or the cancellation,
 * or opens the saved file, and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Hpdf.Util;
using Hpdf.Define;

namespace Hpdf.Dialogs {
    internal class HpdfExportSelectedAreaProgressDialog : Dialog, IHpdfProgressDialog {
        /// <summary>
        /// Must be set before the dialog is shown, because OnInitDialog starts the worker. Its
        /// extension decides between a direct PDF export and a conversion.
        /// </summary>
        public string SaveLocation;
        private BackgroundWorker Worker;
        /// <summary>
        /// Assigned only in ConvertPdfToX. SetProgressMaxValue dereferences it, so it is null until
        /// a conversion has begun.
        /// </summary>
        private HpdfProperties CurrentProperties;

        private const int PdfToXActionId = (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE;
        private const int CancelPdfToXActionId = (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE_CANCEL;

        private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }

        private Progress ExportProgress;
        private DialogButton ExportCancelButton;

        #region Constructor & Destructor

        public HpdfExportSelectedAreaProgressDialog(Engine engine) : base(engine, "hpdf_export_selected_area_progress_dlg.xml") { }


        private bool disposed;
        /// <summary>
        /// A cacheable dialog is not torn down here, so it can be shown again; only a non-cacheable
        /// one is disposed.
        /// </summary>
        public override void Dispose() {
            if (disposed) {
                return;
            }

            if (!IsCacheable) {
                Dispose(true);
            }
        }

        /// <summary>
        /// Detaches the worker handlers before disposing the worker. Clearing ProgressDialogSite
        /// drops the frame's reference to this dialog.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposed) {
                return;
            }

            if (disposing) {
                if (Worker != null) {
                    Worker.DoWork -= Worker_DoWork;
                    Worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
                    Worker.Dispose();
                }
                Frame.ProgressDialogSite = null;
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }
        #endregion


		#region Member Functions

        private void UnregisterEvent() {
                }

        protected override void OnInitDialog() {
            base.OnInitDialog();

            Closing = impl_Closing;
            Frame.ProgressDialogSite = this;

            ExportProgress = Find("IDC_Export_Selected_Area_Progress", true) as Progress;
            if (ExportProgress != null) {
                ExportProgress.Text = "0 %";
                ExportProgress.Cur = 0;
            }

            ExportCancelButton = Find("IDC_Cancel", true) as DialogButton;
            if (ExportCancelButton != null) {
                ExportCancelButton.Commanding += ExportCancelButton_Commanding;
            }

            InitializeWorker();
            RunWorker();
        }

        /// <summary>
        /// A close request while the worker is busy is vetoed and turned into a cancel. The dialog
        /// closes later from Worker_RunWorkerCompleted, once IsBusy is false.
        /// </summary>
        private void impl_Closing(object sender, CancelEventArgs e) {
            if (Worker != null && Worker.IsBusy) {
                e.Cancel = true;
                CancelWorker();
            }
        }
        #endregion

        #region Event Handler
        private void ExportCancelButton_Commanding(object sender, EventArgs e) {
            CancelWorker();
        }
        #endregion

        private void Worker_DoWork(object sender, DoWorkEventArgs e) {
            Frame.IsWorkerRunning = true;

            // Takes the frame's ProxyLocker. It tries without waiting first and blocks this worker
            // thread only if the lock is not free.
            if (!Frame.ProxyLocker.WaitOne(0))
			    Frame.ProxyLocker.WaitOne();
			
            try {
			    // An empty target throws a bare Exception. It reaches Worker_RunWorkerCompleted as
			    // e.Error and produces only the generic not-exported warning.
			    if(string.IsNullOrEmpty(SaveLocation))
                    throw new Exception();

                string to_filepath = SaveLocation;
                // A non-PDF target is exported to a temporary PDF first. For example, SaveLocation
                // "out.docx" sends the export to a temp file, which ConvertPdfToX then turns into
                // out.docx.
                if (!HpdfPathUtil.IsPdfFormat(SaveLocation)) {
                    string temp_path = HpdfPathUtil.GetTempFilePath();
                    if (string.IsNullOrEmpty(temp_path))
                        throw new Exception();

                    to_filepath = temp_path;
                }

                // Cancellation is polled only here, before the export. The code below never checks
                // the flag again, so a later cancel depends on the action CancelWorker executes.
                if (Worker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }

                Frame.MarkerProxy.ExportToPdfFromSelectedArea(to_filepath);

                if (!HpdfPathUtil.IsPdfFormat(SaveLocation)) {
                    // The temporary PDF is deleted before the status is checked, so it is also
                    // removed after a failed conversion. A non-success status is thrown as a
                    // PdfToXException that carries the status.
                    PdfToX.ConversionResultStatus pdf_to_x_result = (PdfToX.ConversionResultStatus)ConvertPdfToX(to_filepath, SaveLocation, Frame.DocumentProxy.GetPassword());
                    File.Delete(to_filepath);
                    if (pdf_to_x_result != PdfToX.ConversionResultStatus.TALRETEC_PDFSDK_CRS_SUCCESS)
                        throw new PdfToXException(pdf_to_x_result);
                }
            }
            finally {
                // Resetting the flag in finally clears IsWorkerRunning even when the export or the
                // conversion throws.
                Frame.IsWorkerRunning = false;
            }
        }

        /// <summary>
        /// The dialog is hidden before any message box appears. Close is reached on every path.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            Hide();
            if (e.Error != null) {
                string warning_msg = HpdfApp.StringManager.GetString("IDS_SelectedAreaNotExported");
                // Two kinds of failure add a second line of detail: an output-file-open error, and
                // a PdfToX status, which is turned into its message text. Any other error shows
                // the base message alone.
                if (e.Error is HpdfAppModule.HpdfOutputFileOpenError) {
                    warning_msg += Environment.NewLine;
                    warning_msg += HpdfApp.StringManager.GetString("IDS_MSG_OutputFileOpenError");
                }
                else if (e.Error is PdfToXException) {
                    warning_msg += Environment.NewLine;
                    warning_msg += PdfToX.GetErrorMessage(((PdfToXException)e.Error).PdfToXResult);
                }
                HpdfApp.Framework.WarningMessage(warning_msg);
            }
            else if (e.Cancelled) {
                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_SelectedAreaNotExported"));
            }
            else {
                // Opens the requested file, which is the converted one rather than the temporary
                // PDF when a conversion ran.
                Frame.OpenDocument(SaveLocation);
            }

            Close();
        }

        private void InitializeWorker() {
            if (Worker != null)
                return;

            Worker = new BackgroundWorker();
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        private void RunWorker() {
            if (Worker == null || Worker.IsBusy)
                return;

            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Besides flagging the worker, this executes the conversion-cancel action on the frame,
        /// because DoWork stops checking CancellationPending once the export has started.
        /// </summary>
        private void CancelWorker() {
            if (Worker != null && Worker.IsBusy) {
                Worker.CancelAsync();
                Frame.ExecuteAction(CancelPdfToXActionId);
            }
        }

        private int ConvertPdfToX(string sourcePath, string destinationPath, string password) {
            // The format name is the extension, lowercased and without its dot; for example,
            // "Report.DOCX" gives "docx". JPEG-type paths are forced to "jpeg". Enum.Parse throws
            // for a name that is not a PdfToX.Format member, and that exception becomes the
            // worker's error.
            string format_str = Path.GetExtension(destinationPath).Substring(1).ToLower();
            if (HpdfPathUtil.IsJpecFormat(destinationPath))
                format_str = PdfToX.Format.jpeg.ToString();

            PdfToX.Format format = (PdfToX.Format)Enum.Parse(typeof(PdfToX.Format), format_str);
            CurrentProperties = HpdfProperties.GetCurrentDocProperties(string.Empty, format);

            int result = 1;
            // Inputs and the returned status share one parameter set. Format, paths, image
            // conversion type and DPI go in, and PDF_TO_X_RESULT is read back after
            // ExecuteSetAction returns.
            using (TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(10)) {
                paramSet.SetInt((int)HpdfAppModule.HpdfAppParameter.PDF_TO_X_FORMAT, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)format);
                paramSet.SetString((int)HpdfAppModule.HpdfAppParameter.PDF_TO_X_SOURCE_FILE_PATH, sourcePath);
                paramSet.SetString((int)HpdfAppModule.HpdfAppParameter.PDF_TO_X_DESTINATION_FILE_PATH, destinationPath);
                paramSet.SetInt((int)HpdfAppModule.HpdfAppParameter.PDF_TO_X_IMAGE_CONVERSION, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.ImageConversionType);
                paramSet.SetInt((int)HpdfAppModule.HpdfAppParameter.PDF_TO_X_IMAGE_DPI, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)CurrentProperties.PdfToXProp.ImageDPI);

                Frame.ExecuteSetAction(PdfToXActionId, paramSet);
                result = paramSet.GetInt((int)HpdfAppModule.HpdfAppParameter.PDF_TO_X_RESULT);
            }

            // For image targets the code looks for a page-numbered file beside the destination and
            // moves it onto the requested name. For example, source "t.pdf" and destination
            // "C:\out\a.png" give "C:\out\t_1.png", which is moved to a.png; for JPEG, "t_1.jpeg"
            // becomes "t_1.jpg" first. Any failure in this step returns the IO-error status.
            if (result == (int)PdfToX.ConversionResultStatus.TALRETEC_PDFSDK_CRS_SUCCESS && HpdfPathUtil.IsImageFormat(destinationPath)) {
                try {
                    string temp_path = Path.GetFileNameWithoutExtension(sourcePath) + "_1." + format;
                    string single_page_exported_file_path = Path.Combine(Path.GetDirectoryName(destinationPath), temp_path);

                    if (HpdfPathUtil.IsJpecFormat(single_page_exported_file_path))
                        single_page_exported_file_path = Path.ChangeExtension(single_page_exported_file_path, PdfToX.JpecExtension.jpg.ToString());

                    HpdfPathUtil.MoveFileWithOverwrite(single_page_exported_file_path, destinationPath);
                }
                catch (Exception) {
                    result = (int)PdfToX.ConversionResultStatus.TALRETEC_PDFSDK_CRS_IOERROR;
                    return result;
                }
            }
            return result;
        }

        void IHpdfProgressDialog.SetProgressValue(int value) {
            if (ExportProgress != null) {
                ExportProgress.Cur = (double)value;
                // The percentage is truncated: a value of 3 with Max 8 gives 37.5, shown as "37
                // %".
                ExportProgress.Text = ((int)(100 * value / ExportProgress.Max)).ToString() + " %";
            }
        }

        void IHpdfProgressDialog.SetProgressMaxValue(int value) {
            if (ExportProgress == null)
                return;

                double max = 0;
            // The maximum comes from the target format: a fixed ceiling for each format family, or
            // the passed value when pages are extracted to images. Other image conversion types
            // leave Max unchanged, and formats not listed set it to 0.
            switch(CurrentProperties.PdfToXProp.Format) {
                case PdfToX.Format.hwp:
                case PdfToX.Format.hwpx:
                    max = (int)PdfToX.MaxProgressValue.TalretecOffice;
                    break;
                case PdfToX.Format.show:
                case PdfToX.Format.cell:
                case PdfToX.Format.docx:
                case PdfToX.Format.pptx:
                case PdfToX.Format.xlsx:
                case PdfToX.Format.rtf:
                    max = (int)PdfToX.MaxProgressValue.MSOffice;
                    break;
                case PdfToX.Format.txt:
                case PdfToX.Format.html:
                    max = (int)PdfToX.MaxProgressValue.Text;
                    break;
                case PdfToX.Format.bmp:
                case PdfToX.Format.jpeg:
                case PdfToX.Format.png:
                case PdfToX.Format.tiff:
                case PdfToX.Format.gif:
                    switch (CurrentProperties.PdfToXProp.ImageConversionType) {
                        case PdfToX.Image.ConversionType.ExtractPages:
                            max = (double)value;
                            break;
                        case PdfToX.Image.ConversionType.ExtractImages:
                            max = (int)PdfToX.MaxProgressValue.Image;
                            break;
                        default:
                            return;
                    }
                    break;
            }
            ExportProgress.Max = max;
        }

    }
}
