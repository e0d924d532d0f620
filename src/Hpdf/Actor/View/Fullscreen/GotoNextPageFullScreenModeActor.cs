/*
 * Declares an actor with no members beyond those of HpdfActor.
 */
namespace Hpdf.Actor
{
    class GotoNextPageFullScreenModeActor : HpdfActor
    {
    }
}
