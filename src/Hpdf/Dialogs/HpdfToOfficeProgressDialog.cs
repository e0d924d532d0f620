using System;
using System.Data;
using System.Windows.Threading;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Diagnostics;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;

namespace Hpdf.Dialogs
{
	/// <summary>
	/// Runs a batch conversion of the rows in PdfSources on a BackgroundWorker and shows progress
	/// and a result item for each file. The loop runs off the UI thread. Every control update from
	/// it is posted to the frame dispatcher and skipped once IsClosed is set.
	/// </summary>
	internal class HpdfToOfficeProgressDialog : Dialog, IHpdfProgressDialog
	{
		#region member variables
		//전체 PDF원본 리스트
		DataTable PdfSources;

		Image successIconImage;
		Image failureIconImage;
		System.Windows.Media.SolidColorBrush failureColor;

		public PdfToOffice.Define.Format ConversionFormat = PdfToOffice.Define.Format.docx;
		public PdfToOffice.Define.docx.SupportRTL WordSupportRTL = PdfToOffice.Define.docx.SupportRTL.enable;
		public PdfToOffice.Define.docx.ReconstructionMode WordReconstructionMode;
		public PdfToOffice.Define.xlsx.ExcelTablesOnSheet SpreadSheetTablesOnSheet = PdfToOffice.Define.xlsx.ExcelTablesOnSheet.PlaceAllTablesOnSingleSheet;
		public PdfToOffice.Define.xlsx.TablesFromContent SpreadSheetTablesFromContent;
		public PdfToOffice.Define.image.ConversionType ImageConversionType = PdfToOffice.Define.image.ConversionType.ExtractPages;
		public PdfToOffice.Define.image.DPI ImageDPI = PdfToOffice.Define.image.DPI.DPI_72;
		public PdfToOffice.Define.OCRLanguageCode OCRLanguageCode;
		public string SaveLocation;

		/// <summary>
		/// Progress 에 나오는 Label
		/// </summary>
		Label pdfToOfficeLabel;
		/// <summary>
		/// 전체 Progress 표시 부분
		/// </summary>
		Progress pdfToOfficeProgress;
		/// <summary>
		/// 저장 위치 타이틀 Label
		/// </summary>
		Label saveLocationTitleLabel;
		/// <summary>
		/// 저장위치 Label
		/// </summary>
		Label saveLocationLabel;
		/// <summary>
		/// PDF to office 의 결과 리스트
		/// </summary>
		List resultList;
		/// <summary>
		/// OK 버튼
		/// </summary>
		DialogButton okButton;
		/// <summary>
		/// Cancel 버튼
		/// </summary>
		DialogButton cancelButton;
		
		/// <summary>
		/// PDF to Office background 에서 동작
		/// </summary>
		BackgroundWorker convertWorker;

		// cancel 에 사용하기 위해 필요한 변수
		DoWorkEventArgs doWorkEventArgs;

		// Dialog 가 닫혔는지 여부
		bool IsClosed;

		/// <summary>
		/// 현재 Frame
		/// </summary>
		HpdfFrame Frame
		{
			get
			{
				return HpdfApp.Instance.Current;
			}
		}

		/// <summary>
		/// 성공 아이콘 이미지
		/// </summary>
		Image SuccessIconImage
		{
			get
			{
				return successIconImage;
			}
			set
			{
				// The setter owns one reference. Assigning a different image disposes the previous
				// one and adds one to the new image's RefCount. Assigning the same instance does
				// nothing, so its count is never raised twice. Assigning null only releases.
				if (Object.ReferenceEquals(successIconImage, value) == false)
				{
					if (successIconImage != null)
					{
						successIconImage.Dispose();
					}
					successIconImage = value;
					if (successIconImage != null)
					{
						successIconImage.RefCount += 1;
					}
				}
			}
		}

		/// <summary>
		/// 실패 아이콘 이미지
		/// </summary>
		Image FailureIconImage
		{
			get
			{
				return failureIconImage;
			}
			set
			{
				if (Object.ReferenceEquals(failureIconImage, value) == false)
				{
					if (failureIconImage != null)
					{
						failureIconImage.Dispose();
					}
					failureIconImage = value;
					if (failureIconImage != null)
					{
						failureIconImage.RefCount += 1;
					}
				}
			}
		}
		#endregion

		#region 흔한 Method
		/// <summary>
		/// Constructor 최초 생성
		/// </summary>
		/// <param name="engine"></param>
		public HpdfToOfficeProgressDialog(Engine engine) : base(engine, "pdf_to_office_progress_dlg.xml")
		{
			try
			{
				// If the folder lookup throws, SaveLocation stays null and clicking the
				// save-location label does nothing.
				SaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			catch (Exception)
			{
			}
		}

		private bool disposed;

		/// <summary>
		/// A cacheable dialog is kept for reuse, so its controls and images are released only when
		/// IsCacheable is false.
		/// </summary>
		public override void Dispose()
		{
			if (disposed == true)
			{
				return;
			}
			if (IsCacheable == false)
			{
				Dispose(true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposed == true)
			{
				return;
			}

			if (disposing == true)
			{
				SuccessIconImage = null;
				FailureIconImage = null;

				if (convertWorker != null)
				{
					convertWorker.Dispose();
				}

				// Undoes the registration made in OnInitDialog, so the frame no longer refers to
				// this dialog after disposal.
				Frame.ProgressDialogSite = null;

				if (pdfToOfficeLabel != null)
				{
					//Dispose
					pdfToOfficeLabel.Dispose();
				}
				
				if (pdfToOfficeProgress != null)
				{
					//Dispose
					pdfToOfficeProgress.Dispose();
				}
				
				if (saveLocationLabel != null)
				{
					//Dispose
					saveLocationLabel.Dispose();
				}
				
				if (resultList != null)
				{
					//Dispose
					resultList.Dispose();
				}
				
				if (cancelButton != null)
				{
					cancelButton.Dispose();
				}
				
				if (okButton != null)
				{
					//Dispose
					okButton.Dispose();
				}
			}

			base.Dispose(disposing);
			disposed = true;
		}

		/// <summary>
		/// Dialog 가 만들어지는 시점. Dialog 가 띄워지는 시점이 아님. 즉 이때 내가 원하는 대로 각각의 Dialog XML 에 설정한 control 을 초기화 해주면 됨.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// Registered before RunConversion starts the worker, so the frame already has this
			// dialog while the first file converts. PdfSources must be supplied through
			// AddDataTable before this point; otherwise RunConversion starts nothing.
			Frame.ProgressDialogSite = this;

			// Must run before RunConversion, because the actions the worker posts use the controls
			// found here.
			InitializeControls();
			//Dialog 초기화 후 바로 실행
			RunConversion();
		}

		/// <summary>
		/// 각각의 dialog control 을 초기화 하는 부분. 이벤트는 따로 뺌
		/// </summary>
		private void InitializeControls()
		{
			pdfToOfficeLabel = Find("IDC_PdfToOffice_Label") as Label;
			pdfToOfficeProgress = Find("IDC_PdfToOffice_Progress") as Progress;
			if (pdfToOfficeProgress != null)
			{
				pdfToOfficeProgress.Text = "0%";
			}


			saveLocationTitleLabel = Find("IDC_SaveLocation_Title") as Label;
			if (saveLocationTitleLabel != null)
			{
				saveLocationTitleLabel.Caption = HpdfApp.StringManager.GetString("IDS_SaveLocation") + " :";
			}
						
			saveLocationLabel = Find("IDC_SaveLocation") as Label;
			if(saveLocationLabel != null)
			{
				//클릭한 경우 이동
				System.Windows.Controls.Label saveLocationButton =saveLocationLabel.GetNativeImpl() as System.Windows.Controls.Label;
				if (saveLocationButton != null)
				{
					saveLocationButton.Foreground = System.Windows.Media.Brushes.Blue;
					saveLocationButton.MouseEnter += saveLocationLabel_MouseEnter;
					saveLocationButton.MouseLeave += saveLocationLabel_MouseLeave;
					saveLocationButton.MouseLeftButtonUp += saveLocationLabel_MouseLeftButtonUp;
				}
			}

			resultList = Find("IDC_PdfToOffice_ResultList") as List;
			if (resultList != null)
			{
				//아이템 더블클릭시 오픈
				resultList.ItemDoubleClick += resultList_ItemDoubleClick;

				SuccessIconImage = HpdfApp.ImageManager.GetImage("convert_success.png");
				FailureIconImage = HpdfApp.ImageManager.GetImage("convert_fail.png");
				failureColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(195, 85, 85));
			}

			cancelButton = Find("IDC_Cancel") as DialogButton;
			if (cancelButton != null)
			{
				cancelButton.Commanding += cancelButton_Commanding;
			}

			okButton = Find("IDC_Ok") as DialogButton;
			if (okButton != null)
			{
				okButton.Commanding += okButton_Commanding;
			}
		}

		/// <summary>
		/// 저장위치 Label 클릭시
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void saveLocationLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (String.IsNullOrEmpty(SaveLocation))
			{
				return;
			}

			try
			{
				Process.Start(SaveLocation);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 저장위치 Label Mouse 떼면서 색상 변경
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void saveLocationLabel_MouseLeave(object sender, MouseEventArgs e)
		{
			System.Windows.Controls.Label lbl = sender as System.Windows.Controls.Label;
			if (lbl != null)
			{
				lbl.Foreground = System.Windows.Media.Brushes.Blue;
				Mouse.OverrideCursor = null;
			}
		}

		/// <summary>
		/// 저장위치 Label Mouse 올리면서 색상 변경
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void saveLocationLabel_MouseEnter(object sender, MouseEventArgs e)
		{
			System.Windows.Controls.Label lbl = sender as System.Windows.Controls.Label;
			if (lbl != null)
			{
				lbl.Foreground = System.Windows.Media.Brushes.DarkBlue;
				Mouse.OverrideCursor = Cursors.Hand;
			}
		}

		/// <summary>
		/// PDF To Office 실행하는 Thread 실행시키는 Method
		/// </summary>
		private void RunConversion()
		{
			// With no rows, no worker is started and OnConvertCompleted never runs, so the buttons
			// keep their initial state.
			if (PdfSources == null || PdfSources.Rows == null || PdfSources.Rows.Count <= 0)
			{
				return;
			}

			//처음인 경우
			if (convertWorker == null)
			{				
				convertWorker = new BackgroundWorker();
				// Required for CancelAsync, which throws InvalidOperationException when
				// cancellation is not supported.
				convertWorker.WorkerSupportsCancellation = true;
				convertWorker.DoWork += OnConvertStart;//도우이벤트
				convertWorker.RunWorkerCompleted += OnConvertCompleted;
			}
			
			// Thread 실행 했지만 실행 시킨 후 끝나지 않은 경우
			if (convertWorker.IsBusy == true)
			{
				Framework framework = (Framework)HpdfApp.Framework;
				framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_CONVERSION_ERROR"));
				return;
			}

			// PDF To Office Thread 처리 시작
			convertWorker.RunWorkerAsync();
		}

		#endregion

		/// <summary>
		/// 배치를 실행했을때 저장되어 있던 리스트가 Add 되는 Method
		/// </summary>
		/// <param name="pdfFile"></param>
		public void AddDataTable(DataTable pdfFile)
		{
			PdfSources = pdfFile;
		}	

		/// <summary>
		/// PDF To Office background 에서 Convert 시작할때 Start 됨
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnConvertStart(object sender, DoWorkEventArgs e)
		{
			// Kept so CancelPdfToOffice can set Cancel on the running job's arguments. It is
			// assigned only once DoWork has started.
			doWorkEventArgs = e;

			for (int i = 0; i < PdfSources.Rows.Count; i++)
			{
				// Checked only between files. A file already handed to the core is stopped by the
				// cancel action in CancelPdfToOffice, not by this flag.
				if (convertWorker.CancellationPending == true)
				{
					break;
				}

				//원본 PDF 전체경로
				string pdfFullPath = PdfSources.Rows[i][(int)PdfSourceColumn.PdfPath] as string;

				//저장하는 전체경로와 파일명
				string outPath = HpdfToOfficeBatchDialog.GetOutPath(pdfFullPath, SaveLocation, ConversionFormat);
				
				//지정 Page
				string pdfPage = PdfSources.Rows[i][(int)PdfSourceColumn.Range] as string;

				string targetFormat = ConversionFormat.ToString();		

				//Progress 에 나오는 Label 에 표시되는 파일명이 너무 긴 경우 파일명을 짧게 해서 보여줌
				string fileName = Util.HpdfPathUtil.GetShortFileName(outPath, 350);


				//Progress 에 파일명 넣고 저장 경로를 Original PDF 가 있는 경로에 추가함
				Frame.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (IsClosed == true)
					{
						return;
					}

					if (pdfToOfficeLabel != null)
					{
						pdfToOfficeLabel.Desc = outPath;
						pdfToOfficeLabel.Caption = fileName + " " + HpdfApp.StringManager.GetString("IDS_Converting");
					}

					pdfToOfficeProgress.Text = "0 %";

					if (saveLocationLabel != null)
					{
						saveLocationLabel.Caption = SaveLocation;
					}
					
				}), DispatcherPriority.DataBind);
				
				int resultCode = -1;

				//서버안 Dll 넘기기 위한 Param
				using (TalretecParameterSetModule.TalretecParameterSet ohpss = new TalretecParameterSetModule.TalretecParameterSet(10))
				{
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Office_Type, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)ConversionFormat); //target format
					ohpss.SetString((int)TalretecParameterSetModule.eParameterID.Office_InputFilePath, pdfFullPath); // sourc pdf full path
					ohpss.SetString((int)TalretecParameterSetModule.eParameterID.Office_OutputFilePath, outPath); //output full path
					ohpss.SetString((int)TalretecParameterSetModule.eParameterID.Office_Page, pdfPage); // source Range
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Office_ReconstructionMode, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)WordReconstructionMode); // word Reconstruction mode
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Office_SupportRTL, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)WordSupportRTL); //Word RTL
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Office_SheetSepMode, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)SpreadSheetTablesOnSheet); // excel Sheet per tables
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Office_ExtractedTable, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)SpreadSheetTablesFromContent); //excel Table from content
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Image_ConversionType, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)ImageConversionType); //Image conversion type
					ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Image_DPI, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)ImageDPI); //DPI 
					// OCR parameters are sent only when a language is chosen. With none, the core
					// receives no language code.
					if (PdfToOffice.Define.OCRLanguageCode.none != OCRLanguageCode)
					{
						ohpss.SetInt((int)TalretecParameterSetModule.eParameterID.Office_LanguageCode, (int)TalretecParameterSetModule.TalretecParameterSet.ItemType.Int, (int)OCRLanguageCode); //OCR
						ohpss.SetString((int)TalretecParameterSetModule.eParameterID.Office_LanguageCode_String, OCRLanguageCode.ToString()); //OCR String
					}
					
					//PDF to Office Main 함수 실행
					Frame.ExecuteSetAction((int)ePublicAction.HPDF_PDFToPDENC, ohpss);

					// Read from the same parameter set after the core call returns, before the
					// using block disposes it.
					resultCode = ohpss.GetInt((int)TalretecParameterSetModule.eParameterID.Office_ResultCode);
				}

				// 현재 수행중인 파일의 결과 값을 결과리스트에 Add
				Frame.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (IsClosed == true)
					{
						return;
					}

					if (resultList != null)
					{
						Data data = new Data(null, null, null);

						// Only successful items carry outPath in Tag. Failed items keep a null
						// Tag, which makes a double-click on them do nothing.
						if (resultCode == Err.eResultCode.RC_OK)
						{
							data.Caption = fileName;
							data.Image = successIconImage;
							data.Tag = outPath;
						}
						else
						{
							data.Caption = fileName + "\r\n" + GetErrorMessage(resultCode);
							data.Image = failureIconImage;
							data.Tag = null;
							data.CaptionColor = failureColor;
						}

						resultList.AddItem(data);
					}
				}), DispatcherPriority.DataBind);
			}
		}

		
		/// <summary>
		/// PDF to Office background 에서 모든 Convert 가 끝나고 마지막에 호출됨
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnConvertCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			//cancel 버튼 비활성화
			cancelButton.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
			//확인 버튼 활성화
			okButton.Visibility = Talretec.Controls.AttrType.Visibility.Visible;

			//진행되고 있는 부분이 바껴야 하는 부분이므로
			Frame.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (IsClosed == true)
				{
					return;
				}

				if (pdfToOfficeLabel != null && resultList != null)
				{
					string progressLabel = String.Empty;
					// ItemsCount counts failed items as well as successful ones. For three files
					// with one failure, the message is formatted with 3.
					progressLabel = String.Format(HpdfApp.StringManager.GetFormatString("IDS_FILECOMVERT_COMPLETE"), resultList.ItemsCount);

					pdfToOfficeLabel.Caption = progressLabel;
				}				
			}), DispatcherPriority.DataBind);
		}
		#region Progress method
		/// <summary>
		/// 현재 수행 Convert에 대한 전체 Progress 최대 Count 설정
		/// </summary>
		/// <param name="maxProgress"></param>
		public void SetProgressMaxValue(int maxProgress)
		{
			if (pdfToOfficeProgress == null)
			{
				return;
			}

			// Formats not listed below leave Max at 0.
			int progressMaxValue = 0;

			switch (ConversionFormat)
			{
				case PdfToOffice.Define.Format.hwp:
				case PdfToOffice.Define.Format.hwpx:
					progressMaxValue = (int)PdfToOffice.Define.MaxProgressValue.TalretecOffice;
					break;
				case PdfToOffice.Define.Format.docx:
				case PdfToOffice.Define.Format.pptx:
				case PdfToOffice.Define.Format.xlsx:
				case PdfToOffice.Define.Format.rtf:
					progressMaxValue = (int)PdfToOffice.Define.MaxProgressValue.MSOffice;
					break;
				case PdfToOffice.Define.Format.txt:
				case PdfToOffice.Define.Format.html:
					progressMaxValue = (int)PdfToOffice.Define.MaxProgressValue.txt;
					break;
				//이미지 인경우
				case PdfToOffice.Define.Format.bmp:
				case PdfToOffice.Define.Format.jpeg:
				case PdfToOffice.Define.Format.png:
				case PdfToOffice.Define.Format.tiff:
				case PdfToOffice.Define.Format.gif:
					{
						//각 페이지별 추출
						//cxImage 형식 비트맵임 페이지 수만큼 필요
						if (ImageConversionType == PdfToOffice.Define.image.ConversionType.ExtractPages)
						{
							// One progress step per page, as counted by the caller.
							progressMaxValue = maxProgress;
						}
						else if (ImageConversionType == PdfToOffice.Define.image.ConversionType.ExtractImages)//이미지 추출
						{
							progressMaxValue = (int)PdfToOffice.Define.MaxProgressValue.Image;
						}
						else
						{
							// Any other image conversion type returns before the assignment,
							// leaving the previous Max in place.
							return;
						}
					}
					break;
				default:
					break;
			}

			pdfToOfficeProgress.Max = progressMaxValue;
		}

		/// <summary>
		/// 현재 수행 Convert에 대한 전체 ProgressBar의 Progress 현재값 설정
		/// </summary>
		/// <param name="value"></param>
		public void SetProgressValue(int value)
		{
			if (pdfToOfficeProgress != null)
			{
				//현재값
				pdfToOfficeProgress.Cur = value;
				//퍼센트 text
				pdfToOfficeProgress.Text = ((int)(100 * value / pdfToOfficeProgress.Max)).ToString() + " %";
			}

			//이미지 형식은 label 의 Caption을 각 페이지 번호에 맞게 변경해준다.
			if (pdfToOfficeLabel != null)
			{
				//각 페이지별 추출
				if (ConversionFormat == PdfToOffice.Define.Format.bmp || ConversionFormat == PdfToOffice.Define.Format.jpeg || ConversionFormat == PdfToOffice.Define.Format.png
					 || ConversionFormat == PdfToOffice.Define.Format.tiff || ConversionFormat == PdfToOffice.Define.Format.gif)
				{
					// Desc holds the outPath that OnConvertStart stored for the current file.
					string path = pdfToOfficeLabel.Desc;

					//파일명에 PageNumber 추가
					int pageNumber = value + 1;

					path = Util.HpdfPathUtil.ChangeLastChar(path, pageNumber.ToString());

					//Progress 에 나오는 Label 에 표시되는 파일명이 너무 긴 경우 파일명을 짧게해서 보여줌
					string fileName = Util.HpdfPathUtil.GetShortFileName(path, 350);
					
					pdfToOfficeLabel.Caption = fileName + " " + HpdfApp.StringManager.GetString("IDS_Converting");
				}
			}
		}
		#endregion

		/// <summary>
		/// 결과 코드 전달
		/// </summary>
		/// <param name="resultCode"></param>
		/// <returns></returns>
		private string GetErrorMessage(int resultCode)
		{
			// Several core result codes share one message. Any code not listed falls to the
			// generic conversion-error text.
			string errStr = "";
			switch (resultCode)
			{
				case 1:
				case 3:
				case 13:
				case 14:
				case 36:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_CONVERSION_FAIL");
					break;
				case 10:
				case 11:
				case 12:
				case 31:
				case 32:
				case 33:
				case 34:
				case 35:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_PASSWORD_PROTECT");
					break;
				case 20:
				case 21:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_UNSUPPORT_FORMAT");
					break;
				case 5:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_BAD_FILE");
					break;
				case 2:
				case 4:
				case 8:
				case 15:
				case 16:
				case 150:
				case 151:
				case 152:
				case 200:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_CONVERSION_ERROR");
					break;
				case 6:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_FILE_IO_ERROR");
					break;
				case 7:
				case 30:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_FILE_LOCKED");
					break;
				default:
					errStr = HpdfApp.StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_CONVERSION_ERROR");
					break;
			}

			return errStr;
		}

		/// <summary>
		/// 결과리스트에서 파일을 더블클릭하면 저장위치가 열림
		/// </summary>
		/// <param name="outPath"></param>
		private void OpenSaveLocation(string outPath = "")
		{
			// Explorer is asked to select the file only if it still exists; a failure to start
			// Explorer is ignored.
			try
			{
				if (System.IO.File.Exists(outPath))
				{
					System.Diagnostics.Process.Start("explorer.exe", String.Format("/select,\"{0}\"", outPath));
				}
			}
			catch (Exception)
			{
			}
		}
	
		void resultList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (resultList == null || resultList.SelectedItem.Tag == null)
			{
				return;
			}

			string outPath = resultList.SelectedItem.Tag as string;
			if (String.IsNullOrEmpty(outPath))
			{
				return;
			}
			

			// Image outputs are shown selected in Explorer rather than opened. Other formats open
			// as a document in the current frame.
			if( Util.HpdfPathUtil.IsImageFormat(outPath) )
			{
				System.Diagnostics.Process.Start("explorer.exe", String.Format("/select,\"{0}\"", outPath));
			}
			else
			{
				Frame.OpenDocument(outPath, string.Empty);
			}
		}

		void okButton_Commanding(object sender, EventArgs e)
		{
			OnOK();
		}

		void cancelButton_Commanding(object sender, EventArgs e)
		{
			CancelPdfToOffice();
		}

		/// <summary>
		/// OK 버튼 클릭
		/// </summary>
		protected override void OnOK()
		{
			base.OnOK();
		}

		/// <summary>
		/// Cancel 버튼 클릭
		/// </summary>
		protected override void OnCancel()
		{
			// IsClosed is set before the worker is cancelled, so dispatcher actions the loop has
			// already queued return without touching the controls of a closing dialog.
			IsClosed = true;
			CancelPdfToOffice();

			base.OnCancel();
		}

		/// <summary>
		/// 서버에 캔슬 만드는 method
		/// </summary>
		private void CancelPdfToOffice()
		{
			//PDF to office 동작중에 Cancel한 경우
			if (convertWorker != null && convertWorker.IsBusy == true)
			{   // call cancel in core module
				HpdfFrame frame = HpdfApp.Instance.Current;
				if (frame != null)
				{
					frame.ExecuteAction((int)ePublicAction.HPDF_CancelPDFToPDENC);
				}
				convertWorker.CancelAsync();
				doWorkEventArgs.Cancel = true;

				//진행되고 있는 부분이 바껴야 하는 부분이므로
				string progressLabel = pdfToOfficeLabel.Caption;
				try
				{
					// If either string lookup makes Replace throw, the caption is left unchanged.
					// OnConvertCompleted later replaces it with the completion text.
					progressLabel = progressLabel.Replace(HpdfApp.StringManager.GetString("IDS_Converting"), 
						HpdfApp.StringManager.GetString("IDS_CancelConversion"));
				}
				catch (Exception)
				{
				}
				pdfToOfficeLabel.Caption = progressLabel;
			}
		}

		/// <summary>
		/// Ordinals are the column indexes of the table passed to AddDataTable. Only Range and
		/// PdfPath are read here.
		/// </summary>
		private enum PdfSourceColumn : int
		{
			Name,
			Size,
			PagesCount,
			Range,
			PdfPath
		}
	}
}
