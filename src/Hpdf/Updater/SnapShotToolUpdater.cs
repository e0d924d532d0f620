namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Hpdf.Define;

    /// <summary>
    /// snapshot tool updater.
    /// </summary>
    internal class SnapShotToolUpdater : HpdfUpdater, IOptionalVisibility
    {
        /// <summary>
        /// This method is called when making the visible-default property of the widget before update.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        protected override void OnVisible(Widget widget)
        {
            // Base OnVisible is not called here; visibility is decided solely by IsVisible.
            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.HIDDEN;
                return;
            }

            widget.Visibility = AttrType.Visibility.AUTO;
        }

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

            // Needs both an open document and the screenshot user-access permission.
            if (frame.DocumentProxy.IsOpened() &&
                frame.DocumentProxy.GetUserAccessPermission((int)HpdfUserAccessPermission.SCREENSHOT))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }

            // Checked reflects the screenshot tool mode even while the widget is disabled.
            if (frame.MarkerProxy.GetToolMode() == (int)HpdfMarkerProxyType.ToolMode.SCREENSHOT)
            {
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

        #region IOptionalVisibility Members
        public bool IsVisible(Widget widget)
        {
            // The DisableScreenshot framework option hides the widget; without that option it is
            // shown as AUTO.
            if (widget.Engine.Framework.IsOption("DisableScreenshot"))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
