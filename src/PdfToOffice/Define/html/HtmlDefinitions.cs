/*
 * Document type for HTML conversion output; html is its only value.
 */
namespace PdfToOffice.Define.html
{
    public enum DocumentType
    {
        html
    }
}
