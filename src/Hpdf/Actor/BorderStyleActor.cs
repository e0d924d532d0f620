/*
 * Turns the selected index of a Combo sender into a border style value and sends it to the current
 * frame as an annotation property, in a parameter set of type 516. MappingPropertyValue does the
 * translation. An index it does not know makes the run fail before any parameter set is built or
 * the frame is touched.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HpdfAppModule;
using Hpdf.Define;


namespace Hpdf.Actor
{
    internal class BorderStyleActor : HpdfFrameActor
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
            if (widget is Combo)
            {
                Combo ctrl = widget as Combo;
                if (ctrl != null)
                {
                    int value = MappingPropertyValue(ctrl.SelectedIndex);
                    if (value < 0)
                    {
                        return false;
                    }

                    TalretecParameterSet pset = new TalretecParameterSet(516);
                    pset.SetInt((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_BORDER_STYLE, 5, value);

                    bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_BORDER_STYLE, pset);
                    pset.Dispose();
                    pset = null;

                    return result;
                }
            }

            return false;
        }

        /// <summary>
        /// Indices 0 to 4 pass through unchanged, while 5 and 6 swap: index 5 yields 6 and index 6
        /// yields 5. Any other index, including -1 when nothing is selected, yields -1, and OnRun
        /// treats that as failure.
        /// </summary>
        private int MappingPropertyValue(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                case 4:
                    return 4;
                case 5:
                    return 6;
                case 6:
                    return 5;
                default:
                    break;
            }
            return -1;
        }
    }
}
