/*
 * Options for word-processing output: the document type, how the layout is reconstructed, and
 * whether right-to-left support is on.
 */
namespace PdfToOffice.Define.docx
{
    public enum DocumentType
    {
        WordML,
        rtf,
        txt,
        doc,
        docx,
    }
    public enum ReconstructionMode
    {
        Flowing,    //Flowing
        Exact,      //원본 유사 유지
        Continuous  //연속문서
    }
    public enum SupportRTL
    {
        disable, 
        enable
    }
}
