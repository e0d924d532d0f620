/*
 * Uses HpdfDlgActor as it is: the dialog is named by the command, there is no converter and no
 * slot is adjusted.
 */
using HpdfAppModule;

namespace Hpdf.Actor
{
    class EditAnnotTextActor : HpdfDlgActor
    {        
    }
}
