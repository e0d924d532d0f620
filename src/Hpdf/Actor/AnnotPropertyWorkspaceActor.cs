/*
 * Shows the workspace item named in the constructor, using the lookup and display steps inherited
 * from HpdfWorkspaceViewActor.
 */
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
    internal class AnnotPropertyWorkspaceActor : HpdfWorkspaceViewActor
    {
        public AnnotPropertyWorkspaceActor()
        {
            WorkspaceId = "IDC_WORKSPACE_Annot_Property";
        }
    }
}
