/*
 * Updater with no overrides; all behavior comes from HpdfUpdater.
 */
namespace Hpdf.Updater
{
    class AnnotRedoUpdater : HpdfUpdater
    {
    }
}
