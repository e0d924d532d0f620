/*
 * Hands the control engine to OfficeUtil.DoHelp and reports success whatever that call does.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hpdf.Actor
{
    class HelpDlgActor :HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoHelp(HpdfApp.ControlEngine);

            return true;
        }
    }
}
