/*
 * Makes the first child of a Tab widget visible each time the updater runs. OnUpdate checks the
 * widget, the current frame and its UI helper in turn, and returns early if any is null. It then
 * calls SetDrawingPropertyTabVisibility, which writes to the tab kept in the propertyTab field.
 */
using Hpdf;
using Talretec.Controls.Widgets;
using HpdfAppModule;
using static Talretec.Controls.AttrType;
using Talretec.Controls.Views;


namespace Hpdf.Updater
{
    class AnnotPropertyTabUpdater : HpdfUpdater
    {
        /// <summary>
        /// Each OnUpdate call sets this before SetDrawingPropertyTabVisibility reads it.
        /// </summary>
        private Tab propertyTab = null;

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            propertyTab = widget as Tab;

            if (propertyTab == null)
            {
                return;
            }

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            int selectedObjectType = 0;
            SetDrawingPropertyTabVisibility(selectedObjectType, uiHelper);
        }

        private void SetDrawingPropertyTabVisibility(int selectedObjectType, HpdfUIHelper uiHelper)
        {
            bool visible = true;

            // The tab must have at least one child. Since visible is true above, the first child
            // becomes Visible.
            propertyTab.Children[0].Visibility = (visible) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
