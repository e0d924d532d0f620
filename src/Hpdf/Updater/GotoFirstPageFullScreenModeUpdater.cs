namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Hpdf.Define;

    /// <summary>
    /// goto first page full screen mode updater.
    /// </summary>
    internal class GotoFirstPageFullScreenModeUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when a requset to update the widget from this updater is made.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        /// <param name="flag"> A update flag </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // No current frame: return without touching the widget, so its previous enabled state
            // stays.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Enabled exactly while the current frame has an open document.
            if (frame.DocumentProxy.IsOpened())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }
}
