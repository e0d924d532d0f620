/*
 * Flips the launcher's don't-show-again setting for this application by reading the stored value
 * and saving its negation. It fails only when there is no current frame.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Actions;
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
    class IsStartLauncherActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            bool dontShowAgain = ((RecentManager)HpdfApp.RecentManager).GetLauncherDontShowAgain(HpdfApp.PathManager.AppName);
            ((RecentManager)HpdfApp.RecentManager).AddLauncherDontShowAgain(HpdfApp.PathManager.AppName, !dontShowAgain);

            return true;
        }
    }
}
