/*
 * Configures a launcher actor that always shows the launcher with the full app-list body.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using TalretecUIModule;

namespace Hpdf.Actor
{
	class LauncherViewAllAppsActor : HpdfLauncherActor
	{
		public override LauncherBodyType GetBodyType()
		{
			return LauncherBodyType.LauncherBodyDramezaAppList;
		}
		protected override bool OnIsShowLauncher()
		{
			return true;
		}
	}
}
