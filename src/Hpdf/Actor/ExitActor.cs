/*
 * Runs the exit command by asking the CommandFetcher singleton to close all apps, then reports
 * success.
 */
using Talretec.Controls;
using Hpdf.ProcessManager;

namespace Hpdf.Actor
{
    /// <summary>
    /// "File\Exit" command actor.
    /// </summary>
    internal class ExitActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            CommandFetcher.GetInstance().CloseAllApps();
            return true;
        }
    }
}
