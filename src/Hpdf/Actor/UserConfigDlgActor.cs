using Talretec.Controls;
using Talretec.Frame.Dlg;
using Talretec.Frame;
using Talretec.Frame.Util;

namespace Hpdf.Actor
{
    /// <summary>
    /// this actor is used to open user config dialog.
    /// </summary>
    class UserConfigDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Modal dialog, disposed on return; its result is not checked, so closing it any way
            // reports success.
            using (UserConfigDlg dlg = new UserConfigDlg(args.Engine, HpdfApp.Instance.FrameEngine))
            {
                dlg.ShowDialog();
            }
            return true;
        }
    }
}
