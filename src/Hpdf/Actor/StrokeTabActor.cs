/*
 * Sends the selected index of a Tab sender to the current frame as the stroke mode, in a parameter
 * set of type 514. It returns false when the sender is not a Tab or when the frame or its UI
 * helper is missing.
 */
using Talretec.Controls;
using Talretec.Controls.Commands;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HpdfAppModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    internal class StrokeTabActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            Tab tab = args.Sender as Tab;
            
            if (tab == null)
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

            int index = tab.SelectedIndex;
            
            // Only indexes 0 and 1 are sent, unchanged. Any other value, including -1 when nothing
            // is selected, returns false without running the action.
            if (index == 0 || index == 1)
            {
                TalretecParameterSet pset = new TalretecParameterSet(514);
                pset.SetInt((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_STROKEMODE, 4, index);
                bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_STROKE_TAB, pset);
                pset.Dispose();
                pset = null;

                return result;
            }

            return false;
        }
    }
}
