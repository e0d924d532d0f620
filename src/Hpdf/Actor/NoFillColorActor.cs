/*
 * When a Button triggers it, sends the no-fill action to the current frame with a parameter set of
 * type 513 holding 0. It returns false when the sender is not a Button or when the frame or its UI
 * helper is missing. The action's result decides whether the base Run refreshes the view.
 */
namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using TalretecParameterSetModule;
    using HpdfAppModule;
    using Hpdf.Define;


    internal class NoFillColorActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            Button button = args.Sender as Button;

            if (button == null)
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

            // Setup Parameter set, the value of COLORTYPE must be 0-based index, because it's passed to render engine
            TalretecParameterSet pset = new TalretecParameterSet(513);
            pset.SetInt(513, 4, 0);

            bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_WORK_ANNOT_NO_FILL_COLOR, pset);
            pset.Dispose();
            pset = null;

            return result;
        }
    }
}
