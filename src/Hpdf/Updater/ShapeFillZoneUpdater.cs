/*
 * When the fill zone becomes visible, sets its enabled state from whether the UI helper reports
 * the fill property as available. Only an enabled zone has its IDC_NOColor button, if present, set
 * from the separate no-color fill property. A disabled zone leaves that button untouched.
 */
using Talretec.Controls.Widgets;
using Hpdf;


namespace Hpdf.Updater
{
	class ShapeFillZoneUpdater : HpdfUpdater
	{
        protected override void OnVisible(Widget widget)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HpdfAppModule.HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            
            if (widget == null)
            {
                return;
            }

            widget.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_FILL);

            if (widget.IsEnabled)
            {
                Button itemNColor = widget.Find("IDC_NOColor") as Button;

                if (itemNColor != null)
                    itemNColor.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_FILL_NOCOLOR);
            }
        }
        	
    }
}
