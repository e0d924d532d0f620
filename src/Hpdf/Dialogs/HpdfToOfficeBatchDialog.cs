/*
 * Batch dialog that queues PDF files and converts them to a document, spreadsheet or image format
 * picked in a combo box. Each queued file is one row of fileListView, with five columns: name,
 * size, page count, page-range text and full path. The range radio and edit box read from the
 * selected row's range column and write back to it. Option combos are filled from enums by
 * RegisterComboItemFromEnum, and RefreshAdvancedSettingControls shows only the options that fit
 * the chosen format. On OK, CheckExistFile asks before overwriting outputs, then DoConversion
 * hands the settings and the row table to a modal progress dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Dlg.Controls;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using Hpdf.Util;
using static Hpdf.Define.HpdfSetId;
using PdfToOffice.Define;
using PdfToOffice.Define.image;
using PdfToOffice.Define.xlsx;
using PdfToOffice.Define.docx;

namespace Hpdf.Dialogs
{
    internal sealed class HpdfToOfficeBatchDialog : ParameterSetDlg
    {
        #region Controls

        /// <summary>
        /// One row per queued PDF. Columns 3 and 4 hold the page-range text and the full path, and
        /// the rest of the dialog relies on those positions.
        /// </summary>
        private ListView fileListView;
        private Button AddDocumentButton;
        private Button RemoveDocumentButton;
        /// <summary>
        /// Index 0 means the whole document and index 1 means the custom range typed in
        /// ConversionRangeEdit, as UpdateConversionRangeEdit handles them.
        /// </summary>
        private Radio ConversionRangeRadio;
        private Edit ConversionRangeEdit;
        private Edit SaveLocationEdit;
        private Button BrowseButton;
        private Combo FileTypeCombo;
        private Label OCRSettingLabel;
        private Combo OCRSettingCombo;
        private Label RTLSettingLabel;
        private Combo RTLSettingCombo;
        private Label LayoutSettingLabel;
        private Combo LayoutSettingCombo;
        private Label SheetSettingLabel;
        private Combo SheetSettingCombo;
        private Label ConvertOnlyTableSettingLabel;
        private Combo ConvertOnlyTableSettingCombo;
        private Label ConvertImageSettingLabel;
        private Combo ConvertImageSettingCombo;
        private Label ImageDPILabel;
        private Combo ImageDPICombo;
        private Label TempSpace1;
        private Label TempSpace2;
        /// <summary>
        /// Enabled only while the list has at least one row; Update sets this.
        /// </summary>
        private DialogButton ConvertButton;

        #endregion Controls

        #region Propeties

        /// <summary>
        /// Looked up on every read, so it follows whichever frame the application currently treats
        /// as current.
        /// </summary>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }

        /// <summary>
        /// These option fields are static, so a choice made in one dialog instance is kept for the
        /// process. InitializeControls passes each value's name as the default selection of its
        /// combo, so the next dialog opens with the previous choices.
        /// </summary>
        static PdfToOffice.Define.OCRLanguageCode OCRSetting = PdfToOffice.Define.OCRLanguageCode.none;
        static PdfToOffice.Define.docx.SupportRTL RTLSetting = PdfToOffice.Define.docx.SupportRTL.enable;
        static PdfToOffice.Define.docx.ReconstructionMode LayoutSetting = PdfToOffice.Define.docx.ReconstructionMode.Flowing;
        static PdfToOffice.Define.xlsx.ExcelTablesOnSheet SheetSetting = PdfToOffice.Define.xlsx.ExcelTablesOnSheet.PlaceAllTablesOnSingleSheet;
        static PdfToOffice.Define.xlsx.TablesFromContent ConvertOnlyTableSetting = PdfToOffice.Define.xlsx.TablesFromContent.enable;
        static PdfToOffice.Define.image.ConversionType ConvertImageSetting = PdfToOffice.Define.image.ConversionType.ExtractPages;
        static PdfToOffice.Define.image.DPI ImageDPISetting = PdfToOffice.Define.image.DPI.DPI_72;

        /// <summary>
        /// Static like the option fields, so a folder chosen with Browse is offered again the next
        /// time the dialog opens.
        /// </summary>
        static string m_SaveLocation;
        public string SaveLocation
        {
            get
            {
                // An empty or unset folder falls back to the user's Documents folder. If that
                // lookup throws, the exception is swallowed and the field keeps its empty value.
                if (string.IsNullOrEmpty(m_SaveLocation))
                {
                    try
                    {
                        m_SaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    }
                    catch (Exception)
                    {
                    }                    
                }
                return m_SaveLocation;                
            }
            set
            {
                m_SaveLocation = value;
            }
        }

        /// <summary>
        /// Instance field. Unlike the static option settings, the chosen format is not carried over
        /// to a new dialog and starts as docx.
        /// </summary>
        PdfToOffice.Define.Format m_ConversionFormat = PdfToOffice.Define.Format.docx;
        public PdfToOffice.Define.Format ConversionFormat
        {
            get
            {
                // Once the combo has items, the selected item's Tag wins and is cached in the
                // field. Before the combo is filled, for example while InitializeControls is
                // building it, the cached value (docx by default) is returned.
                if ((FileTypeCombo != null) && (FileTypeCombo.ItemsCount > 0))
                {
                    Data selectedItem = FileTypeCombo.GetItemAt(FileTypeCombo.SelectedIndex);
                    if (selectedItem != null)
                    {
                        m_ConversionFormat = (PdfToOffice.Define.Format)selectedItem.Tag;
                    }
                }

                return m_ConversionFormat;
            }
            set
            {
                m_ConversionFormat = value;

                if (FileTypeCombo != null)
                {
                    // Scans every item and selects the one whose format name matches. If nothing
                    // matches, the selection is left unchanged.
                    int index = 0;
                    foreach (Data item in FileTypeCombo.ItemsSource)
                    {
                        if (m_ConversionFormat.ToString() == ((PdfToOffice.Define.Format)item.Tag).ToString())
                        {
                            FileTypeCombo.SelectedIndex = index;
                        }
                        index += 1;
                    }
                }
            }
        }

        public bool IsHwpConverterEnabled
        {
            get
            {
                // Both helper executables must sit in the application's base directory. If either
                // one is missing, hwp and hwpx output is treated as unavailable.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "HpdfHwpConverter.exe") == false
                    || File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Hwp.exe") == false)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Zero-based page indexes for the open document, used only when OnInitDialog queues that
        /// document. Left null, the row gets the whole-document range.
        /// </summary>
        public List<int> PageIndexesList
        {
            get;
            set;
        }

        #endregion Propeties

        #region Construct/Destruct

        public HpdfToOfficeBatchDialog(Engine engine)
            : base(engine, "pdf_to_office_batch_dlg.xml")
        {
        }

        #endregion Construct/Destruct

        #region Override basic methods

        /// <summary>
        /// Refuses hwp or hwpx output when the converter executables are not present. Any other
        /// format passes.
        /// </summary>
        protected override bool OnCheck()
        {
            if (ConversionFormat == PdfToOffice.Define.Format.hwp || ConversionFormat == PdfToOffice.Define.Format.hwpx)
            {
                if (IsHwpConverterEnabled == false)
                {
                    return false;
                }
            }

            return true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Controls must be looked up before the open document is queued, because
            // AddPdfFileToList writes into fileListView.
            InitializeControls();
            if (Frame.DocumentProxy.IsOpened())
            {
                // For a document opened from a web path, the local copy's path is queued instead
                // of the web address.
                if (Talretec.Util.PathUtil.IsWebPath(Frame.DocumentProxy.GetFilePath()))
                {
                    AddPdfFileToList(Frame.DocumentProxy.GetLocalPath(), PageIndexesList);
                }
                else
                {
                    AddPdfFileToList(Frame.DocumentProxy.GetFilePath(), PageIndexesList);
                }
                
            }            
        }

        protected override void Dispose(bool disposing)
        {
            // Each control is disposed only if Find located it; missing controls stay null and are
            // skipped.
            if (disposing == true)
            {
                if (fileListView != null)
                {
                    fileListView.Dispose();
                }

                if (AddDocumentButton != null)
                {
                    AddDocumentButton.Dispose();
                }

                if (RemoveDocumentButton != null)
                {
                    RemoveDocumentButton.Dispose();
                }

                if (ConversionRangeRadio != null)
                {
                    ConversionRangeRadio.Dispose();
                }

                if (ConversionRangeEdit != null)
                {
                    ConversionRangeEdit.Dispose();
                }

                if (SaveLocationEdit != null)
                {
                    SaveLocationEdit.Dispose();
                }

                if (BrowseButton != null)
                {
                    BrowseButton.Dispose();
                }

                if (FileTypeCombo != null)
                {
                    FileTypeCombo.Dispose();
                }

                if (OCRSettingCombo != null)
                {
                    OCRSettingCombo.Dispose();
                }

                if (RTLSettingCombo != null)
                {
                    RTLSettingCombo.Dispose();
                }

                if (LayoutSettingCombo != null)
                {
                    LayoutSettingCombo.Dispose();
                }

                if (SheetSettingCombo != null)
                {
                    SheetSettingCombo.Dispose();
                }

                if (ConvertOnlyTableSettingCombo != null)
                {
                    ConvertOnlyTableSettingCombo.Dispose();
                }

                if (ConvertImageSettingCombo != null)
                {
                    ConvertImageSettingCombo.Dispose();
                }

                if (ImageDPICombo != null)
                {
                    ImageDPICombo.Dispose();
                }

                if (ConvertButton != null)
                {
                    ConvertButton.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public override void Update(int flag)
        {
            // A hidden dialog skips refreshing its button states.
            if (Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            // Remove and Convert are enabled only while at least one file is queued. With zero
            // rows, both are disabled.
            if (fileListView != null && 0 < fileListView.RowCount)
            {
                RemoveDocumentButton.IsEnabled = true;
                ConvertButton.IsEnabled = true;
            }
            else
            {
                RemoveDocumentButton.IsEnabled = false;
                ConvertButton.IsEnabled = false;
            }

            // Also re-syncs the edit box with the radio and pushes the range into the selected
            // row.
            UpdateConversionRangeEdit();
        }

        #endregion Override basic methods

        #region Initialize Controls

        /// <summary>
        /// Looks up each control by its resource id and wires its handler. The as-casts turn a
        /// missing or mismatched control into null, and that control is then skipped.
        /// </summary>
        private void InitializeControls()
        {
            fileListView = Find("IDC_PdfToOffice_FileListView", true) as ListView;
            if (fileListView != null)
            {
                fileListView.Commanding += fileListView_Commanding;
            }

            AddDocumentButton = Find("IDC_PdfToOffice_AddPdfDocument", true) as Button;
            if (AddDocumentButton != null)
            {
                AddDocumentButton.BindCommanding += AddDocumentButton_BindCommanding;
            }

            RemoveDocumentButton = Find("IDC_PdfToOffice_RemovePdfDocument", true) as Button;
            if (RemoveDocumentButton != null)
            {
                RemoveDocumentButton.BindCommanding += RemoveDocumentButton_BindCommanding;
            }

            ConversionRangeRadio = Find("IDC_PdfToOffice_ConversionRangeRadio", true) as Radio;
            if (ConversionRangeRadio != null)
            {
                // Starts on the whole-document choice.
                ConversionRangeRadio.SelectedIndex = 0;
                ConversionRangeRadio.Commanding += ConversionRangeRadio_Commanding;
            }

            ConversionRangeEdit = Find("IDC_PdfToOffice_ConversionRangeEdit", true) as Edit;
            if (ConversionRangeEdit != null)
            {
                ConversionRangeEdit.TextChanged += ConversionRangeEdit_TextChanged;
            }

            SaveLocationEdit = Find("IDC_PdfToOffice_SaveLocation", true) as Edit;
            if (SaveLocationEdit != null)
            {
                SaveLocationEdit.Text = SaveLocation;
            }

            BrowseButton = Find("IDC_PdfToOffice_Browse", true) as Button;
            if (BrowseButton != null)
            {
                BrowseButton.BindCommanding += BrowseButton_BindCommanding;
            }

            FileTypeCombo = Find("IDC_PdfToOffice_FileType", true) as Combo;
            if (FileTypeCombo != null)
            {
                FileTypeCombo.Commanding += FileTypeCombo_Commanding;
                // ConversionFormat is read here while the combo is still empty, so the default is
                // the cached field value (docx unless set earlier).
                RegisterComboItemFromEnum(FileTypeCombo, typeof(PdfToOffice.Define.Format), ConversionFormat.ToString(), (string valueStr) =>
                {
                    string itemIdHead = "IDS_FileType_";
                    // When the converter executables are missing, hwp and hwpx return an empty
                    // caption. RegisterComboItemFromEnum skips empty captions, so those formats
                    // never appear in the list.
                    if (!IsHwpConverterEnabled)
                    {
                        if (valueStr == PdfToOffice.Define.Format.hwp.ToString() || valueStr == PdfToOffice.Define.Format.hwpx.ToString())
                        {
                            return string.Empty;
                        }
                    }
                    return HpdfApp.StringManager.GetString(itemIdHead + valueStr);
                });
            }

            OCRSettingLabel = Find("IDC_PdfToOffice_OCRSetting_Label", true) as Label;
            OCRSettingCombo = Find("IDC_PdfToOffice_OCRSetting", true) as Combo;
            if (OCRSettingCombo != null)
            {
                OCRSettingCombo.Commanding += OCRSettingCombo_Commanding;
                RegisterComboItemFromEnum(OCRSettingCombo, typeof(PdfToOffice.Define.OCRLanguageCode), OCRSetting.ToString(), (string valueStr) =>
                {
                    string itemIdHead = "IDS_OCRLanguage_";
                    return HpdfApp.StringManager.GetString(itemIdHead + valueStr);
                });
            }

            RTLSettingLabel = Find("IDC_PdfToOffice_RTL_Label", true) as Label;
            RTLSettingCombo = Find("IDC_PdfToOffice_RTL", true) as Combo;
            if (RTLSettingCombo != null)
            {
                RTLSettingCombo.Commanding += RTLCombo_Commanding;
                RegisterComboItemFromEnum(RTLSettingCombo, typeof(PdfToOffice.Define.docx.SupportRTL), RTLSetting.ToString(), (string valueStr) =>
                {
                    string stringValue = string.Empty;

                    if (valueStr == PdfToOffice.Define.docx.SupportRTL.disable.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_NotPermit");
                    }
                    else if (valueStr == PdfToOffice.Define.docx.SupportRTL.enable.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_Permit");
                    }

                    return stringValue;
                });
            }

            LayoutSettingLabel = Find("IDC_PdfToOffice_LayoutSetting_Label", true) as Label;
            LayoutSettingCombo = Find("IDC_PdfToOffice_LayoutSetting", true) as Combo;
            if (LayoutSettingCombo != null)
            {
                LayoutSettingCombo.Commanding += LayoutSettingCombo_Commanding;
                RegisterComboItemFromEnum(LayoutSettingCombo, typeof(PdfToOffice.Define.docx.ReconstructionMode), LayoutSetting.ToString(), (string valueStr) =>
                {
                    string stringValue = string.Empty;

                    if (valueStr == PdfToOffice.Define.docx.ReconstructionMode.Flowing.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_Original");
                    }
                    else if (valueStr == PdfToOffice.Define.docx.ReconstructionMode.Exact.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_WordFormat");
                    }
                    else if (valueStr == PdfToOffice.Define.docx.ReconstructionMode.Continuous.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_DocumentWithNoMargin");
                    }

                    return stringValue;
                });
            }

            ConvertOnlyTableSettingLabel = Find("IDC_PdfToOffice_ConvertOnlyTable_Label", true) as Label;
            ConvertOnlyTableSettingCombo = Find("IDC_PdfToOffice_ConvertOnlyTable", true) as Combo;
            if (ConvertOnlyTableSettingCombo != null)
            {
                ConvertOnlyTableSettingCombo.Commanding += ConvertOnlyTableCombo_Commanding;
                RegisterComboItemFromEnum(ConvertOnlyTableSettingCombo, typeof(PdfToOffice.Define.xlsx.TablesFromContent), ConvertOnlyTableSetting.ToString(), (string valueStr) =>
                {
                    string stringValue = string.Empty;

                    if (valueStr == PdfToOffice.Define.xlsx.TablesFromContent.disable.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_Permit");
                    }
                    else if (valueStr == PdfToOffice.Define.xlsx.TablesFromContent.enable.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_NotPermit");
                    }

                    return stringValue;
                });
            }

            SheetSettingLabel = Find("IDC_PdfToOffice_SheetSetting_Label", true) as Label;
            SheetSettingCombo = Find("IDC_PdfToOffice_SheetSetting", true) as Combo;
            if (SheetSettingCombo != null)
            {
                SheetSettingCombo.Commanding += SheetSettingCombo_Commanding;
                RegisterComboItemFromEnum(SheetSettingCombo, typeof(PdfToOffice.Define.xlsx.ExcelTablesOnSheet), SheetSetting.ToString(), (string valueStr) =>
                {
                    string itemIdHead = "IDS_";
                    return HpdfApp.StringManager.GetString(itemIdHead + valueStr);
                });
            }

            ConvertImageSettingLabel = Find("IDC_PdfToOffice_ConvertImageSetting_Label", true) as Label;
            ConvertImageSettingCombo = Find("IDC_PdfToOffice_ConvertImageSetting", true) as Combo;
            if (ConvertImageSettingCombo != null)
            {
                ConvertImageSettingCombo.Commanding += ConvertImageSettingCombo_Commanding;
                RegisterComboItemFromEnum(ConvertImageSettingCombo, typeof(PdfToOffice.Define.image.ConversionType), ConvertImageSetting.ToString(), (string valueStr) =>
                {
                    string stringValue = string.Empty;

                    if (valueStr == PdfToOffice.Define.image.ConversionType.ExtractImages.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_ConvertImageInPDF");
                    }
                    else if (valueStr == PdfToOffice.Define.image.ConversionType.ExtractPages.ToString())
                    {
                        stringValue = HpdfApp.StringManager.GetString("IDS_ConvertPageToImage");
                    }

                    return stringValue;
                });
            }

            ImageDPILabel = Find("IDC_PdfToOffice_ImageDPI_Label", true) as Label;
            ImageDPICombo = Find("IDC_PdfToOffice_ImageDPI", true) as Combo;
            if (ImageDPICombo != null)
            {
                ImageDPICombo.Commanding += ImageDPICombo_Commanding;
                // Captions are the plain numbers 72, 150 and 300. Any other enum member gets an
                // empty caption and is left out of the combo.
                RegisterComboItemFromEnum(ImageDPICombo, typeof(PdfToOffice.Define.image.DPI), ImageDPISetting.ToString(), (string valueStr) =>
                {
                    string stringValue = string.Empty;

                    if (valueStr == PdfToOffice.Define.image.DPI.DPI_72.ToString())
                    {
                        stringValue = 72.ToString();
                    }
                    else if (valueStr == PdfToOffice.Define.image.DPI.DPI_150.ToString())
                    {
                        stringValue = 150.ToString();
                    }
                    else if (valueStr == PdfToOffice.Define.image.DPI.DPI_300.ToString())
                    {
                        stringValue = 300.ToString();
                    }

                    return stringValue;
                });
            }

            TempSpace1 = Find("IDC_PdfToOffice_TempSpace1", true) as Label;
            TempSpace2 = Find("IDC_PdfToOffice_TempSpace2", true) as Label;

            // Runs after every setting control has been looked up, since it sets their visibility
            // without null checks. It applies the layout for the format that starts out selected.
            RefreshAdvancedSettingControls();

            // Looked up last; Update relies on it being non-null once the dialog is shown.
            ConvertButton = Find("IDC_Ok", true) as DialogButton;
        }

        private void FileTypeCombo_Commanding(object sender, EventArgs e)
        {
            RefreshAdvancedSettingControls();
        }

        /// <summary>
        /// Shows the option rows that apply to the selected format and hides the rest. docx, rtf,
        /// hwp and hwpx show OCR, RTL and layout. xlsx shows OCR, sheet and table options. The five
        /// image formats show image conversion, DPI and TempSpace1. Any other format shows OCR plus
        /// both TempSpace labels.
        /// </summary>
        private void RefreshAdvancedSettingControls()
        {
            if (FileTypeCombo == null)
            {
                return;
            }

            switch (ConversionFormat)
            {
                case PdfToOffice.Define.Format.hwp:
                case PdfToOffice.Define.Format.hwpx:
                case PdfToOffice.Define.Format.docx:
                case PdfToOffice.Define.Format.rtf:
                    OCRSettingLabel.Visibility = AttrType.Visibility.Visible;
                    OCRSettingCombo.Visibility = AttrType.Visibility.Visible;
                    RTLSettingLabel.Visibility = AttrType.Visibility.Visible;
                    RTLSettingCombo.Visibility = AttrType.Visibility.Visible;
                    LayoutSettingLabel.Visibility = AttrType.Visibility.Visible;
                    LayoutSettingCombo.Visibility = AttrType.Visibility.Visible;

                    SheetSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    SheetSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ConvertOnlyTableSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    ConvertOnlyTableSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ConvertImageSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    ConvertImageSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ImageDPILabel.Visibility = AttrType.Visibility.Invisible;
                    ImageDPICombo.Visibility = AttrType.Visibility.Invisible;
                    TempSpace1.Visibility = AttrType.Visibility.Invisible;
                    TempSpace2.Visibility = AttrType.Visibility.Invisible;
                    break;

                case PdfToOffice.Define.Format.xlsx:
                    OCRSettingLabel.Visibility = AttrType.Visibility.Visible;
                    OCRSettingCombo.Visibility = AttrType.Visibility.Visible;

                    RTLSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    RTLSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    LayoutSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    LayoutSettingCombo.Visibility = AttrType.Visibility.Invisible;

                    SheetSettingLabel.Visibility = AttrType.Visibility.Visible;
                    SheetSettingCombo.Visibility = AttrType.Visibility.Visible;
                    ConvertOnlyTableSettingLabel.Visibility = AttrType.Visibility.Visible;
                    ConvertOnlyTableSettingCombo.Visibility = AttrType.Visibility.Visible;
                    ConvertImageSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    ConvertImageSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ImageDPILabel.Visibility = AttrType.Visibility.Invisible;
                    ImageDPICombo.Visibility = AttrType.Visibility.Invisible;
                    TempSpace1.Visibility = AttrType.Visibility.Invisible;
                    TempSpace2.Visibility = AttrType.Visibility.Invisible;
                    break;
                case PdfToOffice.Define.Format.bmp:
                case PdfToOffice.Define.Format.jpeg:
                case PdfToOffice.Define.Format.png:
                case PdfToOffice.Define.Format.tiff:
                case PdfToOffice.Define.Format.gif:
                    OCRSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    OCRSettingCombo.Visibility = AttrType.Visibility.Invisible;

                    RTLSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    RTLSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    LayoutSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    LayoutSettingCombo.Visibility = AttrType.Visibility.Invisible;

                    SheetSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    SheetSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ConvertOnlyTableSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    ConvertOnlyTableSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ConvertImageSettingLabel.Visibility = AttrType.Visibility.Visible;
                    ConvertImageSettingCombo.Visibility = AttrType.Visibility.Visible;
                    ImageDPILabel.Visibility = AttrType.Visibility.Visible;
                    ImageDPICombo.Visibility = AttrType.Visibility.Visible;
                    TempSpace1.Visibility = AttrType.Visibility.Visible;
                    TempSpace2.Visibility = AttrType.Visibility.Invisible;
                    break;

                default:
                    OCRSettingLabel.Visibility = AttrType.Visibility.Visible;
                    OCRSettingCombo.Visibility = AttrType.Visibility.Visible;

                    RTLSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    RTLSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    LayoutSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    LayoutSettingCombo.Visibility = AttrType.Visibility.Invisible;

                    SheetSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    SheetSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ConvertOnlyTableSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    ConvertOnlyTableSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ConvertImageSettingLabel.Visibility = AttrType.Visibility.Invisible;
                    ConvertImageSettingCombo.Visibility = AttrType.Visibility.Invisible;
                    ImageDPILabel.Visibility = AttrType.Visibility.Invisible;
                    ImageDPICombo.Visibility = AttrType.Visibility.Invisible;
                    TempSpace1.Visibility = AttrType.Visibility.Visible;
                    TempSpace2.Visibility = AttrType.Visibility.Visible;
                    break;
            }
        }

        private void OCRSettingCombo_Commanding(object sender, EventArgs e)
        {
            // GetSelectedOptionValue returns -1 when there is no combo or no selection. The
            // Enum.IsDefined guard leaves the stored setting unchanged for such a value, unless
            // the enum defines it. The same pattern is used by the handlers below.
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.OCRLanguageCode), optionValue))
            {
                OCRSetting = (PdfToOffice.Define.OCRLanguageCode)optionValue;
            }
        }

        private void RTLCombo_Commanding(object sender, EventArgs e)
        {
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.docx.SupportRTL), optionValue))
            {
                RTLSetting = (PdfToOffice.Define.docx.SupportRTL)optionValue;
            }
        }

        private void LayoutSettingCombo_Commanding(object sender, EventArgs e)
        {
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.docx.ReconstructionMode), optionValue))
            {
                LayoutSetting = (PdfToOffice.Define.docx.ReconstructionMode)optionValue;
            }
        }

        private void ConvertOnlyTableCombo_Commanding(object sender, EventArgs e)
        {
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.xlsx.TablesFromContent), optionValue))
            {
                ConvertOnlyTableSetting = (PdfToOffice.Define.xlsx.TablesFromContent)optionValue;
            }
        }

        private void SheetSettingCombo_Commanding(object sender, EventArgs e)
        {
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.xlsx.ExcelTablesOnSheet), optionValue))
            {
                SheetSetting = (PdfToOffice.Define.xlsx.ExcelTablesOnSheet)optionValue;
            }
        }

        private void ConvertImageSettingCombo_Commanding(object sender, EventArgs e)
        {
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.image.ConversionType), optionValue))
            {
                ConvertImageSetting = (PdfToOffice.Define.image.ConversionType)optionValue;
            }
        }

        private void ImageDPICombo_Commanding(object sender, EventArgs e)
        {
            int optionValue = GetSelectedOptionValue(sender);
            if (Enum.IsDefined(typeof(PdfToOffice.Define.image.DPI), optionValue))
            {
                ImageDPISetting = (PdfToOffice.Define.image.DPI)optionValue;
            }
        }

        /// <summary>
        /// Returns the selected item's Tag as an int. RegisterComboItemFromEnum stored each Tag as
        /// the enum member's int value. Returns -1 if the sender is not a Combo or nothing is
        /// selected.
        /// </summary>
        private int GetSelectedOptionValue(object sender)
        {
            Combo combo = sender as Combo;
            if (combo == null)
            {
                return -1;
            }

            Data selectedItem = combo.GetSelectedItem();
            if (selectedItem == null)
            {
                return -1;
            }

            return (int)selectedItem.Tag;
        }

        /// <summary>
        /// Maps an enum member name to the caption shown in a combo. An empty or null caption keeps
        /// that member out of the list.
        /// </summary>
        private delegate string ResourceExtractor(string valueStr);

        /// <summary>
        /// Adds one item per enum member, using the member's int value as the Tag, and skips
        /// members whose caption is empty. Because skipped members take no slot, item positions do
        /// not follow enum positions. For example, with hwp and hwpx filtered out, every later
        /// format moves up. Selecting ItemsCount - 1 right after AddItem therefore picks the item
        /// just added.
        /// </summary>
        private void RegisterComboItemFromEnum(Combo combo, Type enumOption, string defaultValueStr = "", ResourceExtractor GetCaption = null)
        {
            // Iterating as int requires each enum passed in to have int as its underlying type.
            foreach (int value in Enum.GetValues(enumOption))
            {
                string valueStr = Enum.GetName(enumOption, value);
                string name = string.Empty;
                if (GetCaption != null)
                {
                    name = GetCaption.Invoke(valueStr);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    Data data = new Data(name, (Image)null, value);
                    combo.AddItem(data);

                    if (valueStr == defaultValueStr)
                    {
                        combo.SelectedIndex = combo.ItemsCount - 1;
                    }
                }
            }

            // With no default name, the first item is selected. A non-empty default that matches
            // no added item leaves the selection as it was.
            if (String.IsNullOrEmpty(defaultValueStr))
            {
                combo.SelectedIndex = 0;
            }
        }

        public enum SetId
        {
            Main = 0
        }

        /// <summary>
        /// Every member is given an explicit number, so adding or reordering members does not shift
        /// the existing values.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_FORMAT = 0,
            IDC_PDF_PATH = 1,
            IDC_OUT_PATH = 2,
            IDC_PAGE_RANGE = 3,
            IDC_DOCX_IMODE = 4,
            IDC_DOCX_SUPPORT_RTL = 5,
            IDC_XLSX_SINGLE_TABLE = 6,
            IDC_XLSX_TABLES_FROM_CONTENT = 7,
            IDC_IMAGE_CONVERSION_TYPE = 8,
            IDC_IMAGE_PAGE_DPI = 9,
            IDC_OCR_CODE = 10,
            IDC_OCR_LANGUAGE = 11,
            IDC_RESULT_CODE = 12,
            IDC_GET_TOTAL_PAGE = 13
        }

        public enum AddFileErrorCode
        {
            ErrorAddFileFailed = 0,
            ErrorAleadyAddedFile = 1,
            ErrorFileNotExist = 2
        }

        #endregion Initialize Controls

        #region Events

        /// <summary>
        /// Runs when the list selection changes. The radio is first loaded from the newly selected
        /// row's range column, and only then does the edit write back into that row. In the reverse
        /// order, the previous row's range state would be copied into the new row.
        /// </summary>
        public void fileListView_Commanding(object sender, EventArgs e)
        {
            UpdateConversionRangeRadio();
            UpdateConversionRangeEdit();
        }

        private void AddDocumentButton_BindCommanding(object sender, EventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = HpdfApp.StringManager.GetString("IDS_Filter_PDF");
                // Several PDFs can be picked at once. Each one goes through AddPdfFileToList
                // separately, which warns about and skips missing or already queued files without
                // stopping the others.
                dialog.Multiselect = true;

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                var enumerator = dialog.FileNames.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string pdfPath = enumerator.Current.ToString();
                    if (pdfPath == null)
                    {
                        continue;
                    }
                    AddPdfFileToList(pdfPath);
                }
            }
        }

        private void RemoveDocumentButton_BindCommanding(object sender, EventArgs e)
        {
            // After removal, the same index now points at the next row. If the last row was
            // removed, the selection moves to the new last row. For example, with 3 rows, removing
            // index 2 leaves 2 rows and selects index 1.
            int currentIndexToRemove = fileListView.SelectedIndex;
            fileListView.RemoveRow(currentIndexToRemove);
            if (fileListView.RowCount > 0)
            {
                if (currentIndexToRemove < fileListView.RowCount)
                {
                    fileListView.SelectedIndex = currentIndexToRemove;
                }
                else
                {
                    fileListView.SelectedIndex = fileListView.RowCount - 1;
                }
            }

            UpdateConversionRangeRadio();
            // Disables Remove and Convert again when the list has just become empty.
            Update(-1);
        }

        private void ConversionRangeRadio_Commanding(object sender, EventArgs e)
        {
            // Switching between whole document and custom range rewrites the selected row's range
            // column.
            UpdateConversionRangeEdit();
        }

        private void ConversionRangeEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Every keystroke in the range box is copied into the selected row, so the row always
            // holds the current text.
            UpdateConversionRangeEdit();
        }

        private void BrowseButton_BindCommanding(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            // The folder browser opens at the current save folder. Cancelling it leaves both the
            // field and the edit box unchanged.
            dialog.SelectedPath = SaveLocation;

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            SaveLocation = dialog.SelectedPath;
            SaveLocationEdit.Text = SaveLocation;
        }

        #endregion Events

        #region Conversion-Range functions and events

        private void UpdateConversionRangeRadio()
        {
            // With no rows or no selection, the radio falls back to whole document.
            if (fileListView.RowCount == 0 || fileListView.SelectedIndex == -1)
            {
                ConversionRangeRadio.SelectedIndex = 0;
            }
            else
            {
                string pageIndexesStr = fileListView.GetItem(fileListView.SelectedIndex, 3) as string;

                // The range column holds either the localized whole-document caption or custom
                // range text. Any text other than that caption is treated as custom and loaded
                // into the edit box.
                if (pageIndexesStr == HpdfApp.StringManager.GetString("IDS_AllDocArea"))
                {
                    ConversionRangeRadio.SelectedIndex = 0;
                }
                else
                {
                    ConversionRangeRadio.SelectedIndex = 1;
                    ConversionRangeEdit.Text = pageIndexesStr;
                }
            }
        }

        /// <summary>
        /// Applies the radio state to the edit box and to column 3 of the selected row. Case 0
        /// disables and clears the box and stores the whole-document caption. Case 1 enables the
        /// box and stores its text. Nothing is written when the list is empty or has no selection.
        /// </summary>
        private void UpdateConversionRangeEdit()
        {
            if (ConversionRangeRadio == null || ConversionRangeEdit == null || fileListView == null)
            {
                return;
            }

            switch (ConversionRangeRadio.SelectedIndex)
            {
                case 0:
                    ConversionRangeEdit.IsEnabled = false;
                    ConversionRangeEdit.Text = "";

                    if (fileListView.RowCount > 0 && fileListView.SelectedIndex != -1)
                    {
                        fileListView.SetItem(HpdfApp.StringManager.GetString("IDS_AllDocArea"), fileListView.SelectedIndex, 3);
                    }
                    break;

                case 1:
                    ConversionRangeEdit.IsEnabled = true;

                    if (fileListView.RowCount > 0 && fileListView.SelectedIndex != -1)
                    {
                        fileListView.SetItem(ConversionRangeEdit.Text, fileListView.SelectedIndex, 3);
                    }
                    break;
            }
        }
        #endregion Conversion-Range functions and events

        #region Check-ConvertPressed functions and events
        /// <summary>
        /// Queues one PDF as a new row after checking that the file exists and is not already
        /// listed. It also asks the frame for the file's page count. On any failed check a warning
        /// is shown and nothing is added.
        /// </summary>
        public void AddPdfFileToList(string pdfPath, List<int> pageIndexes = null)
        {
            FileInfo fileInfo = null;
            string fileLength = string.Empty;

            try
            {
                // An invalid path makes FileInfo throw, and a missing file is turned into an
                // exception here too. Both cases end in the same file-not-found warning.
                fileInfo = new FileInfo(pdfPath);
                if (!fileInfo.Exists)
                {
                    throw new Exception();
                }
                fileLength = HpdfPathUtil.ByteToString(fileInfo.Length);
            }
            catch (Exception)
            {
                HpdfApp.Framework.WarningMessage(string.Format(HpdfApp.StringManager.GetFormatString("IDS_TALRETEC_BASE_ERROR_FILE_NOT_FOUND"), pdfPath));
                return;
            }

            for (int i = 0; i < fileListView.RowCount; i++)
            {
                string addedPdfPath = fileListView.GetItem(i, 4) as string;
                // Duplicates are found by an exact, case-sensitive string comparison with the
                // stored full path.
                if (addedPdfPath == null || ! addedPdfPath.Equals(pdfPath))
                {
                    continue;
                }

                HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_SAME_FILE_EXIST"));
                return;
            }

            string totalPage = string.Empty;
            // The PDF path goes into a parameter set and the frame runs an action on it. The total
            // page count is then read back from the same set. A count of zero or less is shown as
            // the no-data caption instead of a number.
            using (TalretecParameterSet p = new TalretecParameterSet(10))
            {
                p.SetString((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PDF_PATH, pdfPath);
                Frame.ExecuteSetAction((int)ePublicAction.HPDF_PDFToPDENC, p);

                int count = p.GetInt((int)HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_TOTAL_PAGE);
                if (0 < count)
                {
                    totalPage = count.ToString();
                }
                else
                {
                    totalPage = HpdfApp.StringManager.GetString("IDS_NoneData");
                }
            }

            string rangeText = "";
            // Null means the whole document; otherwise the zero-based indexes become one-based
            // range text.
            if (pageIndexes == null)
            {
                rangeText = HpdfApp.StringManager.GetString("IDS_AllDocArea");
            }
            else
            {
                rangeText = PageIndexesToRange(pageIndexes);
            }

            // Column order is name, formatted size, page count, range text, full path. Other
            // methods read column 3 for the range and column 4 for the path.
            fileListView.AddRow(new object[] { fileInfo.Name, fileLength, totalPage, rangeText, pdfPath });
            // Selects the new row so the range controls act on it. Update then enables Remove and
            // Convert.
            fileListView.SelectedIndex = fileListView.RowCount - 1;

            UpdateConversionRangeRadio();
            Update(-1);
        }

        /// <summary>
        /// Turns zero-based page indexes into one-based range text by merging runs of consecutive
        /// values. Example: [0,1,2,4] produces "1", then skips 1 and 2 inside the run. At 4 the run
        /// ended at 2, so it appends "-3," and then "5", giving "1-3,5". A run at the end is closed
        /// by the last item, so [0,1,3,4] gives "1-2,4-5". An empty list returns an empty string.
        /// </summary>
        public string PageIndexesToRange(List<int> indexes)
        {
            if (indexes == null)
            {
                return HpdfApp.StringManager.GetString("IDS_AllDocArea");
            }

            string pageRangeString = "";
            for (int i = 0; i < indexes.Count; ++i)
            {
                // Inside a run of consecutive values, nothing is written until the run ends,
                // except that the final item closes the run with "-".
                if (1 <= i && indexes[i - 1] + 1 == indexes[i])
                {
                    if (indexes.Count - 1 == i)
                    {
                        pageRangeString += "-";
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (2 <= i && indexes[i - 2] + 1 == indexes[i - 1])
                {
                    pageRangeString += "-";
                    pageRangeString += (indexes[i - 1] + 1).ToString();

                    pageRangeString += ",";
                }
                else if (1 <= i)
                {
                    pageRangeString += ",";
                }

                pageRangeString += (indexes[i] + 1).ToString();
            }

            return pageRangeString;
        }

        /// <summary>
        /// Builds each row's output path from the save-folder text box and the chosen format, and
        /// collects the outputs that already exist. If there are any, it shows one yes/no warning
        /// listing them. Returns false unless the user answers Yes, and true without asking when no
        /// output exists.
        /// </summary>
        private bool CheckExistFile()
        {
            string existFilesStr = string.Empty;
            int existFileCount = 0;

            for (int i = 0; i < fileListView.RowCount; ++i)
            {
                string pdfPath = fileListView.GetItem(i, 4) as string;
                // For image formats, GetOutPath names only the first page image, so that file
                // alone decides whether a row counts as existing.
                string convertedFilePath = GetOutPath(pdfPath, SaveLocationEdit.Text, ConversionFormat);
                if (File.Exists(convertedFilePath))
                {
                    ++existFileCount;

                    string convertedFileName = HpdfPathUtil.GetShortFileName(convertedFilePath, 350);
                    existFilesStr += "\"" + convertedFileName + "\"" + "\r\n";
                }
            }

            // The list ends with a blank line before it is put into the message.
            existFilesStr += "\r\n";

            if (0 < existFileCount)
            {
                string title = HpdfApp.StringManager.GetString("IDS_Convert");
                string message = string.Format(HpdfApp.StringManager.GetFormatString("IDS_ERR_MMG_FILE_EXIST"), existFilesStr);
                if (Engine.Framework.WarningMessage(message, title, (int)MessageButton.YesNo) != (int)MessageResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the selected Tag of every option combo into the progress dialog, whichever format
        /// is chosen. It then hands over the row table, whose path and range columns describe what
        /// to convert. Each combo must have a selection here. ShowDialog blocks until the progress
        /// dialog closes, and the using block then disposes it.
        /// </summary>
        private void DoConversion()
        {
            using (HpdfToOfficeProgressDialog progressDialog = new HpdfToOfficeProgressDialog(HpdfApp.ControlEngine))
            {
                progressDialog.SaveLocation = SaveLocation;
                progressDialog.ConversionFormat = ConversionFormat;

                Data dataItem = null;

                dataItem = LayoutSettingCombo.GetItemAt(LayoutSettingCombo.SelectedIndex);
                progressDialog.WordReconstructionMode = (PdfToOffice.Define.docx.ReconstructionMode)dataItem.Tag;

                dataItem = RTLSettingCombo.GetItemAt(RTLSettingCombo.SelectedIndex);
                progressDialog.WordSupportRTL = (PdfToOffice.Define.docx.SupportRTL)dataItem.Tag;

                dataItem = SheetSettingCombo.GetItemAt(SheetSettingCombo.SelectedIndex);
                progressDialog.SpreadSheetTablesOnSheet = (PdfToOffice.Define.xlsx.ExcelTablesOnSheet)dataItem.Tag;

                dataItem = ConvertOnlyTableSettingCombo.GetItemAt(ConvertOnlyTableSettingCombo.SelectedIndex);
                progressDialog.SpreadSheetTablesFromContent = (PdfToOffice.Define.xlsx.TablesFromContent)dataItem.Tag;

                dataItem = ConvertImageSettingCombo.GetItemAt(ConvertImageSettingCombo.SelectedIndex);
                progressDialog.ImageConversionType = (PdfToOffice.Define.image.ConversionType)dataItem.Tag;

                dataItem = ImageDPICombo.GetItemAt(ImageDPICombo.SelectedIndex);
                progressDialog.ImageDPI = (PdfToOffice.Define.image.DPI)dataItem.Tag;

                dataItem = OCRSettingCombo.GetItemAt(OCRSettingCombo.SelectedIndex);
                progressDialog.OCRLanguageCode = (PdfToOffice.Define.OCRLanguageCode)dataItem.Tag;

                // The progress dialog receives the list's own data table, including the range text
                // the user edited per row.
                progressDialog.AddDataTable(fileListView.dataTable);

                progressDialog.ShowDialog();
            }
        }

        protected override void OnOK()
        {
            // Declining the overwrite prompt keeps the dialog open so the user can change the
            // folder or the list.
            if (CheckExistFile() == false)
            {
                return;
            }
            // This dialog is hidden while the modal progress dialog runs, and it is closed only
            // after ShowDialog returns.
            Hide();

            DoConversion();

            Close();
        }
        protected override void OnCancel()
        {
            // The base cancel logic runs first, then the dialog closes.
            base.OnCancel();

            Close();
        }
        #endregion Check-ConvertPressed functions and events
        #region Common function
        /// <summary>
        /// Derives a conversion's output path. For "report.pdf" converted to docx in folder "out",
        /// the result is "out\report.docx". When HpdfPathUtil.IsImageFormat accepts the extension,
        /// as for png, images go into a subfolder named after the source and format, and the first
        /// file gets "_1". That gives "out\report-png-Images\report_1.png".
        /// </summary>
        public static string GetOutPath(string pdfPath, string outDirectory, PdfToOffice.Define.Format format)
        {
            string outFile = string.Empty;
            try
            {
                // The format name itself becomes the new extension, replacing ".pdf".
                outFile = Path.Combine(outDirectory, Path.ChangeExtension(Path.GetFileName(pdfPath), format.ToString()));

                if (HpdfPathUtil.IsImageFormat(outFile))
                {
                    string dirName = Path.GetFileNameWithoutExtension(pdfPath) + "-" + format + "-" + "Images";
                    string fileName = Path.GetFileNameWithoutExtension(outFile) + "_1" + Path.GetExtension(outFile);
                    outFile = Path.Combine(Path.GetDirectoryName(outFile), dirName, fileName);
                }

            }

            catch (Exception)
            {
                // Any exception from the path calls, such as illegal characters or a null
                // argument, yields an empty string. File.Exists then reports that empty path as
                // missing.
                outFile = string.Empty;
            }

            return outFile;
        }
        #endregion Common function
    }
}
