using Talretec.Controls.Views;
using Fentato;

namespace Fentato.Actor
{
    internal class AnnotPropertyWorkspaceActor : FentatoWorkspaceViewActor
    {
        public AnnotPropertyWorkspaceActor()
        {
            WorkspaceId = "IDC_WORKSPACE_Annot_Property";
        }
    }
}
