/*
 * Reads the value of a SpinCombo sender, divides it by PointBaseUnit and sends the result to the
 * current frame as the stroke width, in a parameter set of type 517. Negative results stop the run
 * before any parameter set is built.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HpdfAppModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    internal class StrokeWidthActor : HpdfFrameActor
    {
        /// <summary>
        /// Divisor for the SpinCombo value: 12700 becomes 1.0, and 25400 becomes 2.0.
        /// </summary>
        private const int PointBaseUnit = 12700;
        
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
            if (widget is SpinCombo)
            {
                SpinCombo ctrl = widget as SpinCombo;
                if (ctrl != null)
                {
                    // Convert to point base unit
                    float value = (float)ctrl.Value / PointBaseUnit;  
                    // Only negative results are rejected. Zero is passed on as a width of 0.
                    if (value < 0)
                    {
                        return false;
                    }

                    TalretecParameterSet pset = new TalretecParameterSet(517);
                    pset.SetFloat((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_STROKE_WIDTH, 10, value);

                    bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_STROKE_WIDTH, pset);
                    pset.Dispose();
                    pset = null;

                    return result;
                }
            }

            return false;
        }
    }
}
