/*
 * Shows the current brush color on a ColorButton, or the caption of its IDC_NOColor button when
 * the fill mode is 0. The color comes from the UI helper's Brush parameter set, which is converted
 * to a ColorInfo and disposed right after. If the frame or UI helper is missing, the button is not
 * changed.
 */
using System;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hpdf;


namespace Hpdf.Updater
{
	class FillSolidBrushUpdater : HpdfUpdater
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

            // If no parameter set is returned, colorInfo stays null and the button ends up with a
            // null color.
            param = uiHelper.GetParameterSet(HpdfAppModule.ParameterType.Brush);
            if (param != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(param);
                // Disposed once the ColorInfo is built; nothing after this reads param.
                param.Dispose();
                param = null;
            }

            if (widget is ColorButton)
            {
                ColorButton colorButton = widget as ColorButton;

                // If this child is missing, the method returns before touching the color button.
                Button itemNColor = colorButton.Find("IDC_NOColor") as Button;
                if (itemNColor == null)
                {
                    return;
                }

                ColorInfo value = null;
                String text = "";

                value = colorInfo;

                int fillMode = uiHelper.GetFillMode();
                // Fill mode 0 overrides any brush color. For example, with a red brush and mode 0,
                // the button gets a null color and the IDC_NOColor caption.
                if (fillMode == 0) // None
                {
                    value = null;
                    text = itemNColor.Caption;
                }

                // Keep any new property writes between setting IsEventLock to true and setting it
                // back to false.
                colorButton.IsEventLock = true;

                colorButton.ColorInfo = value;
                // In any fill mode other than 0, the caption is an empty string but is still
                // marked visible.
                colorButton.Caption = text;
                colorButton.CaptionVisibility = true;

                colorButton.IsEventLock = false;
            }
        }
    }
}
