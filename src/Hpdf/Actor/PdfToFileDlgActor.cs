/*
 * Declares an empty dialog actor that only inherits HpdfDlgActor's behaviour.
 */
namespace Hpdf.Actor
{
    class PdfToFileDlgActor : HpdfDlgActor
    {
    }
}
