/*
 * Declares a dialog actor that takes all its behavior from HpdfDlgActor.
 */
using Hpdf.Dialogs;

namespace Hpdf.Actor
{
    internal class DocPasswordDlgActor : HpdfDlgActor
    {
    }
}
