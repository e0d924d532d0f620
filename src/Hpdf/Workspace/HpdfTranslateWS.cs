using Talretec.Controls.Views;

namespace Hpdf.Workspace
{
    /// <summary>
    /// The translate workspace: the language pair, the start, reset and account commands of the online translation and
    /// its result. Its widgets are the commands' own (each carries its command, whose actor and updater do the work).
    /// </summary>
    public class HpdfTranslateWS : WorkspaceItem
    {
        /// <summary>
        /// Finds no widgets and overrides no Update, unlike the search and outline workspaces.
        /// </summary>
        public HpdfTranslateWS() : base(HpdfApp.ControlEngine)
        {
        }
    }
}
