/*
 * Sends a transparency value from a number-editable sender to the current frame as an annotation
 * property, in a parameter set of type 515. ConvertColorPercentToDecimal turns the control's
 * percentage into an inverted 0 to 255 integer before it is stored.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecCoreModule;
using TalretecParameterSetModule;
using HpdfAppModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    internal class ShapeTransparencyActor : HpdfFrameActor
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
            if (widget is INumberEditable)
            {
                INumberEditable ctrl = widget as INumberEditable;
                if (ctrl != null)
                {
                    TalretecParameterSet param = new TalretecParameterSet(515);
                    param.SetInt((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_TRANSPARENCY, 5, ConvertColorPercentToDecimal(ctrl.Value));
                    bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_SHAPE_TRANSPARENCY, param);
                    param.Dispose();
                    param = null;

                    return result;
                }
            }

            return false;
        }

        /// <summary>
        /// Inverts the scale and truncates toward zero. 0 gives 255, 100 gives 0, and 50 gives 255
        /// - (int)127.5 = 128. Inputs outside 0 to 100 are not clamped, so 120 gives 255 - 306 =
        /// -51.
        /// </summary>
        private int ConvertColorPercentToDecimal(double percent)
        {
            return 255 - (int)((percent / 100) * 255);
        }
    }
}
