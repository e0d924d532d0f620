/*
 * Keeps the circle-annotation tool widget's checked state equal to whether the current frame's
 * tool mode is ANNOT_TOOL_CIRCLE. Nothing changes without a current frame. A failed license check
 * only disables the widget, and IsChecked keeps whatever value it had before.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using HpdfAppModule;
using Hpdf.Define;

namespace Hpdf.Updater
{
    class CreateAnnotCircleUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame current = HpdfApp.Instance.Current;
			if( current == null ){
				return;
			}
			
            if (!HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = false;
                return;
            }
			if( current.MarkerProxy.GetAnnotToolMode() == (int)AnnotToolMode.ANNOT_TOOL_CIRCLE ){
				Button button = widget as Button;
				if( button != null ){
					(button as MenuItemBase).IsChecked = true;
				}
	            // Both casts are tried in turn, so a plain menu item and a button-style menu item
	            // end up with the same checked value.
	            MenuItemBase menuItem = widget as MenuItemBase;
	            if( menuItem != null ){
	                menuItem.IsChecked = true;
	            }
			}else{
				Button button = widget as Button;
				if( button != null ){
					(button as MenuItemBase).IsChecked = false;
				}
	            MenuItemBase menuItem = widget as MenuItemBase;
	            if( menuItem != null ){
	                menuItem.IsChecked = false;
	            }
			}
        }
    }
}
