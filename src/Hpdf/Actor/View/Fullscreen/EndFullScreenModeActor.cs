/*
 * Declares the end-full-screen actor, with no members beyond HpdfActor.
 */
namespace Hpdf.Actor
{
    class EndFullScreenModeActor : HpdfActor
    {   
    }
}
