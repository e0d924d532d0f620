namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using HpdfAppModule;

    /// <summary>
    /// remain command updater.
    /// </summary>
    internal class TranslateWSPaidRemainUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when making the visible-default property of the widget before update.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        protected override void OnVisible(Widget widget)
        {
            // The base runs first so the assignment below replaces its default visibility.
            base.OnVisible(widget);

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // AUTO only when the ESTIMATED payment flag is set and the TFOffice option is off.
            // Otherwise HIDDEN.
            widget.Visibility = frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)HpdfTranslatePaymentManagerProxy.PaymentFlag.ESTIMATED) && !widget.Engine.Framework.IsOption("TFOffice") ? AttrType.Visibility.AUTO : AttrType.Visibility.HIDDEN;
        }

        /// <summary>
        /// This method is called when a requset to update the widget from this updater is made.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        /// <param name="flag"> A update flag </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                return;
            }

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Without the ESTIMATED flag, update leaves the label untouched.
            if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)HpdfTranslatePaymentManagerProxy.PaymentFlag.ESTIMATED))
            {
                Label estimatedRemainLabel = widget as Label;
                if (estimatedRemainLabel == null)
                {
                    return;
                }

                HpdfTranslateManagerProxy translateManagerProxy = frame.FrameProxy.GetTranslateManager();

                // The label is shown only while logged in with a valid session. If the manager is
                // null, the visibility is left as it was.
                if (translateManagerProxy != null)
                {
                    if (translateManagerProxy.GetLogin())
                    {
                        if (translateManagerProxy.GetValidSession())
                        {
                            estimatedRemainLabel.Visibility = AttrType.Visibility.AUTO;
                        }
                        else
                        {
                            estimatedRemainLabel.Visibility = AttrType.Visibility.HIDDEN;
                        }
                    }
                    else
                    {
                        estimatedRemainLabel.Visibility = AttrType.Visibility.HIDDEN;
                    }
                }

                int chargeState = frame.FrameProxy.GetTranslateManager().GetTranslateState();
                int remainChargedAmount = frame.FrameProxy.GetTranslateManager().GetTranslateRemainChargedAmount();
                // In DEFAULT or LOGIN state the caption keeps its previous text. Every other state
                // shows the remaining charged amount.
                if ((chargeState == (int)HpdfTranslateManagerProxy.TranslateState.DEFAULT)
                    || (chargeState == (int)HpdfTranslateManagerProxy.TranslateState.LOGIN))
                {
                }
                else
                {
                    string text = HpdfApp.StringManager.GetFormatString("IDS_TranslateChargedRemainFormat", ContainerType.POPUP);
                    estimatedRemainLabel.Caption = string.Format(text, remainChargedAmount);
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

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return true;
        }
    }
}
