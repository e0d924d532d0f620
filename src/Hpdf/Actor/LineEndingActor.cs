/*
 * Maps the selected index of a List sender to a line ending value and sends it to the current
 * frame. Whether it sets the start or the end ending depends on the parameterType fixed by the
 * subclass constructor. If parameterType is neither LineStartEnding nor LineEndEnding, no action
 * runs and the result stays false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    internal abstract class LineEndingActor : HpdfFrameActor
    {
        /// <summary>
        /// Chooses which branch of OnRun runs. It is set once by the constructor.
        /// </summary>
        protected ParameterType parameterType;

        public LineEndingActor(ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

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

            HpdfAppModule.HpdfUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            Widget widget = args.Sender;
            if (widget is List)
            {
                List ctrl = widget as List;
                if (ctrl == null)
                {
                    return false;
                }

                // A negative mapped value means the index is unknown, and the run fails before any
                // parameter set is made.
                int value = MappingPropertyValue(ctrl.SelectedIndex);
                if (value < 0)
                {
                    return false;
                }

                bool result = false;
                // Each branch builds its own set type (518 for the start, 519 for the end) with
                // the matching item and action id, and disposes it after the call.
                if (parameterType == ParameterType.LineStartEnding)
                {
                    TalretecParameterSet pset = new TalretecParameterSet(518);
                    pset.SetInt((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_LINE_START_ENDING, 5, value);

                    result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_LINE_START_ENDING, pset);
                    pset.Dispose();
                    pset = null;
                }
                else if (parameterType == ParameterType.LineEndEnding)
                {
                    TalretecParameterSet pset = new TalretecParameterSet(519);
                    pset.SetInt((int)HpdfSetId.HPDFSETID_ANNOTATION_PROPERTY.HPDFITID_ANNOTATION_PROPERTY_LINE_END_ENDING, 5, value);

                    result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_LINE_END_ENDING, pset);
                    pset.Dispose();
                    pset = null;
                }
                return result;
            }

            return false;
        }

        /// <summary>
        /// Index 0 stays 0, while 1 and 2 swap to give 2 and 1. Every other index, including -1
        /// when nothing is selected, yields -1.
        /// </summary>
        private int MappingPropertyValue(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;
                case 1:
                    return 2;
                case 2:
                    return 1;
                default:
                    break;
            }
            return -1;
        }
    }
}
