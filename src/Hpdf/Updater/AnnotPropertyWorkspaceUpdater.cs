/*
 * Declares an updater that adds nothing to the HpdfUpdater base class.
 */
using Hpdf;
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
    class AnnotPropertyWorkspaceUpdater : HpdfUpdater
    {
        
    }
}
