/*
 * Language codes for OCR, with none as the first and default value.
 */
using PdfToOffice.Define;

namespace PdfToOffice.Define
{
    public enum OCRLanguageCode
    {
        none,
        en,
        ca,
        da,
        de,
        es,
        fi,
        fr,
        it,
        no,
        nl,
        pl,
        pt,
        ru,
        sv,
        tr
    }
}
