/*
 * Adds nothing to SaveNetfficeDlgActor and inherits all of its behaviour unchanged.
 */
namespace Hpdf.Actor
{
    using Talretec.Controls;

    class SaveNetfficeDlgMenuActor : SaveNetfficeDlgActor
    {
    }
}
