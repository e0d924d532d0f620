/*
 * Shows the subscription widget only when the engine's IsShowAdView is set and collapses it
 * otherwise. The neighboring separator found in the parent gets the same visibility, so the two
 * appear and disappear together.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hpdf.Updater
{
    internal class DramezaDocsSubscriptionUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (widget is null || widget.Engine is null)
                return;

            if (widget.Engine.IsShowAdView)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }

            IView toolseperator = widget.Parent!.Find("IDC_DramezaDocsSubscriptionSeparator", false);
            if (toolseperator is not null)
                toolseperator.Visibility = widget.Visibility;
        }
    }
}
