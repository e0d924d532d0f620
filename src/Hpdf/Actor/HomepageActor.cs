/*
 * Hands the control engine to OfficeUtil.DoHomepage and reports success whatever that call does.
 */
using Talretec.Controls;
using Talretec.Office.Util;


namespace Hpdf.Actor
{
    class HomepageActor :HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoHomepage(HpdfApp.ControlEngine);

            return true;
        }
    }
}
