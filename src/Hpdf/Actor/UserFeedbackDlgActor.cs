/*
 * Starts the feedback flow with the fourth product-info entry, the same one AboutDlgActor puts in
 * slot 4.
 */
using Talretec.Controls;
using Talretec.Office.Util;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class UserFeedbackDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (null == uiHelper)
            {
                return false;
            }
            string[] prdInfo = uiHelper.GetProductInfo();
            // A null array, or one with fewer than four entries, returns false without calling
            // OfficeUtil.
            if (prdInfo != null && prdInfo.Length > 3)
            {
                OfficeUtil.DoUserFeedback(HpdfApp.ControlEngine, prdInfo[3]);
                return true;
            }

            return false;
        }

    }
}
