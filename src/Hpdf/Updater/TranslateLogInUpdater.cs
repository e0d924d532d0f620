namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// login menu updater.
    /// </summary>
    internal class TranslateLogInUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when making the visible-default property of the widget before update.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Shown only when the ESTIMATED payment flag is set and the TFOffice option is off.
            widget.Visibility = frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)HpdfAppModule.HpdfTranslatePaymentManagerProxy.PaymentFlag.ESTIMATED) && !widget.Engine.Framework.IsOption("TFOffice") ? AttrType.Visibility.AUTO : AttrType.Visibility.HIDDEN;
        }

        /// <summary>
        /// This method is called when a requset to update the widget from this updater is made.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        /// <param name="flag"> A update flag </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Under TFOffice the visibility set by OnVisible is left as it is.
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                return;
            }

            // Only buttons are handled; other widget types keep their visibility from OnVisible.
            Button loginButton = widget as Button;
            if (loginButton == null)
            {
                return;
            }

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HpdfAppModule.HpdfTranslateManagerProxy translateManagerProxy = frame.FrameProxy.GetTranslateManager();
            // Without a translate manager the visibility is left unchanged.
            if (translateManagerProxy != null)
            {
                // A logged-in user never sees the login button.
                if (translateManagerProxy.GetLogin())
                {
                    loginButton.Visibility = AttrType.Visibility.HIDDEN;
                    return;
                }
                else
                {
                    // Logged out: the same ESTIMATED payment rule as OnVisible; TFOffice was
                    // already excluded above.
                    loginButton.Visibility = (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)HpdfAppModule.HpdfTranslatePaymentManagerProxy.PaymentFlag.ESTIMATED)) ? AttrType.Visibility.AUTO : AttrType.Visibility.HIDDEN;
                    return;
                }
            }
        }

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

            // Any current frame enables it once the base check passes.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return true;
        }
    }
}
