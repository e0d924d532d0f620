/*
 * Sends the text of an Edit control to the current frame as the annotation subject, through the
 * subject action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HpdfAppModule;
using TalretecParameterSetModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    class AnnotSubjectActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
            {
                return false;
            }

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

            Widget sender = args.Sender;
            if (sender is Edit)
            {
                Edit ctrl = sender as Edit;
                if (null != ctrl)
                {
                    // The set is built with id 521 and disposed straight after the action runs,
                    // and the action's result is returned. Senders other than Edit return false.
                    TalretecParameterSet para = new TalretecParameterSet(521);
                    para.SetString((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_SUBJECT, ctrl.Text);
                    bool ret = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_SUBJECT, para);
                    para.Dispose();
                    para = null;

                    return ret;
                }
            }

            return false;
        }
    }
}
