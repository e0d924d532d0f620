/*
 * Declares the start-full-screen actor, with no members beyond HpdfActor.
 */
namespace Hpdf.Actor
{
    class StartFullScreenModeActor : HpdfActor
    {
    }
}
