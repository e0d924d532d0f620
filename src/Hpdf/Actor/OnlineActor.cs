/*
 * Hands the control engine to OfficeUtil.DoOnline and reports success whatever that call does.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hpdf.Actor
{
    class OnlineActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoOnline(HpdfApp.ControlEngine);

            return true;
        }
    }
}
