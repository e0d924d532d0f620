/*
 * When the line zone becomes visible, enables it from the UI helper's line property availability.
 * Only if the zone ends up enabled does it then set four optional children from their own
 * properties: the no-color tab item and the line ending style, pen width and dash style panels.
 * Each child is found by name and skipped when it is absent or of another type, because the
 * as-cast yields null.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hpdf;


namespace Hpdf.Updater
{
    class ShapeLineZoneUpdater : HpdfUpdater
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

            widget.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_LINE);

            // A disabled zone leaves each child's earlier IsEnabled value in place.
            if (widget.IsEnabled)
            {
                // Here IDC_NOColor is looked up as a TabItem, not as the Button used by the fill
                // zone, so a Button with this name is skipped.
                TabItem itemNColor = widget.Find("IDC_NOColor") as TabItem;
                if (itemNColor != null)
                    itemNColor.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_LINE_NOCOLOR);

                Linear itemArrowHead = widget.Find("IDC_LineEndingStyle") as Linear;
                if (itemArrowHead != null)
                    itemArrowHead.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_LINE_ARROW);

                Linear penWidthPanel = widget.Find("IDC_PenWidthLinear") as Linear;
                if (penWidthPanel != null)
                    penWidthPanel.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_LINE_WIDTH);

                Linear dashPanel = widget.Find("IDC_DashStyleLinear") as Linear;
                if (dashPanel != null)
                    dashPanel.IsEnabled = uiHelper.IsAvailableProperty(HpdfAppModule.HpdfShapeProperty.SHAPE_PROP_LINE_DASH);
            }
        }
    }
}
