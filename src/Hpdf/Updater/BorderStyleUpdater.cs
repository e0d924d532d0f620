/*
 * Selects the combo item that matches the line style reported by the current frame's UI helper.
 * OnUpdate checks the frame, the helper and the widget type. MappingPropertyValue then turns the
 * style code into a combo position, and a code it does not know clears the selection.
 */
namespace Hpdf.Updater
{
    class BorderStyleUpdater : HpdfUpdater
    {
        protected virtual int GetLineStyle()
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();
            return uiHelper.GetLineStyle();
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            if (widget == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Combo combo = widget as Talretec.Controls.Widgets.Combo;
            if (combo == null)
            {
                return;
            }
            int index = MappingPropertyValue(GetLineStyle());
            // -1 means no item matches, so the combo is left with no selection.
            if (index == -1)
            {
                combo.SelectedIndex = -1;
                return;
            }
            combo.SelectedIndex = index;
        }

        /// <summary>
        /// Codes 0 to 4 keep their own position, while 5 and 6 swap: style 5 selects item 6 and
        /// style 6 selects item 5. Any other code, including negative ones, returns -1.
        /// </summary>
        int MappingPropertyValue(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;

                case 1:
                    return 1;

                case 2:
                    return 2;

                case 3:
                    return 3;

                case 4:
                    return 4;

                case 5:
                    return 6;

                case 6:
                    return 5;

                default:
                    return -1;
            }
        }
    }
}
