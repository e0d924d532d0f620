namespace Hpdf.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Talretec.Controls;
    using static Talretec.Controls.AttrType;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Panels;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Office.Dlg;
    using Hpdf.Util;
    using HpdfAppModule;

    /// <summary>
    /// Represents the properties dialog for merge.
    /// </summary>
    internal sealed class HpdfMergePropertiesDialog : Dialog
    {
        #region Members

        /// <summary>
        /// The Properties List.
        /// </summary>
        public List<HpdfProperties> PropertiesList;

        /// <summary>
        /// Can preview with custom range?.
        /// </summary>
        public bool PreviewWithCustomRange;

        /// <summary>
        /// The Custom Range List.
        /// </summary>
        private List<int> CustomRangeList;

        /// <summary>
        /// The Current Preview Image Page.
        /// </summary>
        private int CurrentPreviewImagePage;

        /// <summary>
        /// The Thumbnail Generator.
        /// </summary>
        private HpdfToolThumbnailProxy ThumbnailGenerator;

        /// <summary>
        /// The Preview Area.
        /// </summary>
        private Linear PreviewArea;

        /// <summary>
        /// The Preview Image In Widget.
        /// </summary>
        private Border PreviewImageContainer;

        /// <summary>
        /// The Preview Image.
        /// </summary>
        private Label PreviewImage;

        /// <summary>
        /// The Page Slider.
        /// </summary>
        private Slider PageSlider;

        /// <summary>
        /// The Previous Page Button.
        /// </summary>
        private Button PrevPageButton;

        /// <summary>
        /// The Current Page Edit.
        /// </summary>
        private Edit CurPageEdit;

        /// <summary>
        /// The Separator Label, i.e. "/".
        /// </summary>
        private Label SeparatorLabel;

        /// <summary>
        /// The Total Page Label.
        /// </summary>
        private Label TotalPageLabel;

        /// <summary>
        /// The Next Page Button.
        /// </summary>
        private Button NextPageButton;

        /// <summary>
        /// The Icon Image Label.
        /// </summary>
        private Label IconImageLabel;

        /// <summary>
        /// The Document Name Edit.
        /// </summary>
        private Edit DocNameEdit;

        /// <summary>
        /// The Document Type Edit.
        /// </summary>
        private Edit DocTypeEdit;

        /// <summary>
        /// The Document Path Edit.
        /// </summary>
        private Edit DocPathEdit;

        /// <summary>
        /// The Document Size Edit.
        /// </summary>
        private Edit DocSizeEdit;

        /// <summary>
        /// The Range label.
        /// </summary>
        private Label RangeLabel;

        /// <summary>
        /// The Range radio.
        /// </summary>
        private Radio RangeRadio;

        /// <summary>
        /// The Range edit.
        /// </summary>
        private Edit RangeEdit;

        /// <summary>
        /// The Range Example Label.
        /// </summary>
        private Label RangeExampleLabel;

        /// <summary>
        /// The OK Button.
        /// </summary>
        private DialogButton OkButton;

        /// <summary>
        /// The Open File Dialog Button.
        /// </summary>
        private DialogButton OpenFileDialogButton;

        /// <summary>
        /// Whether this instance has been disposed.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the frame.
        /// </summary>
        /// <value>The frame.</value>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can PDF preview.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can PDF preview; otherwise, <c>false</c>.
        /// </value>
        public bool CanPdfPreview
        {
            // Set only in OnLoaded. It is true only when exactly one file is listed and its
            // thumbnail proxy loaded without an exception.
            get;
            private set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="HpdfMergePropertiesDialog"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        public HpdfMergePropertiesDialog(Engine engine)
            : base(engine, "hpdf_merge_properties_dlg.xml")
        {
            // The list is created here so the caller can fill it before the dialog is shown.
            this.PropertiesList = new List<HpdfProperties>();
        }
        #region Override methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (null != this.PropertiesList)
                {
                    this.PropertiesList.Clear();
                }

                if (null != this.CustomRangeList)
                {
                    this.CustomRangeList.Clear();
                }

                if (this.ThumbnailGenerator != null)
                {
                    // The proxy loaded the document in OnLoaded and is unloaded before the
                    // reference is dropped.
                    this.ThumbnailGenerator.Unload();
                    this.ThumbnailGenerator = null;
                }

                this.UnregisterEvent();
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// Called when [init dialog].
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.PreviewArea = this.Find("IDC_PreviewArea", true) as Linear;
            if (null != this.PreviewArea)
            {
                // The preview starts hidden. UpdatePreview shows it only when CanPdfPreview is
                // true.
                this.PreviewArea.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            }

            this.PreviewImageContainer = this.Find("IDC_PreviewImageContainer", true) as Border;

            this.PreviewImage = this.Find("IDC_PreviewImageLabel", true) as Label;

            this.PageSlider = this.Find("IDC_PageSlider", true) as Slider;
            if (null != this.PageSlider)
            {
                this.PageSlider.Commanding += new EventHandler(this.PageSlider_Commanding);
            }

            this.PrevPageButton = this.Find("IDC_PrevPageButton", true) as Button;
            if (null != this.PrevPageButton)
            {
                this.PrevPageButton.Commanding += new EventHandler(this.PrevPageButton_Commanding);
            }

            this.CurPageEdit = this.Find("IDC_CurPageEdit", true) as Edit;
            if (null != this.CurPageEdit)
            {
                this.CurPageEdit.Commanding += new EventHandler(this.CurPageEdit_Commanding);
            }

            this.SeparatorLabel = this.Find("IDC_SeparatorLabel", true) as Label;

            this.TotalPageLabel = this.Find("IDC_TotalPageLabel", true) as Label;

            this.NextPageButton = this.Find("IDC_NextPageButton", true) as Button;
            if (null != this.NextPageButton)
            {
                this.NextPageButton.Commanding += new EventHandler(this.NextPageButton_Commanding);
            }

            this.IconImageLabel = this.Find("IDC_IconImage", true) as Label;

            this.DocNameEdit = this.Find("IDC_DocNameEdit", true) as Edit;

            this.DocTypeEdit = this.Find("IDC_DocTypeEdit", true) as Edit;

            this.DocPathEdit = this.Find("IDC_DocPathEdit", true) as Edit;

            this.DocSizeEdit = this.Find("IDC_DocSizeEdit", true) as Edit;

            this.RangeLabel = this.Find("IDC_RangeLabel", true) as Label;

            this.RangeRadio = this.Find("IDC_RangeRadio", true) as Radio;
            if (null != this.RangeRadio)
            {
                this.RangeRadio.Commanding += new EventHandler(this.RangeRadio_Commanding);
            }

            this.RangeEdit = this.Find("IDC_RangeEdit", true) as Edit;
            if (null != this.RangeEdit)
            {
                this.RangeEdit.Commanding += new EventHandler(this.RangeEdit_Commanding);
            }

            this.RangeExampleLabel = this.Find("IDC_RangeExampleLabel", true) as Label;

            this.OkButton = this.Find("IDC_Ok", true) as DialogButton;

            this.OpenFileDialogButton = this.Find("IDC_OpenFile", true) as DialogButton;
            if (null != this.OpenFileDialogButton)
            {
                this.OpenFileDialogButton.Commanding += new EventHandler(this.OpenFileDialogButton_Commanding);
            }
        }

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            // The doc info and the radio selection are set before the preview and range controls
            // are updated, because both read the radio state.
            this.InitializeDocInfoData();
            this.InitializeRangeData();

            // A preview is offered only for a single file. With zero or several files,
            // CanPdfPreview stays false.
            if (1 == this.PropertiesList.Count)
            {
                this.CanPdfPreview = true;

                if (null == this.ThumbnailGenerator)
                {
                    this.ThumbnailGenerator = new HpdfToolThumbnailProxy();
                }

                // Any load failure turns the preview off instead of aborting the dialog.
                try
                {
                    this.ThumbnailGenerator.Load(this.PropertiesList[0].LocalPath, this.PropertiesList[0].Password);
                }
                catch (Exception)
                {
                    this.ThumbnailGenerator = null;
                    this.CanPdfPreview = false;
                }
            }

            if (this.CanPdfPreview)
            {
                // UpdatePreview clamps the slider's initial position to the page list.
                this.UpdatePreview((int)this.PageSlider.Cur);
                this.CurPageEdit.Focus();
                this.CurPageEdit.SelectAll();
            }

            // Sets RangeEdit's enabled state and text from the radio selection. For all pages on
            // one file, the text becomes "1-N".
            this.UpdateRangeControls();
        }

        /// <summary>
        /// Updates the specified flag.
        /// </summary>
        /// <param name="flag">The flag.</param>
        public override void Update(int flag)
        {
            base.Update(flag);
        }

        /// <summary>
        /// Okay button clicked.
        /// </summary>
        protected override void OnOK()
        {
            // With allowReconstruct false, a wrong range on any file rejects OK. Files processed
            // before the failing one have already received the new Range.
            bool canApply = this.ApplyCustomProperties(this.RangeEdit.Text, false);

            if (false == canApply)
            {
                // The dialog stays open with the range text selected so it can be corrected.
                HpdfApp.Framework.InfoMessage(HpdfApp.StringManager.GetString("IDS_PAGE_REMOVE_ERROR_RANGE"));
                this.RangeEdit.Focus();
                this.RangeEdit.SelectAll();
                return;
            }

            base.OnOK();
        }

        /// <summary>
        /// Pages the slider_ commanding.
        /// </summary>
        /// <param name="sender"> The sender.</param>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data.</param>
        private void PageSlider_Commanding(object sender, EventArgs e)
        {
            // The slider value is truncated to an index into CustomRangeList, not to a page
            // number.
            this.UpdatePreview((int)this.PageSlider.Cur);
        }

        /// <summary>
        /// Handles the Commanding event of the PrevPageButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PrevPageButton_Commanding(object sender, EventArgs e)
        {
            // UpdatePreview clamps the index, so pressing Previous on the first entry stays on
            // index 0.
            this.UpdatePreview((int)this.PageSlider.Cur - 1);
        }

        /// <summary>
        /// Handles the Commanding event of the CurPageEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CurPageEdit_Commanding(object sender, EventArgs e)
        {
            try
            {
                // The edit shows 1-based positions and the index is 0-based. Non-numeric or
                // overflowing text throws and is ignored, which leaves the preview unchanged.
                int editIndex = int.Parse(this.CurPageEdit.Text) - 1;
                this.UpdatePreview(editIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the Commanding event of the NextPageButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void NextPageButton_Commanding(object sender, EventArgs e)
        {
            this.UpdatePreview((int)this.PageSlider.Cur + 1);
        }

        /// <summary>
        /// Handles the Commanding event of the RangeRadio control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RangeRadio_Commanding(object sender, EventArgs e)
        {
            this.UpdateRangeControls();
            // The page list may have changed, so the preview is redrawn at the current slider
            // position.
            this.UpdatePreview((int)this.PageSlider.Cur);
        }

        /// <summary>
        /// Handles the Commanding event of the RangeEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RangeEdit_Commanding(object sender, EventArgs e)
        {
            this.UpdateRangeControls();
            this.UpdatePreview((int)this.PageSlider.Cur);
        }

        /// <summary>
        /// Handles the Commanding event of the OpenFileDialogButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OpenFileDialogButton_Commanding(object sender, EventArgs e)
        {
            // Hands every listed file to HpdfProcess.Start. Nothing is started when the list is
            // empty.
            List<string> pathList = new List<string>();
            foreach (HpdfProperties properties in this.PropertiesList)
            {
                pathList.Add(properties.LocalPath);
            }

            if (0 != pathList.Count)
            {
                HpdfProcess.Start(pathList);
            }
        }

        /// <summary>
        /// Updates the preview.
        /// </summary>
        /// <param name="customPageIndex">Index of the custom page.</param>
        private void UpdatePreview(int customPageIndex)
        {
            // PreviewArea's visibility follows CanPdfPreview on every call.
            if (this.CanPdfPreview)
            {
                this.PreviewArea.Visibility = Talretec.Controls.AttrType.Visibility.Show;
                this.UpdatePreviewController(customPageIndex);
                this.UpdatePreviewImage(customPageIndex);
            }
            else
            {
                this.PreviewArea.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Updates the preview controller.
        /// </summary>
        /// <param name="customPageIndex">Index of the custom page.</param>
        private void UpdatePreviewController(int customPageIndex)
        {
            if (!this.CanPdfPreview)
            {
                return;
            }

            // With PreviewWithCustomRange, the list is rebuilt from RangeEdit on every call.
            // Otherwise it is built once and reused.
            if (this.PreviewWithCustomRange)
            {
                HpdfRangeUtil.RangeToPageIndexes(this.RangeEdit.Text, this.PropertiesList[0].TotalPagesCount, out this.CustomRangeList);
            }
            else
            {
                if (null == this.CustomRangeList)
                {
                    this.CustomRangeList = new List<int>();
                    // Entries are 1-based page numbers; for example, a 3-page file gives [1, 2,
                    // 3].
                    for (int i = 1; i <= this.PropertiesList[0].TotalPagesCount; i++)
                    {
                        this.CustomRangeList.Add(i);
                    }
                }
            }

            // With an empty list, the slider, labels and buttons keep their previous state.
            if (0 == this.CustomRangeList.Count)
            {
                return;
            }

            // Boundary processing.
            customPageIndex = Math.Max(customPageIndex, 0);
            // The index is clamped into the list; with 5 entries, 7 becomes 4 and -1 becomes 0.
            customPageIndex = Math.Min(customPageIndex, this.CustomRangeList.Count - 1);

            this.PageSlider.Min = 0;
            // Slider positions are 0-based indexes into CustomRangeList, not PDF page numbers.
            this.PageSlider.Max = this.CustomRangeList.Count - 1;
            this.PageSlider.Cur = customPageIndex;

            // A list with a single entry leaves nothing to slide through.
            if (1 < this.CustomRangeList.Count)
            {
                this.PageSlider.IsEnabled = true;
            }
            else
            {
                this.PageSlider.IsEnabled = false;
            }

            // The display shows the 1-based position and the list length, for example "2 / 5".
            this.CurPageEdit.Text = (customPageIndex + 1).ToString();

            this.SeparatorLabel.Caption = "/";

            this.TotalPageLabel.Caption = this.CustomRangeList.Count.ToString();

            // Previous is enabled only when there is an earlier entry in the list.
            if (1 < this.CustomRangeList.Count && 0 < customPageIndex)
            {
                this.PrevPageButton.IsEnabled = true;
            }
            else
            {
                this.PrevPageButton.IsEnabled = false;
            }

            // Next is enabled only when there is a later entry in the list.
            if (1 < this.CustomRangeList.Count && customPageIndex < (this.CustomRangeList.Count - 1))
            {
                this.NextPageButton.IsEnabled = true;
            }
            else
            {
                this.NextPageButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Updates the preview image.
        /// </summary>
        /// <param name="customPageIndex">Index of the custom page.</param>
        private void UpdatePreviewImage(int customPageIndex)
        {
            if (!this.CanPdfPreview)
            {
                return;
            }

            if (this.CustomRangeList.Count == 0)
            {
                return;
            }

            // Boundary processing.
            customPageIndex = Math.Max(customPageIndex, 0);
            customPageIndex = Math.Min(customPageIndex, this.CustomRangeList.Count - 1);

            // Get PdfPageIndex according to custom page index.
            int pdfPageIndex = this.CustomRangeList[customPageIndex];

            // Boundary processing.
            pdfPageIndex = Math.Max(pdfPageIndex, 1);
            // A page number outside 1..TotalPagesCount falls back to the nearest existing page.
            pdfPageIndex = Math.Min(pdfPageIndex, this.PropertiesList[0].TotalPagesCount);

            // Rendering is skipped when that page is already shown. CurrentPreviewImagePage starts
            // at 0, which the clamp above never yields, so the first call always renders.
            if (this.CurrentPreviewImagePage == pdfPageIndex)
            {
                return;
            }

            // Page index is start from 0.
            int pageIndex = pdfPageIndex - 1;
            // The thumbnail proxy takes a 0-based page index, hence the minus one. The image is
            // sized to the container.
            IntPtr hBitmap = this.ThumbnailGenerator.GetThumbnailBitmap(pageIndex, (int)this.PreviewImageContainer.Width, (int)this.PreviewImageContainer.Height, true, true, 0);
            Image image = Image.CreateFromHBitmap(HpdfApp.ControlEngine, hBitmap);
            // The label is resized to the thumbnail so the whole image is shown.
            this.PreviewImage.Width = image.Width;
            this.PreviewImage.Height = image.Height;
            this.PreviewImage.Image = image;
            this.CurrentPreviewImagePage = pdfPageIndex;
        }

        /// <summary>
        /// Updates the range controls.
        /// </summary>
        private void UpdateRangeControls()
        {
            switch (this.RangeRadio.SelectedIndex)
            {
                // An index of -1 means no common choice exists, for example when several files
                // have different ranges. The range edit is cleared and locked.
                case -1:
                    { // Multiple choices.
                        this.RangeEdit.IsEnabled = false;
                        this.RangeEdit.Text = string.Empty;
                        break;
                    }

                case 0:
                    { // All pages.
                        this.RangeEdit.IsEnabled = false;
                        if (1 == this.PropertiesList.Count)
                        {
                            // For example, a 12-page file shows "1-12". With several files no
                            // single page count applies, so the text is cleared.
                            this.RangeEdit.Text = "1-" + this.PropertiesList[0].TotalPagesCount;
                        }
                        else
                        {
                            this.RangeEdit.Text = string.Empty;
                        }

                        break;
                    }

                case 1:
                    { // Custom range.
                        this.RangeEdit.IsEnabled = true;
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Initializes the document information data.
        /// </summary>
        private void InitializeDocInfoData()
        {
            // With no files, every info field stays blank.
            if (0 == this.PropertiesList.Count)
            {
                return;
            }

            string filePath = this.PropertiesList[0].FilePath;
            string fileType = this.PropertiesList[0].FileType;
            string fileName = this.PropertiesList[0].UserFileName;
            string fileDirectory = this.PropertiesList[0].UserFileDirectory;

            if (1 == this.PropertiesList.Count)
            {
                // A single file without a FilePath also leaves the fields blank.
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                this.IconImageLabel.Image = Image.CreateFromIcon(this.Engine, this.PropertiesList[0].LocalPath);
                this.DocNameEdit.Text = fileName;
                this.DocTypeEdit.Text = fileType;
                this.DocPathEdit.Text = fileDirectory;
                this.DocSizeEdit.Text = HpdfPathUtil.ByteToString(this.PropertiesList[0].FileSize);
            }
            else
            {
                if (1 < this.PropertiesList.Count)
                {
                    // All file size.
                    long totalFileSize = 0;

                    foreach (HpdfProperties properties in this.PropertiesList)
                    {
                        // The first file's type is compared with each file's type. Once any file
                        // differs, fileType holds the label, and it stays the label for the rest
                        // of the loop.
                        if (fileType != DocInfoHelper.GetFileType(properties.LocalPath))
                        {
                            fileType = HpdfApp.StringManager.GetString("IDS_MultipleTypes");
                        }

                        // Directories work the same way: one mismatch switches the field to the
                        // multiple-locations label.
                        if (fileDirectory != properties.UserFileDirectory)
                        {
                            fileDirectory = HpdfApp.StringManager.GetString("IDS_MultipleLocations");
                        }

                        // The size field shows the sum of FileSize over all files.
                        totalFileSize += properties.FileSize;
                    }

                    this.IconImageLabel.Image = HpdfApp.ImageManager.GetImage("lg_copy.png", ImageCategory.Small);
                    this.DocNameEdit.Text = string.Format(HpdfApp.StringManager.GetFormatString("IDS_PluralFile"), this.PropertiesList.Count);
                    this.DocTypeEdit.Text = fileType;
                    this.DocPathEdit.Text = fileDirectory;
                    this.DocSizeEdit.Text = HpdfPathUtil.ByteToString(totalFileSize);
                }
            }
        }

        /// <summary>
        /// Initializes the range data.
        /// </summary>
        private void InitializeRangeData()
        {
            if (0 == this.PropertiesList.Count)
            {
                return;
            }

            if (1 == this.PropertiesList.Count)
            {
                // Range is read back as follows: null selects no option (-1), an empty string or
                // "1-N" selects all pages (0), and any other text selects custom (1) and is shown
                // in the edit.
                if (this.PropertiesList[0].Range == null)
                {
                    this.RangeRadio.SelectedIndex = -1;
                }
                else if (this.PropertiesList[0].Range == string.Empty ||
                         this.PropertiesList[0].Range == "1-" + this.PropertiesList[0].TotalPagesCount)
                {
                    this.RangeRadio.SelectedIndex = 0;
                }
                else
                {
                    this.RangeRadio.SelectedIndex = 1;
                    this.RangeEdit.Text = this.PropertiesList[0].Range;
                }
            }
            else
            {
                if (1 < this.PropertiesList.Count)
                {
                    string rangeText = this.PropertiesList[0].Range;
                    foreach (HpdfProperties properties in this.PropertiesList)
                    {
                        // Any mismatch leaves rangeText null; for example, "1-3", "1-3" and "5"
                        // select no option.
                        if (rangeText != properties.Range)
                        {
                            rangeText = null;
                        }
                    }

                    if (null == rangeText)
                    {
                        this.RangeRadio.SelectedIndex = -1;
                    }
                    else if (string.Empty == rangeText)
                    {
                        // With several files, only an empty string counts as all pages; "1-N" is
                        // treated as a custom range.
                        this.RangeRadio.SelectedIndex = 0;
                    }
                    else
                    {
                        this.RangeRadio.SelectedIndex = 1;
                        this.RangeEdit.Text = rangeText;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the custom properties.
        /// </summary>
        /// <param name="userRange">The user range.</param>
        /// <param name="allowReconstruct">if set to <c>true</c> [allow reconstruct].</param>
        /// <returns>Flag for able to apply properties.</returns>
        private bool ApplyCustomProperties(string userRange, bool allowReconstruct)
        {
            bool canApply = true;
            string rangeText;
            bool hasWrongRange;
            foreach (HpdfProperties properties in this.PropertiesList)
            {
                // Processing stops at the first file whose range is rejected. Files after it keep
                // their previous Range.
                if (!canApply)
                {
                    break;
                }

                switch (this.RangeRadio.SelectedIndex)
                {
                    case 0:
                        { // All pages.
                            // An empty string is what InitializeRangeData reads back as all pages.
                            properties.Range = string.Empty;
                            break;
                        }

                    case 1:
                        { // Custom range.
                            // The range is checked against each file's own page count, so the same
                            // text can be valid for one file and wrong for another.
                            HpdfRangeUtil.ReconstructRange(userRange, properties.TotalPagesCount, out rangeText, out hasWrongRange);
                            if (allowReconstruct)
                            {
                                // With allowReconstruct true, the reconstructed text is kept even
                                // when parts of the input were wrong.
                                properties.Range = rangeText;
                            }
                            else
                            {
                                if (hasWrongRange)
                                {
                                    canApply = false;
                                }
                                else
                                {
                                    properties.Range = rangeText;
                                }
                            }

                            break;
                        }

                    // When no option is selected (-1), every file keeps its own Range.
                    default:
                        break;
                }
            }

            return canApply;
        }
        #endregion

        #endregion
    }
}
