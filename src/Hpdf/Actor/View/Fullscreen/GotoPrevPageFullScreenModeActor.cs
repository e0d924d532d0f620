/*
 * Declares the previous-page full-screen actor, adding nothing to HpdfActor.
 */
namespace Hpdf.Actor
{
    class GotoPrevPageFullScreenModeActor : HpdfActor
    {
    }
}
