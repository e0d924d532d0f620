/*
 * Opens the subscription web page through the Windows shell and then shows an informational
 * message.
 */
using System;
using System.Windows.Forms;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hpdf.Actor
{
    class DramezaDocsSubscriptionActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs? args)
        {
            if (args is null)
                return false;

            // The "open" verb hands the URL from the path manager to the shell, which launches the
            // default handler for it.
            NativeMethods.ShellExecute((IntPtr)0, "open", args.Engine.PathManager.DramezaDocsSubscriptionUrl, null, null, NativeMethods.ShowCommands.SW_NORMAL);
            args.Engine.Framework.InfoMessageUsingKey("IDS_DramezaDocsSubscriptionMsg");
            return true;
        }
    }
}
