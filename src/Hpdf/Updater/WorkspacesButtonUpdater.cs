/*
 * Enables a workspaces button only while the current frame has a document open. Non-button
 * widgets, and the case with no current frame, are left untouched. It implements IUpdater directly
 * instead of deriving from HpdfUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
    class WorkspacesButtonUpdater : IUpdater
    {
        public void Update(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;
			
			HpdfFrame current = HpdfApp.Instance.Current;
			if( current == null ){
				return;
			}
				
			if( current.DocumentProxy.IsOpened() ){
				widget.IsEnabled = true;
			}else{
				widget.IsEnabled = false;
			}
        }
    }
}
