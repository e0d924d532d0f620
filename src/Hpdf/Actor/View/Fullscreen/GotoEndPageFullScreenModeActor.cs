/*
 * Declares a bodiless actor; all behaviour comes from HpdfActor.
 */
namespace Hpdf.Actor
{
    class GotoEndPageFullScreenModeActor : HpdfActor
    {
    }
}
