/*
 * Opens the address configured in the engine's path manager through the Windows shell and reports
 * success.
 */
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hpdf.Actor
{
    /// <summary>
    /// 오피스 허니팟 URL로 이동
    /// </summary>
    class OfficeHoneyPotActor : HpdfFrameActor
    {
        #region overriden from HpdfFrameActor
        protected override bool OnRun(RunEventArgs args)
        {
            // Calls ShellExecute with the "open" verb and no owner window. Its return value is
            // ignored, so a failure still returns true.
            NativeMethods.ShellExecute(
                new System.IntPtr(0),
                "open",
                HpdfApp.ControlEngine.PathManager.OfficeHoneyPotUrl,
                null,
                null,
                NativeMethods.ShowCommands.SW_SHOWNORMAL);

            return true;
        }
        #endregion    
    }
}
