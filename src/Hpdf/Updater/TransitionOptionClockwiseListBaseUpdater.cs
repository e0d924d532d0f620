/*
 * Fills a ten-entry list for a transition option and selects the entry that matches the current
 * transition, with one instance for each turning sense. On each update the base class clears the
 * list and reads the transition type and direction from the core app's transition manager. It then
 * adds captions built from a format string and selects the entry whose 1-based number equals the
 * direction, but only if the type equals the constant picked by IsCw. The two subclasses only fix
 * that flag through the base constructor.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.PropertySet;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Collections.Generic;

namespace Hpdf.Updater
{
    /// <summary>
    /// Shared by the clockwise and counterclockwise lists; IsCw alone decides which transition type
    /// counts as a match.
    /// </summary>
    class TransitionOptionClockwiseListBaseUpdater : HpdfUpdater
    {
        /// <summary>
        /// The transition type that must be current for a clockwise list to show a selection; the
        /// next constant plays the same role when IsCw is false.
        /// </summary>
        private const int ClockwiseTransitionType = 22;
        private const int CounterClockwiseTransitionType = 4140;

        /// <summary>
        /// Set only by the constructor, because the setter is private.
        /// </summary>
        protected bool IsCw { get; private set; }
        public TransitionOptionClockwiseListBaseUpdater(bool isCw) 
        {
			IsCw = isCw;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is ISelectEditable == false)
                return;

            // Check if widget is valid. 
            List list = widget as List;
            // A list without an Id is returned from before RemoveAll, so its items are left as
            // they were.
            if (list == null || (list).Id == null)
                return;

            // Reset items.
            list.RemoveAll();

            // Items are already removed at this point, so a missing frame leaves the list empty.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            int type = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            int direction = HpdfApp.Instance.CoreApp.GetTransitionManager().GetDirection();
            // The value -1 means no selection. It stays -1 when the type does not match or the
            // direction is outside 1 to 10.
            int selectedIndex = -1;
            const int maxCountVariantArray = 10;
            // Insert items.
            string editType = HpdfApp.StringManager.GetFormatString("IDS_Transition_Option_Edit_Type", ContainerType.HomeTab);
            for (int i = 1; i <= maxCountVariantArray; ++i)
            {
                string caption = null;
                // With a null or empty format the caption stays null, but the item is still added
                // so that positions keep lining up with directions.
                if (!string.IsNullOrEmpty(editType))
                {
                    caption = string.Format(editType, i);
                }
                Data data = new Data(caption, null, null);
                list.ItemsSource.Add(data);
                // Example: direction 3 with a matching type sets selectedIndex to 2, the third
                // entry.
                if (direction == i)
                {
                    bool isSelect = false;
                    if (IsCw && type == ClockwiseTransitionType)
                    {
                        isSelect = true;
                    }
                    if (!IsCw && type == CounterClockwiseTransitionType)
                    {
                        isSelect = true;
                    }
                    if (isSelect)
                    {
                        selectedIndex = i - 1;
                    }
                }
            }
            // Assigned only after all ten items exist, so the index always points at an added
            // item.
            list.SelectedIndex = selectedIndex;
        }
    }

    class TransitionOptionClockwiseListUpdater : TransitionOptionClockwiseListBaseUpdater
    {
        public TransitionOptionClockwiseListUpdater()
            : base(true)
        {
        }
    }

    class TransitionOptionCounterClockwiseListUpdater : TransitionOptionClockwiseListBaseUpdater
    {
        public TransitionOptionCounterClockwiseListUpdater()
            : base(false)
        {
        }
    }

}
