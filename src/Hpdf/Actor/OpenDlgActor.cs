/*
 * Shows the current frame's open-file dialog and returns its result, or false when there is no
 * frame.
 */
using Talretec.Controls;

namespace Hpdf.Actor
{
    class OpenDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            return frame.ShowOpenFileDialog();
        }

        /// <summary>
        /// Overrides OnIsShowLauncher to answer true.
        /// </summary>
        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
