/*
 * Enables the previous-history menu item only when a current frame exists and the translate
 * manager reports a previous temp path that is non-empty and exists on disk.
 */
namespace Hpdf.Updater
{
    using System.IO;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using HpdfAppModule;

    /// <summary>
    /// previous history menu updater.
    /// </summary>
    internal class TranslateWSPreviousHistoryUpdater : HpdfUpdater
    {
        /// <summary>
        /// base.OnIsEnabled is not consulted, so the frame and file checks alone decide.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            string previousTempPath = frame.FrameProxy.GetTranslateManager().GetPreviousTempPath();
            if (!string.IsNullOrEmpty(previousTempPath) && File.Exists(previousTempPath))
            {
                return true;
            }

            return false;
        }
    }
}
