/*
 * Asks the shared launcher logic for the Netffice open panel, and always shows the launcher.
 */
using Talretec.Controls.Native;

namespace Hpdf.Actor
{
    class LauncherNetfficeOpenActor : HpdfLauncherActor
    {
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.NetfficeOpen;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
