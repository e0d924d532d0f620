/*
 * Rebuilds a combo from the transition manager's monitor descriptions and selects the manager's
 * chosen monitor. The selection is cleared before RemoveAll, and one Data item is added per
 * description. An out-of-range index becomes -1. The combo is then enabled only when a document is
 * open and a transition module exists, but it is filled either way.
 */
namespace Hpdf.Updater
{
    class TransitionMonitorUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Combo combo = widget as Talretec.Controls.Widgets.Combo;
 	        if (combo == null)
            {
                return;
            }
            combo.SelectedIndex = -1;
            combo.RemoveAll();
            string[] monitorDesc = HpdfApp.Instance.CoreApp.GetTransitionManager().GetMonitorInfoDesc();
            Talretec.Controls.Data itemData;
            foreach(string item in monitorDesc)
            {
                itemData = new Talretec.Controls.Data(item, null, null);
                combo.ItemsSource.Add(itemData);
            }
            int monitorIndex = HpdfApp.Instance.CoreApp.GetTransitionManager().GetSelectMonitorIndex();
            // Example: with two descriptions, an index of 2 or -3 becomes -1, leaving nothing
            // selected.
            if (monitorIndex < 0 || monitorIndex >= combo.ItemsSource.Count)
            {
                monitorIndex = -1;
            }
            combo.SelectedIndex = monitorIndex;
            if (!curFrame.DocumentProxy.IsOpened() || 
                !HpdfApp.Instance.CoreApp.GetTransitionManager().ExistTransitionModule())
            {
                widget.IsEnabled = false;
                return;
            }
            widget.IsEnabled = true;
        }
    }
}
