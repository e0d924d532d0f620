/*
 * Keeps three transition list widgets, known by their ids, in step with the current transition
 * type. OnUpdate first sets the widget's enabled state from the document and transition-module
 * state. It then maps the list id to a group index through transitionListMap and asks
 * GetTransitionItemIndex for that group's item position. Each transition ID is placed in only one
 * group, so for any type at most one list gets a selection and the others are cleared. The map is
 * filled once in the constructor and only read after that.
 */
using System.Collections.Generic;
using Hpdf.Define;

namespace Hpdf.Updater
{
    class TransitionListUpdater : HpdfUpdater
    {
        /// <summary>
        /// These are the widget ids of the three lists. OnUpdate matches list.Id against them
        /// exactly, because the dictionary uses the default, case-sensitive string comparer.
        /// </summary>
        const string BASIC_ID = "IDC_Basic";
        const string ACTIVE_ID = "IDC_Active";
        const string UNUSUAL_ID = "IDC_Unusual";

        /// <summary>
        /// Group numbers that GetTransitionItemIndex tests to decide which list owns a transition.
        /// </summary>
        const int BASIC_GROUP_INDEX = 0;
        const int ACTIVE_GROUP_INDEX = 1;
        const int UNUSUAL_GROUP_INDEX = 2;

        /// <summary>
        /// Filled only by the constructor. Calling CreateTransitionListMap again would throw
        /// ArgumentException, because Add rejects keys that already exist.
        /// </summary>
        Dictionary<string, int> transitionListMap = new Dictionary<string, int>();

        /// <summary>
        /// The map is built before any update can reach this instance.
        /// </summary>
        public TransitionListUpdater()
        {
            CreateTransitionListMap();
        }

        protected void CreateTransitionListMap()
        {
            transitionListMap.Add(BASIC_ID, BASIC_GROUP_INDEX);
            transitionListMap.Add(ACTIVE_ID, ACTIVE_GROUP_INDEX);
            transitionListMap.Add(UNUSUAL_ID, UNUSUAL_GROUP_INDEX);
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // Widgets that are not selectable-editable are left completely untouched, including
            // their enabled state.
            if (!(widget is Talretec.Controls.Widgets.ISelectEditable))
            {
                return;
            }
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            // The enabled state is settled before the list checks, so any selectable-editable
            // widget gets it even if it is not one of the three lists.
            widget.IsEnabled = false;
            // The widget is enabled only when a document is open and the transition module exists;
            // otherwise it stays disabled from the line above.
            if (curFrame.DocumentProxy.IsOpened() && 
                HpdfApp.Instance.CoreApp.GetTransitionManager().ExistTransitionModule())
            {
                widget.IsEnabled = true;
            }
            Talretec.Controls.Widgets.List list = widget as Talretec.Controls.Widgets.List;
            // A null Id would make TryGetValue throw ArgumentNullException, so it is rejected
            // here.
            if (list == null || list.Id == null)
            {
                return;
            }
            int groupIndex = -1;
            // Lists with other ids keep their enabled state, but their selection is not touched.
            if (!(transitionListMap.TryGetValue(list.Id, out groupIndex)))
            {
                return;
            }
            // The type comes from the application-wide transition manager, not from the frame.
            int transitionType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            // No transition (type 0 or below) selects the first Basic item and clears the other
            // two lists.
            if (transitionType <= 0)
            {
                if (groupIndex == BASIC_GROUP_INDEX)
                {
                    // Position 0 in the Basic list is also where GetTransitionItemIndex places
                    // Transition_None.
                    list.SelectedIndex = 0;
                }
                else
                {
                    // Active and Unusual have no entry for the no-transition case, so their
                    // selection is cleared.
                    list.SelectedIndex = -1;
                }
                return;
            }
            // Example: if the type is Transition_Flip, the Active list gets index 2, while the
            // Basic and Unusual lists get -1 and lose their selection.
            int itemIndex = GetTransitionItemIndex(groupIndex, transitionType);
            if (itemIndex < 0)
            {
                // A transition owned by another list clears this list's selection.
                list.SelectedIndex = -1;
                return;
            }
            list.SelectedIndex = itemIndex;
        }

        /// <summary>
        /// Returns the position of transitionID in the list for listGroupIndex. It returns -1 when
        /// the transition belongs to another list or is unknown. Each case leaves index at -1
        /// unless the group matches, so one ID gives a position in at most one list.
        /// </summary>
        int GetTransitionItemIndex(int listGroupIndex, int transitionID)
        {
            // Starting at -1 makes every group mismatch fall through to the final return as "no
            // item".
            int index = -1;
            switch (transitionID)
            {
                // Basic positions run from 0 to 22 in case order.
                case HpdfTransitionDef.Transition_None:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 0;
                    }
                    break;
                // Wipeout through Thread take the consecutive Basic positions 1 to 6, one ID per
                // slot.
                case HpdfTransitionDef.Transition_Wipeout:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 1;
                    }
                    break;
                case HpdfTransitionDef.Transition_Push:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 2;
                    }
                    break;
                case HpdfTransitionDef.Transition_Step:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 3;
                    }
                    break;
                case HpdfTransitionDef.Transition_Mosaic:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 4;
                    }
                    break;
                case HpdfTransitionDef.Transition_Brush:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 5;
                    }
                    break;
                case HpdfTransitionDef.Transition_Thread:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 6;
                    }
                    break;
                // Some Basic slots are shared. Both cut IDs give 7, Dissolve and Fadein give 8,
                // and Vsplit and Hsplit give 10. Fourboxwipe, Iris, Diamond and Square give 12,
                // and Clockwise, Vtype and CounterClockwise give 15. A selection read back from
                // the list cannot tell these IDs apart.
                case HpdfTransitionDef.Transition_Cut:
                case HpdfTransitionDef.Transition_CutToBlack:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 7;
                    }
                    break;
                case HpdfTransitionDef.Transition_Dissolve:
                case HpdfTransitionDef.Transition_Fadein:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 8;
                    }
                    break;
                case HpdfTransitionDef.Transition_FadeColor:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 9;
                    }
                    break;
                // Example: Transition_Hsplit with the Basic group falls into this shared case,
                // sets index to 10, and the break leads to return 10.
                case HpdfTransitionDef.Transition_Vsplit:
                case HpdfTransitionDef.Transition_Hsplit:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 10;
                    }
                    break;
                case HpdfTransitionDef.Transition_Appear:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 11;
                    }
                    break;
                // Example: Transition_Iris with the Basic group returns 12; with the Active group
                // it returns -1.
                case HpdfTransitionDef.Transition_Fourboxwipe:
                case HpdfTransitionDef.Transition_Iris:
                case HpdfTransitionDef.Transition_Diamond:
                case HpdfTransitionDef.Transition_Square:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 12;
                    }
                    break;
                // ScaleRotate and Pivot take Basic items 13 and 14, just before the shared slot
                // 15.
                case HpdfTransitionDef.Transition_ScaleRotate:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 13;
                    }
                    break;
                case HpdfTransitionDef.Transition_Pivot:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 14;
                    }
                    break;
                // These three IDs share item 15 here, although TransitionOptionButtonUpdater gives
                // each of them its own button image.
                case HpdfTransitionDef.Transition_Clockwise:
                case HpdfTransitionDef.Transition_Vtype:
                case HpdfTransitionDef.Transition_CounterClockwise:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 15;
                    }
                    break;
                // Raidar through Scale fill Basic items 16 to 21, one ID per slot.
                case HpdfTransitionDef.Transition_Raidar:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 16;
                    }
                    break;
                case HpdfTransitionDef.Transition_Wave:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 17;
                    }
                    break;
                case HpdfTransitionDef.Transition_Scatter:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 18;
                    }
                    break;
                case HpdfTransitionDef.Transition_Spray:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 19;
                    }
                    break;
                case HpdfTransitionDef.Transition_Ripple:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 20;
                    }
                    break;
                case HpdfTransitionDef.Transition_Scale:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 21;
                    }
                    break;
                // Item 22 is the highest Basic position assigned, so that list has 23 mapped
                // items.
                case HpdfTransitionDef.Transition_Random:
                    if (listGroupIndex == BASIC_GROUP_INDEX)
                    {
                        index = 22;
                    }
                    break;
                // From here on, Active and Unusual cases are interleaved. Even so, the Active
                // positions still rise from 0 to 22 and the Unusual positions from 0 to 13, each
                // in case order.
                case HpdfTransitionDef.Transition_ThemePetal:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 0;
                    }
                    break;
                // Example: Transition_Moveout with the Unusual group returns -1, so the Unusual
                // list is cleared while the Active list selects item 0.
                case HpdfTransitionDef.Transition_Moveout:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 0;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeBubble:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 1;
                    }
                    break;
                case HpdfTransitionDef.Transition_Sliden:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 1;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeFallenleaves:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 2;
                    }
                    break;
                case HpdfTransitionDef.Transition_Flip:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 2;
                    }
                    break;
                case HpdfTransitionDef.Transition_Helix:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 3;
                    }
                    break;
                case HpdfTransitionDef.Transition_TileFlip:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 4;
                    }
                    break;
                case HpdfTransitionDef.Transition_CheckerBoard:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 5;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeSnow:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 3;
                    }
                    break;
                case HpdfTransitionDef.Transition_Blinds:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 6;
                    }
                    break;
                case HpdfTransitionDef.Transition_Cube:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 7;
                    }
                    break;
                // Example: Transition_ThemeBirthday with the Unusual group returns 4; asked for
                // the Basic group, it returns -1.
                case HpdfTransitionDef.Transition_ThemeBirthday:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 4;
                    }
                    break;
                case HpdfTransitionDef.Transition_Sphere:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 8;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeMusic:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 5;
                    }
                    break;
                case HpdfTransitionDef.Transition_RevolvingDoor:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 9;
                    }
                    break;
                case HpdfTransitionDef.Transition_Open:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 10;
                    }
                    break;
                case HpdfTransitionDef.Transition_PageRoll:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 11;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeArt:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 6;
                    }
                    break;
                case HpdfTransitionDef.Transition_PageFlip:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 12;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeSnowFlake:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 7;
                    }
                    break;
                case HpdfTransitionDef.Transition_WrinklePaper:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 13;
                    }
                    break;
                case HpdfTransitionDef.Transition_Doorway:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 14;
                    }
                    break;
                case HpdfTransitionDef.Transition_Swap:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 15;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeSmoke:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 8;
                    }
                    break;
                case HpdfTransitionDef.Transition_ThemeFlame:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 9;
                    }
                    break;
                // Not every Unusual entry has a Theme prefix: Shutter, FilmEffect, Curtain and
                // VaultDoor also go to that list.
                case HpdfTransitionDef.Transition_Shutter:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 10;
                    }
                    break;
                case HpdfTransitionDef.Transition_FilmEffect:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 11;
                    }
                    break;
                case HpdfTransitionDef.Transition_Reflection:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 16;
                    }
                    break;
                case HpdfTransitionDef.Transition_Explosion:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 17;
                    }
                    break;
                // Example: Transition_Golddust asked for the Active group returns 18.
                case HpdfTransitionDef.Transition_Golddust:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 18;
                    }
                    break;
                case HpdfTransitionDef.Transition_Crash:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 19;
                    }
                    break;
                case HpdfTransitionDef.Transition_Curtain:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 12;
                    }
                    break;
                case HpdfTransitionDef.Transition_Demolish:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 20;
                    }
                    break;
                // VaultDoor at 13 is the last Unusual position, so that list has 14 mapped items.
                case HpdfTransitionDef.Transition_VaultDoor:
                    if (listGroupIndex == UNUSUAL_GROUP_INDEX)
                    {
                        index = 13;
                    }
                    break;
                case HpdfTransitionDef.Transition_Vortex:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 21;
                    }
                    break;
                // Gallery at 22 is the last Active position, so that list has 23 mapped items.
                case HpdfTransitionDef.Transition_Gallery:
                    if (listGroupIndex == ACTIVE_GROUP_INDEX)
                    {
                        index = 22;
                    }
                    break;
                // IDs with no case return -1 directly, the same result as a known ID asked for the
                // wrong group. OnUpdate treats both by clearing the selection.
                default:
                    return -1;
            }
            return index;
        }
    }
}
