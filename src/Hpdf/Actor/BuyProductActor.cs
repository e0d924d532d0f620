/*
 * Hands the control engine to OfficeUtil.DoBuyProduct and reports success whatever that call does.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hpdf.Actor
{
    class BuyProductActor :HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoBuyProduct(HpdfApp.ControlEngine);

            return true;
        }
    }
}
