/*
 * Runs the close command: with no current frame it returns false; otherwise it closes that frame's
 * document and, only when closing succeeds, calls CloseAppExceptOnlyChild. It returns true even
 * when CloseDocument fails.
 */
using Talretec.Controls;
using Hpdf.ProcessManager;

namespace Hpdf.Actor
{
    /// <summary>
    /// "File\Close" command actor.
    /// </summary>
    internal class CloseDocumentActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
                return false;

            bool result = info.CloseDocument();
            if (result)
            {
                CommandFetcher.GetInstance().CloseAppExceptOnlyChild();
            }

            return true;
        }
    }
}
