/*
 * When the transparency zone becomes visible, enables it from the UI helper's opacity property
 * availability. It marks the zone Visible even when the zone is disabled. A missing frame, UI
 * helper or widget ends the call with no change.
 */
using Talretec.Controls.Widgets;
using Hpdf;


namespace Hpdf.Updater
{
	class ShapeTransparencyZoneUpdater : HpdfUpdater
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

            widget.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_OPACITY);
            widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }
       
    }
}
