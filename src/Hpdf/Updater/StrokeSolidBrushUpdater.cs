/*
 * Copies the current pen color onto a ColorButton. The color comes from the UI helper's Pen
 * parameter set, which is converted to a ColorInfo and disposed straight after. Unlike the fill
 * brush updater, there is no fill-mode check and no caption change.
 */
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hpdf;


namespace Hpdf.Updater
{
    class StrokeSolidBrushUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            ColorInfo colorInfo = null;

            TalretecParameterSet param = null;
            HpdfAppModule.HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            // A null set leaves colorInfo null, and that null is written to the button as is.
            param = uiHelper.GetParameterSet(HpdfAppModule.ParameterType.Pen);
            if (param != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(param);
                param.Dispose();
                param = null;
            }

            // Widgets of other types still pass the checks and fetch the color, but receive
            // nothing.
            if (widget is ColorButton)
            {
                ColorButton colorButton = widget as ColorButton;

                // The ColorInfo write sits between setting IsEventLock to true and back to false.
                colorButton.IsEventLock = true;
                colorButton.ColorInfo = colorInfo;
                colorButton.IsEventLock = false;
            }
        }
    }
}
