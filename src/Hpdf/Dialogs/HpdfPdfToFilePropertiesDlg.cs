/*
 * Shows and edits conversion settings (page range, output format and format-specific options) for
 * the PDF documents in PropertiesList, which must be filled before the dialog loads. OnInitDialog
 * looks up each control by id and attaches Commanding handlers. OnLoaded copies values from the
 * list into the controls, merging several documents so that a setting they disagree on shows as
 * blank or indeterminate. When there is exactly one document with pages, it loads a thumbnail
 * proxy for a page preview. On OK, ApplyCustomProperties writes the control values back into every
 * HpdfProperties, and the dialog stays open if the range text cannot be applied.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hpdf.Util;

namespace Hpdf.Dialogs
{
	public class HpdfPdfToFilePropertiesDlg : ParameterSetDlg
	{
		#region Member
		
		/// <summary>
		/// Documents being edited. OnLoaded reads them and ApplyCustomProperties writes the chosen
		/// settings back into the same objects.
		/// </summary>
		public List<HpdfProperties> PropertiesList;
		
		#region - Configuring Preview Area (Start) -
		/// <summary>
		/// When true, the preview pages follow the page numbers parsed from RangeEdit. When false,
		/// the preview uses every page of the single document.
		/// </summary>
		public bool PreviewWithCustomRange;
		
		/// <summary>
		/// 1-based page numbers the preview can show, where the slider position is an index into
		/// this list. When the range is not used, it is built once as 1..TotalPagesCount and kept
		/// for later calls.
		/// </summary>
		private List<int> CustomRangeList;
		/// <summary>
		/// 1-based page currently rendered in the preview. It starts at 0, so the first render
		/// always happens, and it lets UpdatePreviewImage skip redrawing the same page.
		/// </summary>
		private int CurrentPreviewImagePage;
		
		/// <summary>
		/// Renders page thumbnails for the single previewed document. It is null when there is no
		/// preview or when loading failed, and it is unloaded on dispose.
		/// </summary>
		private HpdfAppModule.HpdfToolThumbnailProxy ThumbnailGenerator;
		
		private Linear PreviewArea;
		private Border PreviewImageBorder;
		private Label PreviewImage;
		private Slider PageSlider;
		private Button PrevPageButton;
		private Edit CurPageEdit;
		private Label SeparatorLabel;
		private Label TotalPageLabel;
		private Button NextPageButton;
		#endregion
		
		#region - Configuring Document Info Area (Start) -
		private Label IconImageLabel;
		private Edit DocNameEdit;
		private Edit DocTypeEdit;
		private Edit DocPathEdit;
		private Edit DocSizeEdit;
		#endregion
		
		#region - Configuring Range Area (Start) -
		private Label RangeLabel;
		private Radio RangeRadio;
		private Edit RangeEdit;
		private Label RangeExampleLabel;
		#endregion
		
		#region - Configuring Advanced Config Area (Start) -
		private Combo FileTypeCombo;
		private GroupBox AdvancedConfigArea;
		private Grid AdvancedConfigGrid;
		private Check OCRSettingCheck;
		private Combo OCRSettingCombo;
		private Check RTLCheck;
		private Combo LayoutSettingCombo;
		private Check ConvertOnlyTableCheck;
		private Combo SheetSettingCombo;
		private Combo ConvertImageSettingCombo;
		private SpinCombo ImageDPISpinCombo;
		#endregion
		
		#region - Configuring Button Area (Start) -
		private DialogButton OkButton;
		private DialogButton OpenFileDialogButton;
		#endregion
		
		/// <summary>
		/// Makes Dispose run its cleanup once even if called repeatedly.
		/// </summary>
		private bool disposed;
		
		private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }
		#endregion
		
		#region Proeprty
		
		/// <summary>
		/// True only when exactly one document with at least one page was given and its thumbnail
		/// proxy loaded without throwing. Every preview method checks it before touching preview
		/// controls.
		/// </summary>
		public bool CanPdfPreview { get; private set; }
		
		#endregion

		
		/// <summary>
		/// The base class builds the controls from the named layout file. The list starts empty, so
		/// the caller adds documents before showing the dialog.
		/// </summary>
		public HpdfPdfToFilePropertiesDlg(Engine engine) : base(engine, "hpdf_convert_pdf_to_x_properties_dlg.xml")
		{
			PropertiesList = new List<HpdfProperties>();
		}

		#region - Main (Start) -
		/// <summary>
		/// Managed cleanup runs only when disposing is true. The thumbnail proxy is unloaded and
		/// released before the base class disposes the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;
			
			if (disposing)
			{
				if (PropertiesList != null)
					PropertiesList.Clear();
				if (CustomRangeList != null)
					CustomRangeList.Clear();
				
				if (ThumbnailGenerator != null)
				{
					ThumbnailGenerator.Unload();
					ThumbnailGenerator = null;
				}
				
				UnregisterEvent();
			}
			base.Dispose(disposing);
			
			disposed = true;
		}
		
		private void UnregisterEvent()
		{
			
		}
		#endregion
		
		#region - Initialize & Load Dialog Controls (Start) -
		/// <summary>
		/// Every lookup uses "as", so a missing or differently typed control yields null and its
		/// handler is simply not attached. The preview area starts collapsed and only becomes
		/// visible through UpdatePreview.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			
			#region - Configuring Preview Area (Start) -
			PreviewArea = Find("IDC_PreviewArea", true) as Linear;
			if (PreviewArea != null) PreviewArea.Visibility = AttrType.Visibility.Collapsed;
			
			PreviewImageBorder = Find("IDC_PreviewImageContainer", true) as Border;
			PreviewImage = Find("IDC_PreviewImageLabel", true) as Label;
			
			PageSlider = Find("IDC_PageSlider", true) as Slider;
			if (PageSlider != null) PageSlider.Commanding += PageSlider_Commanding;
			PrevPageButton = Find("IDC_PrevPageButton", true) as Button;
			if (PrevPageButton != null) PrevPageButton.Commanding += PrevPageButton_Commanding;
			CurPageEdit = Find("IDC_CurPageEdit", true) as Edit;
			if (CurPageEdit != null) CurPageEdit.Commanding += CurPageEdit_Commanding;
			SeparatorLabel = Find("IDC_SeparatorLabel", true) as Label;
			TotalPageLabel = Find("IDC_TotalPageLabel", true) as Label;
			NextPageButton = Find("IDC_NextPageButton", true) as Button;
			if (NextPageButton != null) NextPageButton.Commanding += NextPageButton_Commanding;
			#endregion
			
			#region - Configuring Document Info Area (Start) -
			IconImageLabel = Find("IDC_IconImage", true) as Label;
			DocNameEdit = Find("IDC_DocNameEdit", true) as Edit;
			DocTypeEdit = Find("IDC_DocTypeEdit", true) as Edit;
			DocPathEdit = Find("IDC_DocPathEdit", true) as Edit;
			DocSizeEdit = Find("IDC_DocSizeEdit", true) as Edit;
			#endregion
			
			#region - Configuring Range Area (Start) -
			RangeLabel = Find("IDC_RangeLabel", true) as Label;
			RangeRadio = Find("IDC_RangeRadio", true) as Radio;
			if (RangeRadio != null) RangeRadio.Commanding += RangeRadio_Commanding;
			RangeEdit = Find("IDC_RangeEdit", true) as Edit;
			if (RangeEdit != null) RangeEdit.Commanding += RangeEdit_Commanding;
			RangeExampleLabel = Find("IDC_RangeExampleLabel", true) as Label;
			#endregion
			
			#region - Configuring Advanced Config Area (Start) -
			FileTypeCombo = Find("IDC_FileType", true) as Combo;
			if (FileTypeCombo != null) FileTypeCombo.Commanding += FileTypeCombo_Commanding;
			AdvancedConfigArea = Find("IDC_AdvancedConfigArea", true) as GroupBox;
			AdvancedConfigGrid = Find("IDC_AdvancedConfigGrid", true) as Grid;
			OCRSettingCheck = Find("IDC_OCRSetting_Check", true) as Check;
			if (OCRSettingCheck != null) OCRSettingCheck.Commanding += OCRSettingCheck_Commanding;
			OCRSettingCombo = Find("IDC_OCRSetting_Combo", true) as Combo;
			RTLCheck = Find("IDC_RTL", true) as Check;
			LayoutSettingCombo = Find("IDC_LayoutSetting", true) as Combo;
			ConvertOnlyTableCheck = Find("IDC_ConvertOnlyTable", true) as Check;
			SheetSettingCombo = Find("IDC_SheetSetting", true) as Combo;
			ConvertImageSettingCombo = Find("IDC_ConvertImageSetting", true) as Combo;
			ImageDPISpinCombo = Find("IDC_ImageDPI", true) as SpinCombo;
			#endregion
			
			#region - Configuring Button Area (Start) -
			OkButton = Find("IDC_Ok", true) as DialogButton;
			OpenFileDialogButton = Find("IDC_OpenFile", true) as DialogButton;
			if (OpenFileDialogButton != null) OpenFileDialogButton.Commanding += OpenFileDialogButton_Commanding;
			#endregion
		}
		
		protected override void OnLoaded()
		{
			base.OnLoaded();
			
			InitializeDocInfoData();
			InitializeRangeData();
			InitializeAdvancedData();
			
			// A preview is offered only for one document with a known positive page count. With
			// several documents there is no single page sequence to browse.
			if (PropertiesList.Count == 1 && PropertiesList[0].TotalPagesCount > 0)
			{
				CanPdfPreview = true;
				
				if (ThumbnailGenerator == null) ThumbnailGenerator = new HpdfAppModule.HpdfToolThumbnailProxy();
				// Load can throw, for example on an unreadable file or a wrong password. The
				// exception is caught and only turns the preview off, so the dialog still opens.
				try
				{
					ThumbnailGenerator.Load(PropertiesList[0].LocalPath, PropertiesList[0].Password);
				}
				catch (Exception)
				{
					ThumbnailGenerator = null;
					CanPdfPreview = false;
				}
			}
			else
			{
				CanPdfPreview = false;
			}
			
			// Remove Talretec convert only for officefiles
			if (!PdfToX.CanConvertToHwp())
			{
				var c = FileTypeCombo;
				if (c != null)
				{
					try
					{
						// Walks backwards so that RemoveAt does not shift items that have not been
						// visited yet. Both hwp and hwpx entries are removed when that conversion
						// is unavailable.
						for (var i = c.ItemsSource.Count-1; i >= 0; i--)
						{
							var tag = c.ItemsSource.GetAt(i).Tag.ToString();
							if (tag == "hwp" || tag == "hwpx")
								c.ItemsSource.RemoveAt(i);
						}
					}
					catch (Exception)
					{
						
					}
				}
			}
			
			// Runs after the Initialize calls, because UpdatePreview reads RangeEdit and the
			// slider. Focus goes to the page box so the user can type a page number at once.
			if (CanPdfPreview)
			{
				UpdatePreview((int)PageSlider.Cur);
				CurPageEdit.Focus();
				CurPageEdit.SelectAll();
			}
			// These must follow InitializeRangeData and InitializeAdvancedData, since the radio
			// index and the OCR check state and format selection they set decide what these
			// methods enable or show.
			UpdateRangeControls();
			UpdateAdvancedControls();
			
			Update(-1);
		}
		
		public override void Update(int flag)
		{
			base.Update(flag);
		}
		#endregion
		
		#region - Event Handler Of Dialog Controls (Start) -
		protected override void OnOK()
		{
			// Uses strict mode (allowReconstruct false), so a range that cannot be rebuilt for
			// some document fails validation. Documents handled before the failing one already
			// hold the new values.
			var result = ApplyCustomProperties(RangeEdit.Text, false);
			if (!result)
			{
				// Leaves the dialog open and selects the range text for correction, because
				// base.OnOK is not reached.
				HpdfApp.Framework.InfoMessage(HpdfApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
				RangeEdit.Focus();
				RangeEdit.SelectAll();
				return;
			}
			
			base.OnOK();
		}

		private void PageSlider_Commanding(object sender, EventArgs e)
		{
			UpdatePreview((int)PageSlider.Cur);
		}
		
		private void PrevPageButton_Commanding(object sender, EventArgs e)
		{
			// Out-of-range targets are clamped downstream, so pressing here on the first page
			// stays on page 1. The button is also disabled there.
			UpdatePreview((int)PageSlider.Cur - 1);
		}
		
		private void CurPageEdit_Commanding(object sender, EventArgs e)
		{
			try
			{
				// The box shows 1-based numbers, while the slider uses 0-based indexes.
				// Non-numeric text makes int.Parse throw, which is caught, so the preview stays
				// unchanged. A too-large number is clamped to the last page.
				var userPageIndex = int.Parse(CurPageEdit.Text) - 1;
				UpdatePreview(userPageIndex);
			}
			catch (Exception)
			{
				
			}
		}
		
		private void NextPageButton_Commanding(object sender, EventArgs e)
		{
			UpdatePreview((int)PageSlider.Cur + 1);
		}
		
		private void RangeRadio_Commanding(object sender, EventArgs e)
		{
			// Refreshes the range edit first so that, with PreviewWithCustomRange set, the preview
			// page list is rebuilt from the current text.
			UpdateRangeControls();
			UpdatePreview((int)PageSlider.Cur);
		}
		
		private void RangeEdit_Commanding(object sender, EventArgs e)
		{
			UpdateRangeControls();
			UpdatePreview((int)PageSlider.Cur);
		}
		
		private void FileTypeCombo_Commanding(object sender, EventArgs e)
		{
			UpdateAdvancedControls();
		}
		
		private void OCRSettingCheck_Commanding(object sender, EventArgs e)
		{
			UpdateAdvancedControls();
		}

		private void OpenFileDialogButton_Commanding(object sender, EventArgs e)
		{
			// Collects the local path of every document and starts one process with them. Nothing
			// happens when the list is empty.
			var pathList = new List<string>();
			foreach (var p in PropertiesList)
				pathList.Add(p.LocalPath);
			if (pathList.Count == 0)
				return;
			
			HpdfProcess.Start(pathList);
		}
		#endregion
		
		#region - Implmentation (Start) -
		/// <summary>
		/// Controls are updated before the image because UpdatePreviewControls rebuilds
		/// CustomRangeList, which UpdatePreviewImage then indexes.
		/// </summary>
		private void UpdatePreview(int customPageIndex)
		{
			if (CanPdfPreview)
			{
				PreviewArea.Visibility = AttrType.Visibility.Visible;
				UpdatePreviewControls(customPageIndex);
				UpdatePreviewImage(customPageIndex);
			}
			else
			{
				PreviewArea.Visibility = AttrType.Visibility.Collapsed;
			}
		}
		
		/// <summary>
		/// Clamps the requested index into the list and syncs slider, page box, total label and
		/// arrow buttons. Example: 5 pages, no custom range, index 7 becomes 4. The slider runs
		/// 0..4, the box shows "5/5", Next is disabled and Prev is enabled.
		/// </summary>
		private void UpdatePreviewControls(int customPageIndex)
		{
			if (!CanPdfPreview)
				return;
			
			// Calc CustomRangeList
			if (PreviewWithCustomRange)
			{
				// Recomputed on every call from the current range text, against the page count of
				// the single document.
				HpdfRangeUtil.RangeToPageIndexes(RangeEdit.Text, PropertiesList[0].TotalPagesCount, out CustomRangeList);
			}
			else if (CustomRangeList == null)
			{
				CustomRangeList = new List<int>();
				for (int i = 1; i <= PropertiesList[0].TotalPagesCount; i++)
					CustomRangeList.Add(i);
			}
			// An empty page list, such as range text with no valid pages, leaves all preview
			// controls as they were.
			if (CustomRangeList.Count == 0)
				return;
			
			// Update PageSlider
			customPageIndex = Math.Max(customPageIndex, 0);
			customPageIndex = Math.Min(customPageIndex, CustomRangeList.Count - 1);
			PageSlider.Min = 0;
			PageSlider.Max = CustomRangeList.Count - 1;
			PageSlider.Cur = customPageIndex;
			// A single page leaves nothing to slide between, so the slider and both arrows are
			// disabled.
			if (CustomRangeList.Count > 1)
				PageSlider.IsEnabled = true;
			else
				PageSlider.IsEnabled = false;
			
			// Update Labels
			CurPageEdit.Text = (customPageIndex + 1).ToString();
			SeparatorLabel.Caption = "/";
			TotalPageLabel.Caption = CustomRangeList.Count.ToString();
			
			// Update Buttons
			if (CustomRangeList.Count > 1 && customPageIndex > 0)
				PrevPageButton.IsEnabled = true;
			else
				PrevPageButton.IsEnabled = false;
			
			if (CustomRangeList.Count > 1 && customPageIndex < CustomRangeList.Count - 1)
				NextPageButton.IsEnabled = true;
			else
				NextPageButton.IsEnabled = false;
		}

		private void UpdatePreviewImage(int customPageIndex)
		{
			if (!CanPdfPreview)
				return;
			if (CustomRangeList.Count == 0)
				return;
			
			// Clamps again because callers pass raw indexes. Example: list [3,7] with index 1
			// gives page 7, which becomes thumbnail index 6 after the 1-based to 0-based step
			// below.
			customPageIndex = Math.Max(customPageIndex, 0);
			customPageIndex = Math.Min(customPageIndex, CustomRangeList.Count - 1);
			var pageIndex = CustomRangeList[customPageIndex];
			// Keeps the page number within 1..TotalPagesCount even if the parsed range named pages
			// outside the document.
			pageIndex = Math.Max(pageIndex, 1);
			pageIndex = Math.Min(pageIndex, PropertiesList[0].TotalPagesCount);
			if (CurrentPreviewImagePage == pageIndex)
				return;
			
			var pdfIndex = pageIndex - 1;
			// The thumbnail is requested at the container's current size, and the label is then
			// resized to the image actually returned.
			var hbitmap = ThumbnailGenerator.GetThumbnailBitmap(pdfIndex, (int)PreviewImageBorder.Width, (int)PreviewImageBorder.Height, true, true);
			var image = Image.CreateFromHBitmap(Hpdf.HpdfApp.ControlEngine, hbitmap);
			PreviewImage.Width = image.Width;
			PreviewImage.Height = image.Height;
			PreviewImage.Image = image;
			
			CurrentPreviewImagePage = pageIndex;
		}
		
		/// <summary>
		/// Index -1 means no radio is chosen, which happens when the range is unsupported or
		/// differs between documents. The edit is then disabled and cleared.
		/// </summary>
		private void UpdateRangeControls()
		{
			switch (RangeRadio.SelectedIndex)
			{
				case -1: // Unsupported Range
					RangeEdit.IsEnabled = false;
					RangeEdit.Text = "";
					break;
				case 0: // Total Page
					RangeEdit.IsEnabled = false;
					// For one document the whole range is shown explicitly, for example "1-12".
					// Several documents may have different page counts, so the text is left empty.
					if (PropertiesList.Count == 1)
						RangeEdit.Text = "1-" + PropertiesList[0].TotalPagesCount;
					else
						RangeEdit.Text = "";
					break;
				case 1: // Page Range
					// Custom range: the edit becomes editable and keeps whatever text it already
					// has.
					RangeEdit.IsEnabled = true;
					break;
			}
		}
		
		private void UpdateAdvancedControls()
		{
			// The language combo is enabled only when the OCR check is definitely on. An
			// indeterminate check (null), shown when documents disagree, counts as off.
			if (OCRSettingCheck.IsChecked == true)
			{
				OCRSettingCombo.IsEnabled = true;
			}
			else if (OCRSettingCheck.IsChecked == false)
			{
				OCRSettingCombo.IsEnabled = false;
			}
			else // null, Unsupported property
			{
				OCRSettingCombo.IsEnabled = false;
			}
			
			try
			{
				// The selected item's tag is parsed case-insensitively into a format. If this
				// fails, for example because nothing is selected or the tag is not a format name,
				// the catch collapses the whole advanced area.
				var selectedFormat = (PdfToX.Format)Enum.Parse(typeof(PdfToX.Format), FileTypeCombo.GetSelectedItem().Tag as string, true);
				AdvancedConfigArea.Visibility = AttrType.Visibility.Visible;
				switch (selectedFormat)
				{
					case PdfToX.Format.hwp:
					case PdfToX.Format.hwpx:
					case PdfToX.Format.docx:
					case PdfToX.Format.rtf:
						// Each branch first collapses every row (null selects all rows) and then
						// shows only the rows that apply to the chosen format.
						ChangeRowVisibility(null, AttrType.Visibility.Collapsed);
						ChangeRowVisibility(AdvancedConfigRowIndex.OCRSetting, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.RTL, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.LayoutSetting, AttrType.Visibility.Visible);
						break;
					case PdfToX.Format.cell:
					case PdfToX.Format.xlsx:
						ChangeRowVisibility(null, AttrType.Visibility.Collapsed);
						ChangeRowVisibility(AdvancedConfigRowIndex.OCRSetting, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.ConvertOnlyTable, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.SheetSetting, AttrType.Visibility.Visible);
						break;
					case PdfToX.Format.bmp:
					case PdfToX.Format.jpeg:
					case PdfToX.Format.png:
					case PdfToX.Format.tiff:
					case PdfToX.Format.gif:
						ChangeRowVisibility(null, AttrType.Visibility.Collapsed);
						ChangeRowVisibility(AdvancedConfigRowIndex.ConvertImageSetting, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.ImageDPI, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.BLANK_1, AttrType.Visibility.Hidden);
						break;
					default:
						ChangeRowVisibility(null, AttrType.Visibility.Collapsed);
						ChangeRowVisibility(AdvancedConfigRowIndex.OCRSetting, AttrType.Visibility.Visible);
						ChangeRowVisibility(AdvancedConfigRowIndex.BLANK_1, AttrType.Visibility.Hidden);
						ChangeRowVisibility(AdvancedConfigRowIndex.BLANK_2, AttrType.Visibility.Hidden);
						break;
				}
			}
			catch
			{
				AdvancedConfigArea.Visibility = AttrType.Visibility.Collapsed;
			}
		}
		
		/// <summary>
		/// A null rowIndex applies the visibility to every grid row. Otherwise only the row whose
		/// number equals the enum value changes, so the enum values must match the grid's row
		/// order.
		/// </summary>
		private void ChangeRowVisibility(AdvancedConfigRowIndex? rowIndex, AttrType.Visibility visibility)
		{
			for (int row = 0; row < AdvancedConfigGrid.RowCount; ++row)
			{
				if ((rowIndex.HasValue == false) || ((int)rowIndex.Value == row))
				{
					var rowWidgets = AdvancedConfigGrid.GetRowWidget(row);
					foreach (var w in rowWidgets)
					{
						if (w != null)
							w.Visibility = visibility;
					}
				}
			}
		}
		
		private void InitializeDocInfoData()
		{
			if (PropertiesList.Count == 0)
				return;
			
			// Name, type and directory start from the first document. In the multi-document loop
			// they act as values that get replaced once any document differs.
			string filePath = PropertiesList[0].FilePath;
			string fileType = PropertiesList[0].FileType;
			string fileName = PropertiesList[0].UserFileName;
			string fileDir = PropertiesList[0].UserFileDirectory;
			
			if (PropertiesList.Count == 1)
			{
				// For a single document with an empty FilePath, all info fields are left
				// untouched.
				if (string.IsNullOrEmpty(filePath))
					return;
				
				IconImageLabel.Image = Image.CreateFromIcon(Engine, PropertiesList[0].LocalPath);
				DocNameEdit.Text = fileName;
				DocTypeEdit.Text = fileType;
				DocPathEdit.Text = fileDir;
				DocSizeEdit.Text = HpdfPathUtil.ByteToString(PropertiesList[0].FileSize);
			}
			else if (PropertiesList.Count > 1)
			{
				long totalFileSize = 0;
				foreach (var p in PropertiesList)
				{
					// Once replaced by the "multiple" text, the value no longer equals any real
					// type or directory, so it stays replaced for the rest of the loop.
					if (fileType != DocInfoHelper.GetFileType(p.LocalPath))
						fileType = HpdfApp.StringManager.GetString("IDS_MultipleTypes");
					if (fileDir != p.UserFileDirectory)
						fileDir = HpdfApp.StringManager.GetString("IDS_MultipleLocations");
					// Sizes are summed across documents. Example: 1,000 and 3,000 bytes show a
					// 4,000-byte total formatted by ByteToString.
					totalFileSize += p.FileSize;
				}
				
				IconImageLabel.Image = HpdfApp.ImageManager.GetImage("lg_copy.png");
				DocNameEdit.Text = string.Format(HpdfApp.StringManager.GetFormatString("IDS_PluralFile"), PropertiesList.Count);
				DocTypeEdit.Text = fileType;
				DocPathEdit.Text = fileDir;
				DocSizeEdit.Text = HpdfPathUtil.ByteToString(totalFileSize);
			}
		}
		
		private void InitializeRangeData()
		{
			if (PropertiesList.Count == 0)
				return;
			
			if (PropertiesList.Count == 1)
			{
				// Single document: null means the range is unsupported. Empty text or exactly
				// "1-N" means the whole document, so for 10 pages "1-10" selects Total while "2-5"
				// selects Range.
				if (PropertiesList[0].Range == null) // Unsupported
				{
					RangeRadio.SelectedIndex = -1;
				}
				else if (PropertiesList[0].Range == "" || PropertiesList[0].Range == ("1-" + PropertiesList[0].TotalPagesCount)) // Total
				{
					RangeRadio.SelectedIndex = 0;
				}
				else // Range
				{
					RangeRadio.SelectedIndex = 1;
					RangeEdit.Text = PropertiesList[0].Range;
				}
			}
			else if (PropertiesList.Count > 1)
			{
				// Several documents: the shared range survives only if every document has the same
				// text. Any difference leaves null, which selects nothing. Unlike the single case,
				// "1-N" is not recognised as the whole document here.
				var range = PropertiesList[0].Range;
				foreach (var p in PropertiesList)
				{
					if (range != p.Range)
						range = null;
				}
				
				if (range == null) // Unsupported, Mismatch
				{
					RangeRadio.SelectedIndex = -1;
				}
				else if (range == "") // Total
				{
					RangeRadio.SelectedIndex = 0;
				}
				else // Range
				{
					RangeRadio.SelectedIndex = 1;
					RangeEdit.Text = range;
				}
			}
		}

		private void InitializeAdvancedData()
		{
			// Returns early when the first document carries no conversion settings.
			if (PropertiesList.Count == 0 || PropertiesList[0].PdfToXProp == null)
				return;
			
			PdfToX.Format? pdfToXFormat = PropertiesList[0].PdfToXProp.Format;
			PdfToX.OCRLanguageCode? pdfToXLanguage = PropertiesList[0].PdfToXProp.OCRLanguage;
			PdfToX.Docx.SupportRTL? pdfToXSupportRTL = PropertiesList[0].PdfToXProp.DocxSupportRTL;
			PdfToX.Docx.ReconstructionMode? pdfToXReconstructionMode = PropertiesList[0].PdfToXProp.DocxReconstructionMode;
			PdfToX.Xlsx.TablesFromContent? pdfToXTablesFromContent = PropertiesList[0].PdfToXProp.XlsxTablesFromContent;
			PdfToX.Xlsx.ExcelTablesOnSheet? pdfToXTablesOnSheet = PropertiesList[0].PdfToXProp.XlsxTablesOnSheet;
			PdfToX.Image.ConversionType? pdfToXImageConversionType = PropertiesList[0].PdfToXProp.ImageConversionType;
			var pdfToXImageDPI = PropertiesList[0].PdfToXProp.ImageDPI;
			
			// Each setting starts as the first document's value and turns null as soon as a
			// document differs. It then stays null, so after the loop null means "mixed". DPI uses
			// 0 for the same purpose, for example 150, 150 and 300 give 0.
			foreach (var p in PropertiesList)
			{
				if (pdfToXFormat != p.PdfToXProp.Format)
					pdfToXFormat = null;
				if (pdfToXLanguage != p.PdfToXProp.OCRLanguage)
					pdfToXLanguage = null;
				if (pdfToXSupportRTL != p.PdfToXProp.DocxSupportRTL)
					pdfToXSupportRTL = null;
				if (pdfToXReconstructionMode != p.PdfToXProp.DocxReconstructionMode)
					pdfToXReconstructionMode = null;
				if (pdfToXTablesFromContent != p.PdfToXProp.XlsxTablesFromContent)
					pdfToXTablesFromContent = null;
				if (pdfToXTablesOnSheet != p.PdfToXProp.XlsxTablesOnSheet)
					pdfToXTablesOnSheet = null;
				if (pdfToXImageConversionType != p.PdfToXProp.ImageConversionType)
					pdfToXImageConversionType = null;
				if (pdfToXImageDPI != p.PdfToXProp.ImageDPI)
					pdfToXImageDPI = 0;
				
				if (pdfToXFormat != null)
					pdfToXFormat = p.PdfToXProp.Format;
				if (pdfToXLanguage != null)
					pdfToXLanguage = p.PdfToXProp.OCRLanguage;
				if (pdfToXSupportRTL != null)
					pdfToXSupportRTL = p.PdfToXProp.DocxSupportRTL;
				if (pdfToXReconstructionMode != null)
					pdfToXReconstructionMode = p.PdfToXProp.DocxReconstructionMode;
				if (pdfToXTablesFromContent != null)
					pdfToXTablesFromContent = p.PdfToXProp.XlsxTablesFromContent;
				if (pdfToXTablesOnSheet != null)
					pdfToXTablesOnSheet = p.PdfToXProp.XlsxTablesOnSheet;
				if (pdfToXImageConversionType != null)
					pdfToXImageConversionType = p.PdfToXProp.ImageConversionType;
				if (pdfToXImageDPI != 0)
					pdfToXImageDPI = p.PdfToXProp.ImageDPI;
			}
			
			string value = "";
			Combo combo = null;
			
			// Selects the item whose tag equals the enum name, compared case-sensitively. If no
			// tag matches, the previous selection is kept. A mixed value clears the selection.
			value = (pdfToXFormat != null) ? pdfToXFormat.ToString() : "";
			combo = FileTypeCombo;
			if (value != "")
			{
				for (var i = 0; i < combo.ItemsSource.Count; i++)
				{
					var data = combo.ItemsSource.GetAt(i);
					if (value == (data.Tag as string))
					{
						combo.SelectedIndex = i;
						break;
					}
				}
			}
			else // if (value == "")
			{
				combo.SelectedIndex = -1;
			}
			
			value = (pdfToXLanguage != null) ? pdfToXLanguage.ToString() : "";
			combo = OCRSettingCombo;
			if (value != "")
			{
				// The language "none" is shown as the OCR check turned off. Any other language
				// turns the check on and selects that language. Mixed languages give an
				// indeterminate check.
				if (value == PdfToX.OCRLanguageCode.none.ToString())
				{
					OCRSettingCheck.IsChecked = false;
				}
				else
				{
					OCRSettingCheck.IsChecked = true;
					
					for (var i = 0; i < combo.ItemsSource.Count; i++)
					{
						var data = combo.ItemsSource.GetAt(i);
						if (value == (data.Tag as string))
						{
							combo.SelectedIndex = i;
							break;
						}
					}
				}
			}
			else // if (value == "")
			{
				OCRSettingCheck.IsChecked = null;
			}
			
			if (pdfToXSupportRTL == PdfToX.Docx.SupportRTL.enable)
			{
				RTLCheck.IsChecked = true;
			}
			else if (pdfToXSupportRTL == PdfToX.Docx.SupportRTL.disable)
			{
				RTLCheck.IsChecked = false;
			}
			else
			{
				RTLCheck.IsChecked = null;
			}
			
			value = (pdfToXReconstructionMode != null) ? pdfToXReconstructionMode.ToString() : "";
			combo = LayoutSettingCombo;
			if (value != "")
			{
				for (var i = 0; i < combo.ItemsSource.Count; i++)
				{
					var data = combo.ItemsSource.GetAt(i);
					if (value == (data.Tag as string))
					{
						combo.SelectedIndex = i;
						break;
					}
				}
			}
			else // if (value == "")
			{
				combo.SelectedIndex = -1;
			}
			
			value = (pdfToXTablesOnSheet != null) ? pdfToXTablesOnSheet.ToString() : "";
			combo = SheetSettingCombo;
			if (value != "")
			{
				for (var i = 0; i < combo.ItemsSource.Count; i++)
				{
					var data = combo.ItemsSource.GetAt(i);
					if (value == (data.Tag as string))
					{
						combo.SelectedIndex = i;
						break;
					}
				}
			}
			else // if (value == "")
			{
				combo.SelectedIndex = -1;
			}

			// The mapping is inverted: "convert only tables" checked means tables from content are
			// disabled, and unchecked means they are enabled.
			if (pdfToXTablesFromContent == PdfToX.Xlsx.TablesFromContent.disable)
			{
				ConvertOnlyTableCheck.IsChecked = true;
			}
			else if (pdfToXTablesFromContent == PdfToX.Xlsx.TablesFromContent.enable)
			{
				ConvertOnlyTableCheck.IsChecked = false;
			}
			else
			{
				ConvertOnlyTableCheck.IsChecked = null;
			}
			
			value = (pdfToXImageConversionType != null) ? pdfToXImageConversionType.ToString() : "";
			combo = ConvertImageSettingCombo;
			if (value != "")
			{
				for (var i = 0; i < combo.ItemsSource.Count; i++)
				{
					var data = combo.ItemsSource.GetAt(i);
					if (value == (data.Tag as string))
					{
						combo.SelectedIndex = i;
						break;
					}
				}
			}
			else // if (value == "")
			{
				combo.SelectedIndex = -1;
			}
			
			// A mixed or zero DPI shows an empty spin box, which ApplyCustomProperties reads as
			// "leave DPI unchanged".
			if (pdfToXImageDPI > 0)
				ImageDPISpinCombo.Value = pdfToXImageDPI;
			else
				ImageDPISpinCombo.Text = "";
		}

		/// <returns> false: customRange ReconstructionNotPossible(:ReconstructionError), true: possible </returns>
		private bool ApplyCustomProperties(string userRange, bool allowReconstruct)
		{
			// The loop stops after the first document whose range fails in strict mode. With
			// allowReconstruct true, the rebuilt range is always stored and the method never
			// returns false.
			bool result = true;
			
			foreach (var p in PropertiesList)
			{
				if (result == false)
					break;
				
				// With no radio selected (-1), each document keeps its existing Range.
				switch (RangeRadio.SelectedIndex)
				{
					case 0: // Total Page
						p.Range = "";
						break;
					case 1: // Page Range
						string customRangeResult;
						bool customRangeReconstructionNotPossible;
						// Reconstructed against each document's own page count, so the same text
						// can produce a different range per document.
						HpdfRangeUtil.ReconstructRange(userRange, p.TotalPagesCount, out customRangeResult, out customRangeReconstructionNotPossible);
						if (allowReconstruct)
							p.Range = customRangeResult;
						else if (customRangeReconstructionNotPossible)
							result = false;
						else // if (!allowReconstruct && !customRangeReconstructionNotPossible)
							p.Range = customRangeResult;
						break;
					case -1: // Unsupported Range
						break;
				}
				
				// A setting is written only when its control holds a definite value. Indeterminate
				// checks (null) and any failing tag parse leave the document's existing value, and
				// tags are parsed case-insensitively.
				if (p.PdfToXProp != null)
				{
					try
					{
						object enumValue = Enum.Parse(typeof(PdfToX.Format), (string) FileTypeCombo.GetSelectedItem().Tag, true);
						p.PdfToXProp.Format = (PdfToX.Format) enumValue;
					}
					catch
					{
					}
					
					// OCRSetting
					if (OCRSettingCheck.IsChecked == true)
					{
						try
						{
							object enumValue = Enum.Parse(typeof(PdfToX.OCRLanguageCode), (string) OCRSettingCombo.GetSelectedItem().Tag, true);
							p.PdfToXProp.OCRLanguage = (PdfToX.OCRLanguageCode) enumValue;
						}
						catch
						{
						}
					}
					// An unchecked OCR box stores the "none" language, matching how
					// InitializeAdvancedData displays it.
					if (OCRSettingCheck.IsChecked == false)
					{
						p.PdfToXProp.OCRLanguage = PdfToX.OCRLanguageCode.none;
					}
					
					// RTL
					if (RTLCheck.IsChecked == true)
					{
						p.PdfToXProp.DocxSupportRTL = PdfToX.Docx.SupportRTL.enable;
					}
					if (RTLCheck.IsChecked == false)
					{
						p.PdfToXProp.DocxSupportRTL = PdfToX.Docx.SupportRTL.disable;
					}
					
					// ConvertLayout
					try
					{
						object enumValue = Enum.Parse(typeof(PdfToX.Docx.ReconstructionMode), (string) LayoutSettingCombo.GetSelectedItem().Tag, true);
						p.PdfToXProp.DocxReconstructionMode = (PdfToX.Docx.ReconstructionMode) enumValue;
					}
					catch
					{
					}
					
					// TablesFromContent
					if (ConvertOnlyTableCheck.IsChecked == true)
					{
						p.PdfToXProp.XlsxTablesFromContent = PdfToX.Xlsx.TablesFromContent.disable;
					}
					if (ConvertOnlyTableCheck.IsChecked == false)
					{
						p.PdfToXProp.XlsxTablesFromContent = PdfToX.Xlsx.TablesFromContent.enable;
					}
					
					// SheetSetting
					try
					{
						object enumValue = Enum.Parse(typeof(PdfToX.Xlsx.ExcelTablesOnSheet), (string) SheetSettingCombo.GetSelectedItem().Tag, true);
						p.PdfToXProp.XlsxTablesOnSheet = (PdfToX.Xlsx.ExcelTablesOnSheet) enumValue;
					}
					catch
					{
					}
					
					// ConvertImage
					try
					{
						object enumValue = Enum.Parse(typeof(PdfToX.Image.ConversionType), (string) ConvertImageSettingCombo.GetSelectedItem().Tag, true);
						p.PdfToXProp.ImageConversionType = (PdfToX.Image.ConversionType) enumValue;
					}
					catch
					{
					}
					
					// ImageDPI
					try
					{
						// The value is truncated to int and clamped to 72..10000, so 50 becomes 72
						// and 20000 becomes 10000. An empty or zero entry leaves the document's
						// DPI and resets the spin box to 0.
						if (ImageDPISpinCombo.Text != "" && ImageDPISpinCombo.Value != 0)
						{
							var value = (int)ImageDPISpinCombo.Value;
							value = Math.Max(value, 72);
							value = Math.Min(value, 10000);
							p.PdfToXProp.ImageDPI = value;
						}
						else ImageDPISpinCombo.Value = 0;
					}
					catch
					{
					}
				}
			}
			
			return result;
		}
		#endregion
		
		#region - enum (Start) -
		/// <summary>
		/// Row numbers of AdvancedConfigGrid used by ChangeRowVisibility. The BLANK rows hold no
		/// setting and are set Hidden rather than Visible in some layouts.
		/// </summary>
		private enum AdvancedConfigRowIndex
		{
			OCRSetting = 0,
			RTL = 1,
			LayoutSetting = 2,
			ConvertOnlyTable = 3,
			SheetSetting = 4,
			ConvertImageSetting = 5,
			ImageDPI = 6,
			BLANK_1 = 7,
			BLANK_2 = 8,
		}
		#endregion
	}
}
