/*
 * Adds nothing to LoadNetfficeDlgActor; all behaviour is inherited.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using Hpdf.Dialogs;

namespace Hpdf.Actor
{
    class LoadNetfficeDlgMenuActor : LoadNetfficeDlgActor
    {
    }
}
