namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Presentations.Xaml;
    using Talretec.Controls.Widgets;
    using Talretec.QuickHelp;
    using System.Windows;

    /// <summary>
    /// 새 파일을 여는 런치 패드
    /// </summary>
    class LauncherNewDocumentActor : HpdfLauncherActor
    {
        /// <summary>
        /// 본문의 종류
        /// </summary>
        public override LauncherBodyType GetBodyType()
        {
            // No body content is shown in this launcher.
            return LauncherBodyType.None;
        }

        /// <summary>
        /// 런치 패드를 보여주어야 하는가?
        /// </summary>
        /// <returns>항상 true</returns>
        protected override bool OnIsShowLauncher()
        {
            // Unconditional, so the launcher is shown on every run.
            return true;
        }
    }
}
