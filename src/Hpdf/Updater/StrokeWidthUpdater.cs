/*
 * Shows the UI helper's stroke width in a spin combo, scaled by PointBaseUnit. A negative width
 * marks the spin as don't-care, and a zero width is shown as one unit.
 */
namespace Hpdf.Updater
{
    class StrokeWidthUpdater : HpdfUpdater
    {
        const int PointBaseUnit = 12700;

        protected virtual float GetStrokeWidth()
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();
            return uiHelper.GetStrokeWidth();
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            if (widget == null)
            {
                return;
            }
            Talretec.Controls.Widgets.SpinCombo spin = widget as Talretec.Controls.Widgets.SpinCombo;
            if (spin == null)
            {
                return;
            }
            float value = GetStrokeWidth();
            // A negative width sets don't-care and leaves Value untouched.
            if (value < 0)
            {
                spin.IsDontCare = true;
                return;
            }
            // A zero width is shown as 1, giving 12700 instead of 0.
            if (value == 0)
            {
                spin.Value = 1 * PointBaseUnit;
                return;
            }
            // Example: a width of 2.5 becomes 2.5 * 12700 = 31750.
            spin.Value = (double)value * PointBaseUnit;
        }
    }
}
