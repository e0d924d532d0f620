/*
 * Document type for presentation output; pptx is its only value.
 */
namespace PdfToOffice.Define.pptx
{
    public enum DocumentType
    {
        pptx,
    }
}
