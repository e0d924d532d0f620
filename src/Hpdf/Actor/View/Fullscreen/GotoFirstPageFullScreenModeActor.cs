/*
 * An empty actor type inheriting every member from HpdfActor.
 */
namespace Hpdf.Actor
{
    class GotoFirstPageFullScreenModeActor : HpdfActor
    {
    }
}
