using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecCoreModule;
using TalretecParameterSetModule;
using HpdfAppModule;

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
                    param.SetInt(515, 5, ConvertColorPercentToDecimal(ctrl.Value));
                    bool result = frame.ExecuteSetAction(54545, param);
                    param.Dispose();
                    param = null;

                    return result;
                }
            }

            return false;
        }

        private int ConvertColorPercentToDecimal(double percent)
        {
            return 255 - (int)((percent / 100) * 255);
        }
    }
}
