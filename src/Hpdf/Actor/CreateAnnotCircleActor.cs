/*
 * Adds nothing to HpdfActor, so the command's action id drives everything.
 */
using HpdfAppModule;

namespace Hpdf.Actor
{
    class CreateAnnotCircleActor : HpdfActor
    {
    }
}
