/*
 * Shared definitions for PDF-to-Office conversion: target formats numbered from hwp at 0,
 * executable names for HWP conversion, and maximum progress values by kind of output.
 */
namespace PdfToOffice.Define
{
    public enum Format
    {
        hwp = 0,
        hwpx,
        docx,
        pptx,
        xlsx,
        txt,
        rtf,
        html,
        bmp,
        jpeg,
        png,
        tiff,
        gif
    }
    
    public static class PdfToOfficeDef
    {
        public const string HWP_CONVERTER_FILE_NAME = "FentatoHwpConverter.exe";
        public const string HWP_FILE_NAME = "Hwp.exe";
    }

    public enum MaxProgressValue
    {
        TalretecOffice = 500,
        MSOffice = 400,
        txt = 300,
        html = 300,
        Image = 300
    }
}
