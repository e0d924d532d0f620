/*
 * Asks the shared launcher logic for the Netffice save panel, and always shows the launcher.
 */
using Talretec.Controls.Native;
using Hpdf.Actor;

namespace Hpdf.Actor
{
    class LauncherNetfficeSaveActor : HpdfLauncherActor
    {
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.NetfficeSave;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
