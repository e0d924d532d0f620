/*
 * Covers the conversion pieces that run without a window. These are page indexes becoming range
 * text, a free output folder name, detecting the converter files beside the program, and the batch
 * dialog's parameter-set converter and output-path rule. The batch test subclasses the dialog
 * actor only to reach its protected converter factory. It then pushes a dialog set through
 * ToEngineSet and back through ToDlgSet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Hpdf.Actor;
using Hpdf.Define;
using Hpdf.Dialogs;
using Hpdf.Util;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hpdf.Tests
{
    public class ConvertCommandTests
    {
        // The current-page and selected-pages commands hand the dialog 1-based ranges of the 0-based pages.
        [Fact]
        public void CurrentOrSelectedPages_AreHandedToTheDialogAsOneBasedRanges()
        {
            Assert.Equal("4", HpdfRangeUtil.PageIndexesToRange(new List<int> { 3 }));
            Assert.Equal("1-3,5,7-8", HpdfRangeUtil.PageIndexesToRange(new List<int> { 0, 1, 2, 4, 6, 7 }));
        }

        // Images are written into a folder named after the output file, numbered when that name is taken.
        [Fact]
        public void ImageOutputFolder_KeepsTheWholeNameAndIsNumberedWhenTaken()
        {
            // A GUID-named temp folder keeps runs apart. A directory named report.png makes that
            // name taken, so GetAutoPathNotExist appends the " ({0})" format with 1 after the
            // whole name rather than before the extension.
            string folder = Path.Combine(Path.GetTempPath(), "hpdf-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "report.png"));
            try
            {
                Assert.Equal(Path.Combine(folder, "report.png (1)"), HpdfPathUtil.GetAutoPathNotExist(Path.Combine(folder, "report.png"), true, " ({0})"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HwpConversion_NeedsBothTheConverterAndHwpBesideTheProgram()
        {
            // Both paths are the base directory joined directly to the PdfToX file-name constants.
            // CanConvertToHwp stays false until both files exist, and the finally block deletes
            // them so later runs begin without them.
            string converter = AppDomain.CurrentDomain.BaseDirectory + PdfToX.HWP_CONVERTER_FILE_NAME;
            string hwp = AppDomain.CurrentDomain.BaseDirectory + PdfToX.HWP_FILE_NAME;
            try
            {
                Assert.False(PdfToX.CanConvertToHwp());
                File.WriteAllText(converter, string.Empty);
                Assert.False(PdfToX.CanConvertToHwp());
                File.WriteAllText(hwp, string.Empty);
                Assert.True(PdfToX.CanConvertToHwp());
            }
            finally
            {
                File.Delete(converter);
                File.Delete(hwp);
            }
        }

        #region Older conversion dialogs
        /// <summary>
        /// Exists only to expose the protected OnCreateParameterSetConverter.
        /// </summary>
        private class BatchConvert : ConvertPdfToOfficeBatchDlgActor
        {
            public IParameterSetConverter Converter()
            {
                return OnCreateParameterSetConverter();
            }
        }

        [Fact]
        public void BatchDlg_CarriesFormatPathsRangeAndOcrToTheConversionItemsAndBack()
        {
            // Dialog items are addressed by position: 0 is the format, 1 the source, 2 the output,
            // 3 the page range, 10 the OCR language code and 11 the OCR language text. Each lands
            // on its named engine item, and the range comes back to position 3.
            TalretecParameterSet dlgSet = new TalretecParameterSet(0);
            dlgSet.SetInt(0, (int)ASC_TYPE.INT32, (int)PdfToX.Format.xlsx);
            dlgSet.SetString(1, "/docs/a.pdf");
            dlgSet.SetString(2, "/out/a.xlsx");
            dlgSet.SetString(3, "2-4");
            dlgSet.SetInt(10, (int)ASC_TYPE.INT32, (int)PdfToX.OCRLanguageCode.de);
            dlgSet.SetString(11, "de");
            IParameterSetConverter converter = new BatchConvert().Converter();

            TalretecParameterSet engineSet = converter.ToEngineSet(dlgSet);
            Assert.Equal((int)PdfToX.Format.xlsx, engineSet.GetInt((int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_FORMAT));
            Assert.Equal("/docs/a.pdf", engineSet.GetString((int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PDF_PATH));
            Assert.Equal("/out/a.xlsx", engineSet.GetString((int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OUT_PATH));
            Assert.Equal("2-4", engineSet.GetString((int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PAGE_RANGE));
            Assert.Equal((int)PdfToX.OCRLanguageCode.de, engineSet.GetInt((int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_CODE));
            Assert.Equal("de", engineSet.GetString((int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_LANGUAGE));
            Assert.Equal("2-4", converter.ToDlgSet(engineSet).GetString(3));
        }

        [Fact]
        public void BatchOutPath_PutsImagesInAFolderOfTheirOwn()
        {
            // Document formats go straight into the output folder as name.docx. Image formats get
            // a subfolder built from the file name and the format, and the first image is numbered
            // _1.
            Assert.Equal(System.IO.Path.Combine("out", "report.docx"), HpdfToOfficeBatchDialog.GetOutPath("/docs/report.pdf", "out", PdfToOffice.Define.Format.docx));
            Assert.Equal(System.IO.Path.Combine("out", "report-png-Images", "report_1.png"), HpdfToOfficeBatchDialog.GetOutPath("/docs/report.pdf", "out", PdfToOffice.Define.Format.png));
        }
        #endregion
    }
}
