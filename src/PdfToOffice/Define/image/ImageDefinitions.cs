/*
 * Options for image output: whether embedded images or whole pages are extracted, the DPI, and the
 * image file type.
 */
namespace PdfToOffice.Define.image
{
    public enum ConversionType
    {
        ExtractImages,
        ExtractPages
    }
    public enum DPI
    {
        DPI_72 = 72,
        DPI_150 = 150,
        DPI_300 = 300
    }
    public enum DocumentType
    {
        Default,
        bmp,
        jpeg,
        png,
        tiff,
        gif
    }
}
