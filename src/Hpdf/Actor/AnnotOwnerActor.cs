/*
 * Sends the text of an Edit sender to the current frame as the annotation owner, in a parameter
 * set of type 520, through ExecuteSetAction. It returns false when args, the current frame, its UI
 * helper or an Edit sender is missing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HpdfAppModule;
using TalretecParameterSetModule;
using TalretecCoreModule;
using Hpdf.Define;

using Talretec.Controls.Extensions;
using Talretec.Controls.Commands;

namespace Hpdf.Actor
{
    internal class AnnotOwnerActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HpdfUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            Widget widget = args.Sender;
            if (widget is Edit)
            {
                Edit ctrl = widget as Edit;
                if (ctrl != null)
                {
                    // The set is disposed after ExecuteSetAction whatever the outcome. The
                    // action's result is returned so that HpdfFrameActor.Run refreshes the view
                    // only on success.
                    TalretecParameterSet pset = new TalretecParameterSet(520);
                    pset.SetString((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_OWNER, ctrl.Text);

                    bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_OWNER, pset);
                    pset.Dispose();
                    pset = null;

                    return result;
                }
            }

            return false;
        }
    }
}
