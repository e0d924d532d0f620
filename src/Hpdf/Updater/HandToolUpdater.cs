namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Hpdf.Define;

    /// <summary>
    /// hand tool updater.
    /// </summary>
    internal class HandToolUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when a requset to update the widget from this updater is made.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        /// <param name="flag"> A update flag </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // With no current frame the widget keeps its previous enabled and checked state.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.DocumentProxy.IsOpened())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }

            // Checked marks the scroll-view tool as active, and is set even when the widget was
            // disabled above.
            if (frame.MarkerProxy.GetToolMode() == (int)HpdfMarkerProxyType.ToolMode.SCROLLVIEW)
            {
                // Other widget types have no checked state and are left as they are.
                if (widget is Button)
                {
                    (widget as Button).IsChecked = true;
                }

                if (widget is MenuItemBase)
                {
                    (widget as MenuItemBase).IsChecked = true;
                }
            }
            else
            {
                if (widget is Button)
                {
                    (widget as Button).IsChecked = false;
                }

                if (widget is MenuItemBase)
                {
                    (widget as MenuItemBase).IsChecked = false;
                }
            }
        }
    }
}
