/*
 * Keeps the line-ending style buttons in step with the start and end endings reported by the
 * current frame's UI helper. LineEndingBaseUpdater supplies the two getters and the
 * code-to-position mapping. LineEndingUpdater drives a single button whose list is chosen by a
 * parameter type. The two sealed-by-constructor subclasses fix that parameter to start or end.
 * LineEndingStyleUpdater instead drives a container that holds both buttons and handles each half
 * on its own. In every path the button's image is copied from an item of its drop-down list.
 */
using Hpdf.Define;

namespace Hpdf.Updater
{
    /// <summary>
    /// Shared base that reads the endings and maps them to menu positions. The getters do no null
    /// checks, so the OnUpdate methods check the frame and the helper first.
    /// </summary>
    abstract class LineEndingBaseUpdater : HpdfUpdater
    {
        protected virtual int GetLineStartEnding()
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();

            return uiHelper.GetLineStartEnding();
        }

        protected virtual int GetLineEndEnding()
        {
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper uiHelper = curFrame.GetUIHelper();

            return uiHelper.GetLineEndEnding();
        }

        /// <summary>
        /// Codes 1 and 2 swap and 0 stays put: ending 1 selects item 2, ending 2 selects item 1 and
        /// ending 0 selects item 0. Any other code, including the -1 that callers start from,
        /// yields -1.
        /// </summary>
        protected virtual int MappingPropertyValue(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;

                case 1:
                    return 2;

                case 2:
                    return 1;

                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Drives one button whose list is chosen by parameterType; each subclass fixes that type in
    /// its constructor.
    /// </summary>
    abstract class LineEndingUpdater : LineEndingBaseUpdater
    {
        /// <summary>
        /// Only LINEENDINGSTYLESTART and LINEENDINGSTYLEEND pick a list. Any other value leaves
        /// menuList null, so OnUpdate returns right after setting the enabled state.
        /// </summary>
        protected HpdfAppModule.ParameterType parameterType;

        public LineEndingUpdater(HpdfAppModule.ParameterType parameterType)
        {
            this.parameterType = parameterType;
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
            // Availability is read before the button cast. It drives both the enabled state and
            // whether the stored ending is shown.
            bool isAvailable = uiHelper.IsAvailableProperty((int)AvailablePropertyCategory.LineEndingStyleProperty);
            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button == null)
            {
                return;
            }
            button.IsEnabled = isAvailable;
            // Each ending type looks up its own list by id under the button.
            Talretec.Controls.Widgets.List menuList = null;
            if (parameterType == HpdfAppModule.ParameterType.LINEENDINGSTYLESTART)
            {
                menuList = button.Find("IDC_LineBeginStyleList", true) as Talretec.Controls.Widgets.List;
            }
            else if (parameterType == HpdfAppModule.ParameterType.LINEENDINGSTYLEEND)
            {
                menuList = button.Find("IDC_LineEndStyleList", true) as Talretec.Controls.Widgets.List;
            }
            if (menuList == null)
            {
                return;
            }
            if (isAvailable)
            {
                int ending = -1;
                if (parameterType == HpdfAppModule.ParameterType.LINEENDINGSTYLESTART)
                {
                    ending = GetLineStartEnding();
                }
                else if (parameterType == HpdfAppModule.ParameterType.LINEENDINGSTYLEEND)
                {
                    ending = GetLineEndEnding();
                }
                // Example: a start ending of 1 maps to index 2, so the list selects item 2 and the
                // button copies that item's image.
                int index = MappingPropertyValue(ending);
                if (index != -1)
                {
                    menuList.SelectedIndex = index;
                    button.Image = menuList.GetItemAt(menuList.SelectedIndex).Image;
                }
                else
                {
                    // An unmapped ending clears the list selection, and the button falls back to
                    // the first item's image.
                    menuList.SelectedIndex = -1;
                    button.Image = menuList.GetItemAt(0).Image;
                }
            }
            else
            {
                // When the property is unavailable, the list selection is left as it was and only
                // the image is reset to the first item's image.
                button.Image = menuList.GetItemAt(0).Image;
            }
        }
    }

    /// <summary>
    /// Drives a container holding both the begin and end style buttons in one pass, with the same
    /// per-button logic as LineEndingUpdater. A missing button or list skips only that half. One
    /// availability flag governs both buttons.
    /// </summary>
    class LineEndingStyleUpdater : LineEndingBaseUpdater
    {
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
            bool isAvailable = uiHelper.IsAvailableProperty((int)AvailablePropertyCategory.LineEndingStyleProperty);
            Talretec.Controls.Widgets.Button lineBeginStyleButton = widget.Find("IDC_LineBeginStyleButton", true) as Talretec.Controls.Widgets.Button;
            if (lineBeginStyleButton != null)
            {
                lineBeginStyleButton.IsEnabled = isAvailable;
                Talretec.Controls.Widgets.List menuList = lineBeginStyleButton.Find("IDC_LineBeginStyleList", true) as Talretec.Controls.Widgets.List;
                if (menuList != null)
                {
                    if (isAvailable)
                    {
                        int ending = -1;
                        ending = GetLineStartEnding();
                        int index = MappingPropertyValue(ending);
                        if (index != -1)
                        {
                            menuList.SelectedIndex = index;
                            lineBeginStyleButton.Image = menuList.GetItemAt(menuList.SelectedIndex).Image;
                        }
                        else
                        {
                            menuList.SelectedIndex = -1;
                            lineBeginStyleButton.Image = menuList.GetItemAt(0).Image;
                        }
                    }
                    else
                    {
                        lineBeginStyleButton.Image = menuList.GetItemAt(0).Image;
                    }
                }
            }

            // The end button is handled independently, so a missing begin button does not stop it
            // from updating.
            Talretec.Controls.Widgets.Button lineEndStyleButton = widget.Find("IDC_LineEndStyleButton", true) as Talretec.Controls.Widgets.Button;
            if (lineEndStyleButton != null)
            {
                lineEndStyleButton.IsEnabled = isAvailable;
                Talretec.Controls.Widgets.List menuList = lineEndStyleButton.Find("IDC_LineEndStyleList", true) as Talretec.Controls.Widgets.List;
                if (menuList != null)
                {
                    if (isAvailable)
                    {
                        int ending = -1;
                        ending = GetLineEndEnding();
                        int index = MappingPropertyValue(ending);
                        if (index != -1)
                        {
                            menuList.SelectedIndex = index;
                            lineEndStyleButton.Image = menuList.GetItemAt(menuList.SelectedIndex).Image;
                        }
                        else
                        {
                            menuList.SelectedIndex = -1;
                            lineEndStyleButton.Image = menuList.GetItemAt(0).Image;
                        }
                    }
                    else
                    {
                        lineEndStyleButton.Image = menuList.GetItemAt(0).Image;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Binds LineEndingUpdater to the begin-style list.
    /// </summary>
    class LineStartEndingUpdater : LineEndingUpdater
    {
        public LineStartEndingUpdater()
            : base(HpdfAppModule.ParameterType.LINEENDINGSTYLESTART)
        { }
    }

    /// <summary>
    /// Binds LineEndingUpdater to the end-style list.
    /// </summary>
    class LineEndEndingUpdater : LineEndingUpdater
    {
        public LineEndEndingUpdater()
            : base(HpdfAppModule.ParameterType.LINEENDINGSTYLEEND)
        { }
    }
}
