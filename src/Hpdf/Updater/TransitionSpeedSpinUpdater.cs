/*
 * Shows the transition manager's duration in a spin, divided by 1000. The spin is enabled only
 * when a document is open and a transition module exists.
 */
namespace Hpdf.Updater
{
    class TransitionSpeedSpinUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            Talretec.Controls.Widgets.Spin spin = widget as Talretec.Controls.Widgets.Spin;
            if (spin == null)
            {
                return;
            }
            int duration = HpdfApp.Instance.CoreApp.GetTransitionManager().GetDuration();
            // -1 marks an unknown duration; it sets the spin to don't-care and leaves its value
            // unchanged.
            if (duration == -1)
            {
                spin.IsDontCare = true;
            }
            else
            {
                // Example: a duration of 1500 becomes 1.5.
                double value = duration / 1000.0f;

                spin.IsDontCare = false;
                spin.Value = value;
            }
            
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
