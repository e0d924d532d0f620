/*
 * Shows the widget when the product profile reports that the bug board is needed, and hides it
 * otherwise.
 */
namespace Hpdf.Updater
{
    class BugBoardUpdater : HpdfUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (HpdfApp.ProductProfile.NeedBugBoard())
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            }
        }
    }
}
