/*
 * Fills an edit widget with the owner text from the current frame's UI helper, and enables it only
 * when the helper reports the owner property as available. OnUpdate checks the frame, the helper
 * and the widget type before it calls GetOwner. GetOwner does no null checks of its own, so it
 * relies on those earlier checks.
 */
using Hpdf.Define;

namespace Hpdf.Updater
{
    class AnnotOwnerUpdater : HpdfUpdater
    {
        protected virtual string GetOwner()
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();
            return uiHelper.GetOwner();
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
            Talretec.Controls.Widgets.Edit edit = widget as Talretec.Controls.Widgets.Edit;
            if (edit == null)
            {
                return;
            }
            edit.IsEnabled = uiHelper.IsAvailableProperty((int)AvailablePropertyCategory.OwnerProperty);
            // The text is written even when the edit has just been disabled, so a disabled box
            // still shows the current owner.
            edit.Text = GetOwner();
        }
    }
}
