/*
 * Declares an updater whose behavior comes entirely from HpdfUpdater.
 */
namespace Hpdf.Updater
{
    internal class OpenLinkUpdater : HpdfUpdater
    {
    }
}
