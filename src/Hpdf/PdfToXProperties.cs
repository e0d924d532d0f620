/*
 * Holds conversion options as public fields with defaults: the output format and the Docx, Xlsx,
 * OCR and image settings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Hpdf
{
    public class PdfToXProperties
    {
        /// <summary>
        /// Field initializers run before this body, so the argument replaces the docx default on
        /// Format.
        /// </summary>
        public PdfToXProperties(PdfToX.Format format = PdfToX.Format.docx)
        {
            Format = format;
        }

        public PdfToX.Format Format = PdfToX.Format.docx;
        public PdfToX.Docx.SupportRTL DocxSupportRTL = PdfToX.Docx.SupportRTL.enable;

        public PdfToX.Xlsx.ExcelTablesOnSheet XlsxTablesOnSheet = PdfToX.Xlsx.ExcelTablesOnSheet.PlaceAllTablesOnSingleSheet;
        public PdfToX.Xlsx.TablesFromContent XlsxTablesFromContent = PdfToX.Xlsx.TablesFromContent.enable;

        /// <summary>
        /// Without initializers, this field and DocxReconstructionMode start at enum value 0: none
        /// and Flowing.
        /// </summary>
        public PdfToX.OCRLanguageCode OCRLanguage;

        public PdfToX.Image.ConversionType ImageConversionType = PdfToX.Image.ConversionType.ExtractPages;
        public int ImageDPI = 72;

        public PdfToX.Docx.ReconstructionMode DocxReconstructionMode;
    }
}
