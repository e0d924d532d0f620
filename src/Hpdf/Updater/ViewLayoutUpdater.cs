/*
 * Shows or hides a view layout button according to the product profile. While a document is open
 * in the current frame, it also enables the button and sets its icon to match the frame's active
 * view layout. OnVisible decides visibility from HpdfApp.ProductProfile alone. OnUpdate reads the
 * layout from the marker proxy, casts it to ViewLayoutType, and chooses a large image for ribbon
 * tool containers and a small one elsewhere.
 */
namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Widgets;
    using Hpdf.Define;

    /// <summary>
    /// view layout updater.
    /// </summary>
    internal class ViewLayoutUpdater : HpdfUpdater
    {
        /// <summary>
        /// Each access reads HpdfApp.Instance.Current again; no frame is cached in this updater.
        /// </summary>
        private HpdfFrame Frame
        {
            get { return HpdfApp.Instance.Current; }
        }

        /// <summary>
        /// This method is called when a requset to update the widget from this updater is made.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        /// <param name="flag"> A update flag </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // With no current frame the widget is left untouched.
            if (Frame == null)
            {
                return;
            }

            // Non-button widgets return before the enabled state is set, so they keep whatever
            // enabled state they already had.
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            if (Frame.DocumentProxy.IsOpened())
            {
                widget.IsEnabled = true;
                // The marker proxy returns an int. A value matching none of the four cases falls
                // to default and leaves the existing image unchanged.
                ViewLayoutType viewLayoutType = (ViewLayoutType)Frame.MarkerProxy.GetViewLayout();
                switch (viewLayoutType)
                {
                    case ViewLayoutType.OnePageScrolling:
                        if (button.ContainerType == ContainerType.RIBBONTOOL)
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("lg_viewlayoutonepagescrolling.png", ImageCategory.DEFAULT);
                        }
                        else
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("sm_viewlayoutonepagescrolling.png", ImageCategory.DEFAULT);
                        }

                        break;
                    case ViewLayoutType.TwoPageScrolling:
                        // Example: with TwoPageScrolling on a button in a ribbon tool, the large
                        // two-page-scrolling image is loaded; in any other container, the small
                        // one.
                        if (button.ContainerType == ContainerType.RIBBONTOOL)
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("lg_viewlayouttwopagescrolling.png", ImageCategory.DEFAULT);
                        }
                        else
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("sm_viewlayouttwopagescrolling.png", ImageCategory.DEFAULT);
                        }

                        break;
                    case ViewLayoutType.OnePageView:
                        if (button.ContainerType == ContainerType.RIBBONTOOL)
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("lg_viewlayoutonepageview.png", ImageCategory.DEFAULT);
                        }
                        else
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("sm_viewlayoutonepageview.png", ImageCategory.DEFAULT);
                        }

                        break;
                    case ViewLayoutType.TwoPageView:
                        if (button.ContainerType == ContainerType.RIBBONTOOL)
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("lg_viewlayouttwopageview.png", ImageCategory.DEFAULT);
                        }
                        else
                        {
                            button.Image = HpdfApp.ImageManager.GetImage("sm_viewlayouttwopageview.png", ImageCategory.DEFAULT);
                        }

                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A closed document disables the button but keeps its last layout icon.
                widget.IsEnabled = false;
            }
        }

        /// <summary>
        /// This method is called when making the visible-default property of the widget before update.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        protected override void OnVisible(Widget widget)
        {
            // Visibility is set to AUTO or HIDDEN here without calling base.OnVisible.
            if (!HpdfApp.ProductProfile.NeedViewLayoutTool())
            {
                widget.Visibility = AttrType.Visibility.HIDDEN;
                return;
            }

            widget.Visibility = AttrType.Visibility.AUTO;
        }
    }
}
