/*
 * Declares an account-dialog actor that adds no members to HpdfFrameActor.
 */
namespace Hpdf.Actor
{
    class NetfficeAccountDlgActor : HpdfFrameActor
    {
    }
}
