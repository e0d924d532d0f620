/*
 * Adds nothing to HpdfActor, so the command's action id drives everything.
 */
using Talretec.Controls;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class SelectAllActor : HpdfActor
    {
    }
}
