namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// expert translation menu updater.
    /// </summary>
    internal class TranslateExpertUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when making the visible-default property of the widget before update.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        protected override void OnVisible(Widget widget)
        {
            // The base visibility is applied first and stays in effect on every early return
            // below.
            base.OnVisible(widget);

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // The separator is looked up through the parent menu, so a widget outside a
            // MenuItemBase keeps the base visibility.
            MenuItemBase popupMenu = widget.Parent as MenuItemBase;
            if (popupMenu == null)
            {
                return;
            }

            Widget translateExpertSeparator = popupMenu.Find("IDC_TranslateExpertSeparator", true) as Widget;
            // Widget and separator are shown or hidden together, only when the separator is found;
            // the EXPERT payment flag decides.
            if (translateExpertSeparator != null)
            {
                if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)HpdfAppModule.HpdfTranslatePaymentManagerProxy.PaymentFlag.EXPERT))
                {
                    widget.Visibility = AttrType.Visibility.AUTO;
                    translateExpertSeparator.Visibility = AttrType.Visibility.AUTO;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.HIDDEN;
                    translateExpertSeparator.Visibility = AttrType.Visibility.HIDDEN;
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
