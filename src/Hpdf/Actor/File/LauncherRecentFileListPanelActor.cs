/*
 * Asks the shared launcher logic for the recent-file-list panel, and always shows the launcher.
 */
using Talretec.Controls.Native;

namespace Hpdf.Actor
{
    class LauncherRecentFileListPanelActor : HpdfLauncherActor
    {
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.RecentFileList;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
