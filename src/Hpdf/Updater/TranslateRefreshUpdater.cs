namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// refresh menu updater.
    /// </summary>
    internal class TranslateRefreshUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when making the enabled-default property of the widget.
        /// </summary>
        /// <returns> When returning <b>false</b>, let the widget disabled. When returning <b>true</b>, let the widget enabled. </returns>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            // Any current frame enables it once the base check passes; no open document is needed.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return true;
        }
    }
}
