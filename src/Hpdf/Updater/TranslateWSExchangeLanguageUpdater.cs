namespace Hpdf.Updater
{
    using Talretec.Controls;
    using HpdfAppModule;

    /// <summary>
    /// swap language menu updater.
    /// </summary>
    internal class TranslateWSExchangeLanguageUpdater : HpdfUpdater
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

            // Both the base check and a current frame are required before the translate state is
            // read.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // Disabled while the translate state is LOGIN or DEFAULT; any other state value
            // enables the widget.
            int chargeState = frame.FrameProxy.GetTranslateManager().GetTranslateState();
            if (chargeState == (int)HpdfTranslateManagerProxy.TranslateState.LOGIN
                || chargeState == (int)HpdfTranslateManagerProxy.TranslateState.DEFAULT)
            {
                return false;
            }

            return true;
        }
    }
}
