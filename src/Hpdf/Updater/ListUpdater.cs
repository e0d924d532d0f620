/*
 * Refreshes the controls in the transition-options area from the transition manager's current
 * state. Three updaters show or hide a Linear panel according to the current transition type and
 * its attribute type. TransitionOptionListUpdater rebuilds a List of option items and selects the
 * one matching the current direction, and TransitionOptionVTypeListUpdater only sets a selected
 * index. Every OnUpdate reads HpdfApp.Instance.CoreApp.GetTransitionManager() on each call and
 * keeps no state of its own. Each returns early when the widget has the wrong type or there is no
 * current frame. Item labels come from GetDirectionResName and icons from GetDirectionImage, both
 * keyed by transition ID and attribute subtype.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;

using Hpdf.Define;
using Hpdf.Updater;


namespace Hpdf.Updater
{
    /// <summary>
    /// 切换-对应切换效果的设置选项里通用性布局界面更新器
    /// </summary>
    class TransitionOptionListLinearUpdater : HpdfUpdater
    {

        #region 重写函数

        /// <summary>
        /// Decides whether the general option panel is shown. The panel is hidden first and only
        /// made visible when bCreate ends up true. For example, Iris with attribute type None
        /// leaves the switch with bCreate false, but the later check sets it, so the panel shows;
        /// Clockwise with any attribute type stays hidden.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {

            // A null widget leaves everything untouched.
            if (widget == null)
            {
                return;
            }

            // Any widget that is not a Linear panel is ignored, so this updater only ever changes
            // visibility on Linear controls.
            Talretec.Controls.Panels.Linear ctrl = widget as Talretec.Controls.Panels.Linear;

            if (ctrl == null)
            {
                return;
            }

            // This return happens before the panel is hidden, so with no current frame the panel
            // keeps whatever visibility it had.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Hidden by default so that every path which does not set bCreate ends with the panel
            // hidden.
            ctrl.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            // The attribute type is looked up for the transition type just read, so both values
            // describe the same current transition.
            int lTransitionID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            int lAttrType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(lTransitionID);
            bool bCreate = false;

            // Attribute types None and Color fall into the empty case and leave bCreate false;
            // every other attribute type goes to default.
            switch (lAttrType)
            {
                case HpdfTransitionDef.DirectionType_None:
                case HpdfTransitionDef.DirectionType_Color:
                    {

                    }
                    break;
                default:
                    {
                        // Clockwise, Vtype and CounterClockwise are excluded here;
                        // TransitionOptionClockLinearUpdater shows its own panel for exactly those
                        // three, so at most one of the two panels is made visible by this branch.
                        if (lTransitionID != HpdfTransitionDef.Transition_Clockwise && lTransitionID != HpdfTransitionDef.Transition_Vtype
                           && lTransitionID != HpdfTransitionDef.Transition_CounterClockwise)
                        {
                            bCreate = true;
                        }
                    }
                    break;
            }
            // These six transitions force the panel visible whatever their attribute type,
            // including None or Color, which the switch above skipped.
            if (lTransitionID == HpdfTransitionDef.Transition_Dissolve || lTransitionID == HpdfTransitionDef.Transition_Fadein || lTransitionID == HpdfTransitionDef.Transition_Cut
                || lTransitionID == HpdfTransitionDef.Transition_CutToBlack || lTransitionID == HpdfTransitionDef.Transition_Iris || lTransitionID == HpdfTransitionDef.Transition_Diamond)
            {
                bCreate = true;
            }
            // The only place the panel becomes visible; if neither check set bCreate it stays
            // hidden from the earlier assignment.
            if (bCreate == true)
            {
                ctrl.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
        }

        #endregion
    }

    /// <summary>
    /// 切换-对应切换效果的设置选项里通用性布局界面(时钟)更新器
    /// </summary>
    class TransitionOptionClockLinearUpdater : HpdfUpdater
    {

        #region 重写函数

        /// <summary>
        /// Mirror of the general panel updater: shows the panel only for Clockwise, Vtype and
        /// CounterClockwise. Example: Vtype with a directional attribute type is shown by the
        /// default branch; Vtype with attribute type None is shown by the later check; Clockwise
        /// with None stays hidden.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {

            // A null widget leaves everything untouched.
            if (widget == null)
            {
                return;
            }

            // Non-Linear widgets are ignored.
            Talretec.Controls.Panels.Linear ctrl = widget as Talretec.Controls.Panels.Linear;

            if (ctrl == null)
            {
                return;
            }

            // Returns before hiding, so without a current frame the panel keeps its previous
            // visibility.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Hidden first so that any transition not matched below ends hidden.
            ctrl.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            int lTransitionID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            int lAttrType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(lTransitionID);
            bool bCreate = false;

            // None and Color share the empty case, so no transition with those attribute types
            // becomes visible through this switch.
            switch (lAttrType)
            {
                case HpdfTransitionDef.DirectionType_None:
                case HpdfTransitionDef.DirectionType_Color:
                    {

                    }
                    break;
                default:
                    {
                        // The same three transitions that the general panel updater excludes, so
                        // the two panels divide the directional transitions between them.
                        if (lTransitionID == HpdfTransitionDef.Transition_Clockwise || lTransitionID == HpdfTransitionDef.Transition_Vtype
                           || lTransitionID == HpdfTransitionDef.Transition_CounterClockwise)
                        {
                            bCreate = true;
                        }
                    }
                    break;
            }
            // Only the None attribute type is rescued here, and only for Vtype; Vtype with
            // attribute type Color stays hidden.
            if (lAttrType == HpdfTransitionDef.DirectionType_None && lTransitionID == HpdfTransitionDef.Transition_Vtype)
            {
                bCreate = true;
            }
            // Visible only when one of the two checks above matched.
            if (bCreate == true)
            {
                ctrl.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
        }

        #endregion
    }

    /// <summary>
    /// 颜色切换选项-布局界面更新器
    /// </summary>
    class TransitionOptionColorButtonLinearUpdater : HpdfUpdater
    {

        #region 重写函数

        /// <summary>
        /// Shows the color-button panel only when the current transition's attribute type is
        /// DirectionType_Color, and hides it in every other case.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {

            // A null widget leaves everything untouched.
            if (widget == null)
            {
                return;
            }

            // Non-Linear widgets are ignored.
            Talretec.Controls.Panels.Linear ctrl = widget as Talretec.Controls.Panels.Linear;

            if (ctrl == null)
            {
                return;
            }

            // Returns before hiding, so without a current frame the panel keeps its previous
            // visibility.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Hidden first; only the Color case below can undo this.
            ctrl.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
            int lTransitionID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            int lAttrType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(lTransitionID);
            bool bCreate = false;

            // Only DirectionType_Color sets bCreate; every other attribute type, including None,
            // falls to default and leaves the panel hidden.
            switch (lAttrType)
            {
                case HpdfTransitionDef.DirectionType_Color:
                    {
                        bCreate = true;

                    }
                    break;

                default:

                    break;
            }

            // Visible only for the Color attribute type.
            if (bCreate == true)
            {
                ctrl.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
        }

        #endregion
    }

    /// <summary>
    /// 切换-对应切换效果的设置选项里所有填充色类别选项的更新器
    /// </summary>
    class TransitionFillColorListUpdater: HpdfUpdater
    {

    }

    /// <summary>
    /// 切换-对应切换效果的设置选项里所有类别列表的更新器
    /// </summary>
    class TransitionOptionListUpdater : HpdfUpdater
    {
        #region 重写函数

        /// <summary>
        /// Rebuilds the option list for the current transition. The list is cleared, then filled
        /// either by DefaultTransitionOption or by ExceptionTransitionOption, and the index each
        /// returns becomes the selection. A return of -1 means nothing is selected and the list may
        /// be empty.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // The widget must support selection editing; anything else is left unchanged.
            if (widget as Talretec.Controls.Widgets.ISelectEditable == null)
            {
                return;
            }

            // Besides being selectable, the widget must be a List with a non-null Id; otherwise it
            // is returned from before anything is cleared.
            Talretec.Controls.Widgets.List list = widget as Talretec.Controls.Widgets.List;

            if (list == null || list.Id == null)
            {
                return;
            }

            // Clearing happens before the frame check, so when there is no current frame the list
            // is left empty rather than showing stale items.
            list.RemoveAll();

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Only the transition type is read here; direction and attribute data are read inside
            // the helper methods.
            int transitionType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();

            int userfulIndex = 0;

            // IsDefaultOptionTransition returns false for the ten grouped transitions, which take
            // the else branch and get a combined list built by ExceptionTransitionOption.
            if (IsDefaultOptionTransition(transitionType))  // 一般切换类型的效果选项的处理
            {
                userfulIndex = DefaultTransitionOption(ref list, ref frame, transitionType);
            }
            else        // 特殊切换效果类型的效果选项的处理
            {
                userfulIndex = ExceptionTransitionOption(ref list, ref frame, transitionType);
            }

            // -1 comes from DefaultTransitionOption for attribute types None and Color, or from
            // AddListItem when the transition has no attributes; the selection is then not set.
            if (userfulIndex == -1)
            {
                return;
            }

            // 设置选中项
            list.SelectedIndex = userfulIndex;
        }

        /// <summary>
        /// 判断切换类型是否按一般效果选项处理
        /// </summary>
        /// <param name="transitionID"></param>
        /// <returns></returns>
        private bool IsDefaultOptionTransition(int transitionID)
        {
            // Returns false for the ten transitions that are shown as combined groups in
            // ExceptionTransitionOption (dissolve/fade, cut, the two splits and the four shape
            // wipes), and true for every other ID.
            if (transitionID == HpdfTransitionDef.Transition_Dissolve 
                || transitionID == HpdfTransitionDef.Transition_Fadein
                || transitionID == HpdfTransitionDef.Transition_Cut
                || transitionID == HpdfTransitionDef.Transition_CutToBlack
                || transitionID == HpdfTransitionDef.Transition_Fourboxwipe
                || transitionID == HpdfTransitionDef.Transition_Iris
                || transitionID == HpdfTransitionDef.Transition_Diamond
                || transitionID == HpdfTransitionDef.Transition_Square
                || transitionID == HpdfTransitionDef.Transition_Hsplit
                || transitionID == HpdfTransitionDef.Transition_Vsplit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 添加项目源
        /// </summary>
        /// <param name="list"></param>
        /// <param name="transitionID"></param>
        /// <param name="attr"></param>
        /// <param name="attrName"></param>
        private void AddItemSource(ref Talretec.Controls.Widgets.List list, int transitionID, int attr, string attrName)
        {
            // Each item pairs the localized text for the resource key with the icon for the
            // transition and attribute; the third constructor argument is always null.
            // GetDirectionImage returns null for transitions it has no branch for, so such items
            // have no icon.
            Talretec.Controls.Data data = new Talretec.Controls.Data(
                  HpdfApp.StringManager.GetString(attrName, false), GetDirectionImage(transitionID, attr), null);

            // Items are appended, so their position in the list depends on how many items earlier
            // calls already added.
            list.ItemsSource.Add(data);
        }

        /// <summary>
        /// 添加列表项
        /// </summary>
        /// <param name="list"></param>
        /// <param name="frame"></param>
        /// <param name="transitionID"></param>
        /// <returns></returns>
        private int AddListItem(ref Talretec.Controls.Widgets.List list, ref HpdfFrame frame, int transitionID)
        {

            // Appends one item per attribute of the given transition and returns the index, within
            // the items added by this call, of the one whose direction matches the current
            // direction. The index counts from 0 at this call's first item, not from the start of
            // the list, so callers that add items beforehand must add an offset themselves.
            int returnIndex = 0;

            // The current direction is read once and compared against every attribute's converted
            // direction in the loop below.
            int curDirection = HpdfApp.Instance.CoreApp.GetTransitionManager().GetDirection();

            int attrCount = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeCount(transitionID);

            // With zero or negative attribute count nothing is added and -1 is returned, which
            // OnUpdate treats as no selection.
            if (attrCount <= 0)
            {
                return -1;
            }

            // Example: three attributes where the second converts to the current direction add
            // three items and return 1; if none match, 0 is returned, so the first item is
            // selected by default.
            for (int i = 0; i < attrCount; i++)
            {
                // i is a position in the transition's attribute list; GetAttributeID turns it into
                // the attribute ID used by the conversions.
                int attr = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeID(transitionID, i);

                // The match against the current direction uses dir, while the label and icon below
                // use attr1, the attribute obtained by converting dir back.
                int dir = HpdfApp.Instance.CoreApp.GetTransitionManager().ConvertAttToDir(transitionID, attr);

                //  这里重新调用一次获取正确的属性值
                int attr1 = HpdfApp.Instance.CoreApp.GetTransitionManager().ConvertDirToAtt(transitionID, dir);

                string attrNameRes = GetDirectionResName(transitionID, attr1);

                // 添加项源
                AddItemSource(ref list, transitionID, attr1, attrNameRes);

                // If several attributes map to the current direction, the last one wins because
                // later matches overwrite returnIndex.
                if (curDirection == dir)
                {
                    returnIndex = i;
                }
            }

            return returnIndex;
        }

        /// <summary>
        /// 特殊切换效果类型的效果选项的处理
        /// </summary>
        /// <param name="list"></param>
        /// <param name="frame"></param>
        /// <param name="transitionID"></param>
        /// <returns></returns>
        private int ExceptionTransitionOption(ref Talretec.Controls.Widgets.List list, ref HpdfFrame frame, int transitionID)
        {
            // Builds the combined lists for the grouped transitions and returns the index to
            // select. Fixed items are added with AddItemSource; groups that have directions are
            // added with AddListItem, whose return is a position within its own items, so a base
            // offset is added here. For types outside these groups nothing is added and 0 is
            // returned.
            int returnIndex = 0;

            int attrCount1 = 0;

            switch (transitionID)
            {
                // Both split types show the same list: Hsplit items first, then Vsplit items.
                case HpdfTransitionDef.Transition_Vsplit:
                case HpdfTransitionDef.Transition_Hsplit:
                    {
                        // The base is where the current type's block is expected to start; 2 for
                        // Vsplit places it after the Hsplit items when Hsplit contributes two.
                        if (transitionID == HpdfTransitionDef.Transition_Hsplit)
                        {
                            returnIndex = 0;
                        }
                        else
                        {
                            returnIndex = 2;
                        }

                        // transitionID is reassigned only as the argument for the next calls; the
                        // caller's value is not affected because it is passed by value.
                        transitionID = HpdfTransitionDef.Transition_Hsplit;
                        attrCount1 = AddListItem(ref list, ref frame, transitionID);

                        transitionID = HpdfTransitionDef.Transition_Vsplit;
                        // attrCount1 keeps only this second call's result; the Hsplit call's
                        // return is overwritten.
                        attrCount1 = AddListItem(ref list, ref frame, transitionID);

                        // Example: current type Vsplit and the current direction matching the
                        // second Vsplit item makes the Vsplit call return 1, so the selection is 2
                        // + 1 = 3.
                        returnIndex += attrCount1;
                    }
                    break;
                // Dissolve and Fadein share a two-item list: smooth fade first, fade through black
                // second.
                case HpdfTransitionDef.Transition_Dissolve:
                case HpdfTransitionDef.Transition_Fadein:
                    {
                        // Attribute 0 is passed because GetDirectionImage picks these icons from
                        // the transition ID alone and ignores the subtype.
                        AddItemSource(ref list, HpdfTransitionDef.Transition_Dissolve, 0, "IDS_Transition_Attribute_fade_smoothly");
                        AddItemSource(ref list, HpdfTransitionDef.Transition_Fadein, 0, "IDS_Transition_Attribute_fade_smoothly_black");

                        // The selection follows the current type directly, since each of these
                        // items stands for a whole transition rather than a direction.
                        if (transitionID == HpdfTransitionDef.Transition_Dissolve)
                        {
                            returnIndex = 0;
                        }
                        else
                        {
                            returnIndex = 1;
                        }
                    }
                    break;

                // Cut and CutToBlack share a two-item list in the same fixed order as the fade
                // pair.
                case HpdfTransitionDef.Transition_Cut:
                case HpdfTransitionDef.Transition_CutToBlack:
                    {
                        // As with the fades, attribute 0 is enough because the icon depends only
                        // on the transition ID.
                        AddItemSource(ref list, HpdfTransitionDef.Transition_Cut, 0, "IDS_Transition_Attribute_cut");
                        AddItemSource(ref list, HpdfTransitionDef.Transition_CutToBlack, 0, "IDS_Transition_Attribute_cut_black");

                        // Index 0 for Cut, 1 for CutToBlack, matching the order the items were
                        // just added.
                        if (transitionID == HpdfTransitionDef.Transition_Cut)
                        {
                            returnIndex = 0;
                        }
                        else
                        {
                            returnIndex = 1;
                        }
                    }
                    break;

                // The four shape wipes share one list: circle, diamond, then the Fourboxwipe
                // directions, then the Square directions.
                case HpdfTransitionDef.Transition_Iris:
                case HpdfTransitionDef.Transition_Diamond:
                case HpdfTransitionDef.Transition_Fourboxwipe:
                case HpdfTransitionDef.Transition_Square:
                    {
                        // Bases 0 and 1 are the two fixed items; 2 is where the Fourboxwipe block
                        // starts after them; 4 places Square after the Fourboxwipe block when that
                        // block holds two items.
                        if (transitionID == HpdfTransitionDef.Transition_Iris)
                        {
                            returnIndex = 0;
                        }
                        else if (transitionID == HpdfTransitionDef.Transition_Diamond)
                        {
                            returnIndex = 1;
                        }
                        else if (transitionID == HpdfTransitionDef.Transition_Fourboxwipe)
                        {
                            returnIndex = 2;
                        }
                        else 
                        {
                            returnIndex = 4;
                        }

                        HpdfApp.Instance.CoreApp.GetTransitionManager().GetDirection();

                        // 添加项目
                        AddItemSource(ref list, HpdfTransitionDef.Transition_Iris, 0, "IDS_Transition_Attribute_shape_circle_outward");
                        AddItemSource(ref list, HpdfTransitionDef.Transition_Diamond, 0, "IDS_Transition_Attribute_shape_diamond_outward");

                        transitionID = HpdfTransitionDef.Transition_Fourboxwipe;
                        // Fourboxwipe items are added here; the return value is discarded when the
                        // Square call below overwrites attrCount1.
                        attrCount1 = AddListItem(ref list, ref frame, transitionID);

                        transitionID = HpdfTransitionDef.Transition_Square;
                        // Square items go last, and attrCount1 now holds the index of the matching
                        // Square item, or 0 if none matches.
                        attrCount1 = AddListItem(ref list, ref frame, transitionID);

                        // Iris and Diamond keep their fixed index; the two directional types add
                        // the Square call's result. Example: Square current and matching its
                        // second item gives 4 + 1 = 5.
                        if (returnIndex >= 2)
                        {
                            returnIndex += attrCount1;
                        }
                    }

                    break;

                // Not reached from OnUpdate, which only sends the ten grouped types here; other
                // IDs add nothing and return 0.
                default:
                    break;
            }
            

            return returnIndex;
        }

        /// <summary>
        /// Fills the list for a transition that is not grouped, based on its attribute type. None
        /// and Color add nothing and return -1; Edit adds ten numbered items; every other attribute
        /// type adds the transition's own attributes through AddListItem.
        /// </summary>
        private int DefaultTransitionOption(ref Talretec.Controls.Widgets.List list, ref HpdfFrame frame, int transitionID)
        {
            int attrType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(transitionID);

            // Used only by the Edit branch; the general branch reads the direction again inside
            // AddListItem.
            int curDirection = HpdfApp.Instance.CoreApp.GetTransitionManager().GetDirection();

            int returnIndex = 0;

            int typeIndex = 0;

            string resFormat;

            int attrCount;

            string attrNameRes;

            switch (attrType)
            {
                case HpdfTransitionDef.DirectionType_None:
                    {
                        return -1;
                    }
                case HpdfTransitionDef.DirectionType_Edit: // 特殊的分割类型项目源
                    {
                        // Edit always offers exactly ten numbered choices, independent of the
                        // transition's attribute count.
                        attrCount = 10;

                        // The format resource is fetched once and reused for all ten item labels.
                        resFormat = HpdfApp.StringManager.GetFormatString("IDS_Transition_Option_Edit_Type", default(Talretec.Controls.ContainerType));

                        // typeIndex runs 1 to 10, so the stored direction for this type counts
                        // from 1 while list positions count from 0.
                        for (typeIndex = 1; typeIndex <= attrCount; ++typeIndex)
                        {
                            attrNameRes = null;

                            // With a null or empty format, the item is still added but with null
                            // text, keeping all ten positions in place.
                            if (!string.IsNullOrEmpty(resFormat))
                            {
                                attrNameRes = string.Format(resFormat, typeIndex);
                            }

                            Talretec.Controls.Data dataItem = new Talretec.Controls.Data(attrNameRes, null, null);

                            list.ItemsSource.Add(dataItem);

                            // Example: a current direction of 3 selects position 2; a direction
                            // outside 1 to 10 matches nothing and leaves position 0 selected.
                            if (curDirection == typeIndex)              // 将选中项设置成当前记录
                            {
                                returnIndex = typeIndex - 1;
                            }
                        }
                    }
                    break;
                case HpdfTransitionDef.DirectionType_Color:
                    {
                        return -1;
                    }
                // AddListItem may itself return -1 when the transition has no attributes, which
                // OnUpdate then treats as no selection.
                default:        // 一般切换
                    {
                        returnIndex = AddListItem(ref list, ref frame, transitionID);

                    }
                    break;
            }

            return returnIndex;
        }

        #endregion

        #region 获取信息

        /// <summary>
        /// 获取走向和旋转切换效果属性选项的资源图片
        /// </summary>
        /// <param name="transitionID"></param>
        /// <param name="attID"></param>
        /// <returns></returns>
        public static Talretec.Controls.Image GetDirectionImage(int transitionID, int attID)
        {
            // Maps a transition ID and attribute subtype to an icon file name and loads it from
            // the image manager. Transitions without a case return null without loading anything.
            // For a listed transition whose subtype has no branch, GetImage is still called with
            // imageName at its initial value.
            string imageName = "";

            // attID is cast to the subtype enum without a range check, so any integer is accepted
            // and simply fails to match the branches below.
            HpdfTransitionDef.TransitionSubType subType = (HpdfTransitionDef.TransitionSubType)attID;

            switch (transitionID)
            {
                // 方向类
                case HpdfTransitionDef.Transition_Push:
                // Thirteen directional transitions share the same eight arrow icons, chosen by
                // subtype alone.
                case HpdfTransitionDef.Transition_Moveout:
                case HpdfTransitionDef.Transition_Sliden:
                case HpdfTransitionDef.Transition_Wipeout:
                case HpdfTransitionDef.Transition_Step:
                case HpdfTransitionDef.Transition_Wave:
                case HpdfTransitionDef.Transition_Open:
                case HpdfTransitionDef.Transition_TileFlip:
                case HpdfTransitionDef.Transition_Cube:
                case HpdfTransitionDef.Transition_Reflection:
                case HpdfTransitionDef.Transition_Helix:
                case HpdfTransitionDef.Transition_PageRoll:
                case HpdfTransitionDef.Transition_PageFlip:
                    {
                        switch (subType)
                        {
                            case HpdfTransitionDef.TransitionSubType.dir_left:
                                imageName = "transition_setting_direction_left.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_right:
                                imageName = "transition_setting_direction_right.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_up:
                                imageName = "transition_setting_direction_up.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_down:
                                imageName = "transition_setting_direction_down.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_leftdown:
                                imageName = "transition_setting_direction_left_down.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_leftup:
                                imageName = "transition_setting_direction_left_up.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_rightdown:
                                imageName = "transition_setting_direction_right_down.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.dir_rightup:
                                imageName = "transition_setting_direction_right_up.png";
                                break;
                            default:
                                break;
                        }
                    }
                    break;

                // Mosaic, Thread, Blinds and Brush each distinguish only horizontal and vertical
                // subtypes; any other subtype keeps the initial imageName.
                case HpdfTransitionDef.Transition_Mosaic:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.ori_horz) // 水平
                        {
                            imageName = "transition_setting_mosaic_horizontal.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.ori_vert) // 垂直
                        {
                            imageName = "transition_setting_mosaic_vertical.png";
                        }
                    }
                    break;
                // Split and shape transitions use dir_in and dir_out; the same subtypes give
                // different icons per transition.
                case HpdfTransitionDef.Transition_Vsplit:    // 垂直和里外的分割
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in) // 朝里
                        {
                            imageName = "transition_setting_split_vertical_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out) // 朝外
                        {
                            imageName = "transition_setting_split_vertical_outward.png";
                        }
                    }

                    break;
                case HpdfTransitionDef.Transition_Hsplit:    // 水平和里外分割
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in) // 朝里
                        {
                            imageName = "transition_setting_split_horizontal_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out) // 朝外
                        {
                            imageName = "transition_setting_split_horizontal_outward.png";
                        }
                    }
                    break;
                // Raidar only handles the four diagonal directions; plain left, right, up and down
                // have no icon here.
                case HpdfTransitionDef.Transition_Raidar:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_leftup)
                        {
                            imageName = "transition_setting_rader_left_up.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_rightdown)
                        {
                            imageName = "transition_setting_rader_right_down.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_rightup)
                        {
                            imageName = "transition_setting_rader_right_up.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_leftdown)
                        {
                            imageName = "transition_setting_rader_left_down.png";
                        }
                    }
                    break;
                // These fixed transitions ignore the subtype entirely, which is why
                // ExceptionTransitionOption can pass 0 as the attribute.
                case HpdfTransitionDef.Transition_Dissolve:
                    {
                        imageName = "transition_setting_fade_smoothly.png";
                    }
                    break;
                case HpdfTransitionDef.Transition_Fadein:
                    {
                        imageName = "transition_setting_fade_smoothly_black.png";
                    }
                    break;
                case HpdfTransitionDef.Transition_Cut:
                    {
                        imageName = "transition_setting_cut.png";
                    }
                    break;
                case HpdfTransitionDef.Transition_CutToBlack:
                    {
                        imageName = "transition_setting_cut_balck.png";
                    }
                    break;
                case HpdfTransitionDef.Transition_Thread:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.ori_vert)
                        {
                            imageName = "transition_setting_thread_vertical.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.ori_horz)
                        {
                            imageName = "transition_setting_thread_horizontal.png";
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Blinds:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.ori_vert)
                        {
                            imageName = "transition_setting_blinds_vertical.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.ori_horz)
                        {
                            imageName = "transition_setting_blinds_horizontal.png";
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Brush:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.ori_vert)
                        {
                            imageName = "transition_setting_brush_vertical.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.ori_horz)
                        {
                            imageName = "transition_setting_brush_horizontal.png";
                        }
                    }
                    break;

                case HpdfTransitionDef.Transition_Fourboxwipe:   // 十字分割
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in) // 朝里
                        {
                            imageName = "transition_setting_shape_cross_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out) // 朝外
                        {
                            imageName = "transition_setting_shape_cross_outward.png";
                        }
                    }
                    break;
                // Iris and Diamond have one icon each regardless of subtype, matching the single
                // fixed item each gets in the shape list.
                case HpdfTransitionDef.Transition_Iris:
                    {
                        imageName = "transition_setting_shape_circle_outward.png";
                    }
                    break;
                case HpdfTransitionDef.Transition_Diamond:
                    {
                        imageName = "transition_setting_shape_diamond_outward.png";
                    }
                    break;
                case HpdfTransitionDef.Transition_Square:   // 方形分割
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in) // 朝里
                        {
                            imageName = "transition_setting_shape_square_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out) // 朝外
                        {
                            imageName = "transition_setting_shape_square_outward.png";
                        }
                    }
                    break;


                // 旋转类
                case HpdfTransitionDef.Transition_Scale:
                    {
                        // Scale's clockwise and counter-clockwise subtypes reuse the rotation
                        // icons also used by ScaleRotate.
                        if (subType == HpdfTransitionDef.TransitionSubType.scaledown_in)
                        {
                            imageName = "transition_setting_direction_in.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.scaleup_out)
                        {
                            imageName = "transition_setting_direction_out.png";
                        }
                        else if( subType == HpdfTransitionDef.TransitionSubType.scaleup_cw)
                        {
                            imageName = "transition_setting_rotation_clockwise.png";
                        }
                        else if( subType == HpdfTransitionDef.TransitionSubType.scaleup_ccw)
                        {
                            imageName = "transition_setting_rotation_counterclockwise.png";
                        }
                    }
                    break;

                case HpdfTransitionDef.Transition_ScaleRotate:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.rot_cw)
                        {
                            imageName = "transition_setting_rotation_clockwise.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.rot_ccw)
                        {
                            imageName = "transition_setting_rotation_counterclockwise.png";
                        }
                    }
                    break;

                case HpdfTransitionDef.Transition_Pivot:
                    {
                        // Pivot has eight subtypes, four corners each for inward and outward, each
                        // with its own icon.
                        if (subType == HpdfTransitionDef.TransitionSubType.pivotin_leftup)
                        {
                            imageName = "transition_setting_pivot_top_left_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotin_leftdown)
                        {
                            imageName = "transition_setting_pivot_bottom_left_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotin_rightup)
                        {
                            imageName = "transition_setting_pivot_top_right_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotin_rightdown)
                        {
                            imageName = "transition_setting_pivot_bottom_right_inward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotout_leftup)
                        {
                            imageName = "transition_setting_pivot_top_left_outward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotout_leftdown)
                        {
                            imageName = "transition_setting_pivot_bottom_left_outward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotout_rightup)
                        {
                            imageName = "transition_setting_pivot_top_right_outward.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.pivotout_rightdown)
                        {
                            imageName = "transition_setting_pivot_bottom_right_outward.png";
                        }
                    }
                    break;

                // 翻转类
                case HpdfTransitionDef.Transition_Flip:
                    {
                        // Flip, RevolvingDoor and Vortex handle the four basic directions; Swap
                        // and Gallery only left and right.
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_left)
                        {
                            imageName = "transition_setting_flip_left.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_right)
                        {
                            imageName = "transition_setting_flip_right.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_up)
                        {
                            imageName = "transition_setting_flip_up.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_down)
                        {
                            imageName = "transition_setting_flip_down.png";
                        }
                    }
                    break;

                case HpdfTransitionDef.Transition_Swap:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_left)
                        {
                            imageName = "transition_setting_change_order_left.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_right)
                        {
                            imageName = "transition_setting_change_order_right.png";
                        }
                    }
                    break;

                case HpdfTransitionDef.Transition_RevolvingDoor:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_left)
                        {
                            imageName = "transition_setting_revolving_door_left_axis.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_right)
                        {
                            imageName = "transition_setting_revolving_door_right_axis.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_up)
                        {
                            imageName = "transition_setting_revolving_door_top_axis.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_down)
                        {
                            imageName = "transition_setting_revolving_door_bottom_axis.png";
                        }

                    }
                    break;

                // 图片类
                case HpdfTransitionDef.Transition_FilmEffect:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.img_color)
                        {
                            imageName = "transition_setting_film_effect_color.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.img_gray)
                        {
                            imageName = "transition_setting_film_effect_black_white.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.img_sepia)
                        {
                            imageName = "transition_setting_film_effect_sepia.png";
                        }
                    }
                    break;

                case HpdfTransitionDef.Transition_Curtain:
                    {
                        // Curtain chooses among six subtypes covering two colors and three
                        // positions.
                        switch (subType)
                        {

                            case HpdfTransitionDef.TransitionSubType.curtain_center_red:
                                imageName = "transition_setting_curtain_red_middle.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.curtain_left_red:
                                imageName = "transition_setting_curtain_red_side.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.curtain_down_red:
                                imageName = "transition_setting_curtain_red_top_bottom.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.curtain_center_purple:
                                imageName = "transition_setting_curtain_purple_middle.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.curtain_left_purple:
                                imageName = "transition_setting_curtain_purple_side.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.curtain_down_purple:
                                imageName = "transition_setting_curtain_purple_top_bottom.png";
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_FadeColor:
                    {
                        // FadeColor has a single icon regardless of subtype.
                        imageName = "transition_setting_color.png";
                    }
                    break;
                // 图片管理界面切换动画
                case HpdfTransitionDef.Transition_Gallery:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_left)
                        {
                            imageName = "transition_setting_gallery_left.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_right)
                        {
                            imageName = "transition_setting_gallery_right.png";
                        }
                    }
                    break;
                // 出现：
                case HpdfTransitionDef.Transition_Appear:
                    {
                        // Appear distinguishes smooth and black variants from each side, four
                        // subtypes in all.
                        if (subType == HpdfTransitionDef.TransitionSubType.soft_right)
                        {
                            imageName = "transition_setting_appear_smoothly_from_right.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.soft_left)
                        {
                            imageName = "transition_setting_appear_smoothly_from_left.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.black_right)
                        {
                            imageName = "transition_setting_appear_smoothly_from_right_black.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.black_left)
                        {
                            imageName = "transition_setting_appear_smoothly_from_left_black.png";
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Ripple:   //  波纹
                    {
                        // Ripple covers the center and the four corners.
                        switch (subType)
                        {
                            case HpdfTransitionDef.TransitionSubType.ripple_center:
                                imageName = "transition_setting_ripple_from_center.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.ripple_leftdown:
                                imageName = "transition_setting_ripple_from_lower_left.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.ripple_rightdown:
                                imageName = "transition_setting_ripple_from_lower_right.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.ripple_rightup:
                                imageName = "transition_setting_ripple_from_upper_right.png";
                                break;
                            case HpdfTransitionDef.TransitionSubType.ripple_leftup:
                                imageName = "transition_setting_ripple_from_upper_left.png";
                                break;

                            default:
                                break;
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Vortex:  // 漩涡
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_left)
                        {
                            imageName = "transition_setting_vortex_left.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_right)
                        {
                            imageName = "transition_setting_vortex_right.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_up)
                        {
                            imageName = "transition_setting_vortex_up.png";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_down)
                        {
                            imageName = "transition_setting_vortex_down.png";
                        }
                    }
                    break;

                default:
                    // Unlisted transitions return null here, so the image manager is never asked
                    // for them.
                    return null;
            }

            // Reached by every listed transition, whether or not a subtype branch set imageName.
            return HpdfApp.ImageManager.GetImage(imageName, Talretec.Controls.Manager.ImageCategory.Normal);
        }

        /// <summary>
        /// 获取切换效果属性项的资源
        /// </summary>
        /// <param name="transitionID"></param>
        /// <param name="attID"></param>
        /// <returns></returns>
        private string GetDirectionResName(int transitionID, int attID)
        {
            // Returns the string resource key for an item label. The first switch picks a key from
            // the subtype alone; later checks for RevolvingDoor, Open and the split and shape
            // transitions overwrite that key, so their specific labels win. Example: Open with
            // dir_left first gets the generic Left key, then the Open_Left key replaces it.
            string formatRes = "";
            // Same unchecked cast as in GetDirectionImage; an unknown value matches no case and
            // formatRes keeps its initial value.
            HpdfTransitionDef.TransitionSubType subType = (HpdfTransitionDef.TransitionSubType)attID;
            switch (subType)
            {
                case HpdfTransitionDef.TransitionSubType.dir_left:
                    formatRes = "IDS_Transition_Attribute_Left";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_right:
                    formatRes = "IDS_Transition_Attribute_Right";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_up:
                    formatRes = "IDS_Transition_Attribute_Up";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_down:
                    formatRes = "IDS_Transition_Attribute_Down";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_leftdown:
                    formatRes = "IDS_Transition_Attribute_LeftDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_leftup:
                    formatRes = "IDS_Transition_Attribute_LeftUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_rightdown:
                    formatRes = "IDS_Transition_Attribute_RightDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_rightup:
                    formatRes = "IDS_Transition_Attribute_RightUp";
                    break;
                // dir_in and dir_out get generic keys here that are replaced below for Vsplit,
                // Hsplit, Fourboxwipe and Square.
                case HpdfTransitionDef.TransitionSubType.dir_in:
                    formatRes = "IDS_Transition_Attribute_In";
                    break;
                case HpdfTransitionDef.TransitionSubType.dir_out:
                    formatRes = "IDS_Transition_Attribute_Out";
                    break;
                case HpdfTransitionDef.TransitionSubType.ori_horz:
                    formatRes = "IDS_Transition_Attribute_Horizontal";
                    break;
                case HpdfTransitionDef.TransitionSubType.ori_vert:
                    formatRes = "IDS_Transition_Attribute_Vertical";
                    break;
                case HpdfTransitionDef.TransitionSubType.img_color:
                    formatRes = "IDS_Transition_Attribute_Color";
                    break;
                case HpdfTransitionDef.TransitionSubType.img_sepia:
                    formatRes = "IDS_Transition_Attribute_Sepia";
                    break;
                case HpdfTransitionDef.TransitionSubType.img_gray:
                    formatRes = "IDS_Transition_Attribute_Gray";
                    break;
                case HpdfTransitionDef.TransitionSubType.rot_cw:
                    formatRes = "IDS_Transition_Attribute_Cw";
                    break;
                case HpdfTransitionDef.TransitionSubType.rot_ccw:
                    formatRes = "IDS_Transition_Attribute_Ccw";
                    break;
                // Curtain and character subtypes are mapped by subtype alone; transitionID does
                // not affect them.
                case HpdfTransitionDef.TransitionSubType.curtain_center_red:
                    formatRes = "IDS_Transition_Attribute_Curtain";
                    break;
                case HpdfTransitionDef.TransitionSubType.curtain_left_red:
                    formatRes = "IDS_Transition_Attribute_CurtainLeft";
                    break;
                case HpdfTransitionDef.TransitionSubType.curtain_down_purple:
                    formatRes = "IDS_Transition_Attribute_Curtain_Purple_Down";
                    break;
                case HpdfTransitionDef.TransitionSubType.curtain_center_purple:
                    formatRes = "IDS_Transition_Attribute_Curtain_Purple";
                    break;
                case HpdfTransitionDef.TransitionSubType.curtain_left_purple:
                    formatRes = "IDS_Transition_Attribute_Curtain_Purple_Left";
                    break;
                case HpdfTransitionDef.TransitionSubType.curtain_down_red:
                    formatRes = "IDS_Transition_Attribute_Donchou";
                    break;
                case HpdfTransitionDef.TransitionSubType.curtain_kabuki:
                    formatRes = "IDS_Transition_Attribute_Kabuki";
                    break;
                case HpdfTransitionDef.TransitionSubType.character_balloon:
                    formatRes = "IDS_Transition_Attribute_Balloon";
                    break;
                case HpdfTransitionDef.TransitionSubType.character_crab:
                    formatRes = "IDS_Transition_Attribute_Crab";
                    break;
                case HpdfTransitionDef.TransitionSubType.character_bird:
                    formatRes = "IDS_Transition_Attribute_Bird";
                    break;
                case HpdfTransitionDef.TransitionSubType.character_rikishi:
                    formatRes = "IDS_Transition_Attribute_Rikishi";
                    break;
                case HpdfTransitionDef.TransitionSubType.scaleup_cw:
                    formatRes = "IDS_Transition_Attribute_ScaleUp_Cw";
                    break;
                case HpdfTransitionDef.TransitionSubType.scaleup_out:
                    formatRes = "IDS_Transition_Attribute_ScaleUp_Out";
                    break;
                case HpdfTransitionDef.TransitionSubType.scaledown_in:
                    formatRes = "IDS_Transition_Attribute_ScaleDown_In";
                    break;
                case HpdfTransitionDef.TransitionSubType.scaleup_ccw:
                    formatRes = "IDS_Transition_Attribute_ScaleUp_Ccw";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotin_leftup:
                    formatRes = "IDS_Transition_Attribute_PovotIn_LeftUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotin_leftdown:
                    formatRes = "IDS_Transition_Attribute_PovotIn_LeftDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotin_rightup:
                    formatRes = "IDS_Transition_Attribute_PovotIn_RightUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotin_rightdown:
                    formatRes = "IDS_Transition_Attribute_PovotIn_RightDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotout_leftup:
                    formatRes = "IDS_Transition_Attribute_PovotOut_LeftUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotout_leftdown:
                    formatRes = "IDS_Transition_Attribute_PovotOut_LeftDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotout_rightup:
                    formatRes = "IDS_Transition_Attribute_PovotOut_RightUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.pivotout_rightdown:
                    formatRes = "IDS_Transition_Attribute_PovotOut_RightDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.ripple_center:
                    formatRes = "IDS_Transition_Attribute_Ripple_Center";
                    break;
                case HpdfTransitionDef.TransitionSubType.ripple_leftdown:
                    formatRes = "IDS_Transition_Attribute_Ripple_LeftDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.ripple_rightdown:
                    formatRes = "IDS_Transition_Attribute_Ripple_RightDown";
                    break;
                case HpdfTransitionDef.TransitionSubType.ripple_rightup:
                    formatRes = "IDS_Transition_Attribute_Ripple_RightUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.ripple_leftup:
                    formatRes = "IDS_Transition_Attribute_Ripple_LeftUp";
                    break;
                case HpdfTransitionDef.TransitionSubType.soft_right:
                    formatRes = "IDS_Transition_Attribute_Appear_SoftRight";
                    break;
                case HpdfTransitionDef.TransitionSubType.soft_left:
                    formatRes = "IDS_Transition_Attribute_Appear_SoftLeft";
                    break;
                case HpdfTransitionDef.TransitionSubType.black_right:
                    formatRes = "IDS_Transition_Attribute_Appear_BlackRight";
                    break;
                case HpdfTransitionDef.TransitionSubType.black_left:
                    formatRes = "IDS_Transition_Attribute_Appear_BlackLeft";
                    break;


                default:
                    break;
            }

            // Runs after the generic switch, so for RevolvingDoor these four directional keys
            // replace the generic Left, Right, Up and Down keys.
            if (transitionID == HpdfTransitionDef.Transition_RevolvingDoor)
            {
                switch (subType)
                {
                    case HpdfTransitionDef.TransitionSubType.dir_left:
                        formatRes = "IDS_Transition_Attribute_Revolying_Left";
                        break;
                    case HpdfTransitionDef.TransitionSubType.dir_right:
                        formatRes = "IDS_Transition_Attribute_Revolying_Right";
                        break;
                    case HpdfTransitionDef.TransitionSubType.dir_up:
                        formatRes = "IDS_Transition_Attribute_Revolying_Up";
                        break;
                    case HpdfTransitionDef.TransitionSubType.dir_down:
                        formatRes = "IDS_Transition_Attribute_Revolying_Down";
                        break;
                    default:
                        break;
                }
            }

            // Same override pattern for Open; subtypes other than the four directions keep the
            // generic key.
            if (transitionID == HpdfTransitionDef.Transition_Open)
            {
                switch (subType)
                {
                    case HpdfTransitionDef.TransitionSubType.dir_left:
                        formatRes = "IDS_Transition_Attribute_Open_Left";
                        break;
                    case HpdfTransitionDef.TransitionSubType.dir_right:
                        formatRes = "IDS_Transition_Attribute_Open_Right";
                        break;
                    case HpdfTransitionDef.TransitionSubType.dir_up:
                        formatRes = "IDS_Transition_Attribute_Open_Up";
                        break;
                    case HpdfTransitionDef.TransitionSubType.dir_down:
                        formatRes = "IDS_Transition_Attribute_Open_Down";
                        break;
                    default:
                        break;
                }
            }

            // Split and shape overrides: only dir_in and dir_out are replaced; other subtypes keep
            // whatever the generic switch chose.
            switch (transitionID)
            {
                case HpdfTransitionDef.Transition_Vsplit:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in)
                        {
                            formatRes = "IDS_Transition_Attribute_split_vertical_inward";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out)
                        {
                            formatRes = "IDS_Transition_Attribute_split_vertical_outward";
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Hsplit:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in)
                        {
                            formatRes = "IDS_Transition_Attribute_split_horizontal_inward";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out)
                        {
                            formatRes = "IDS_Transition_Attribute_split_horizontal_outward";
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Fourboxwipe:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in)
                        {
                            formatRes = "IDS_Transition_Attribute_shape_cross_inward";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out)
                        {
                            formatRes = "IDS_Transition_Attribute_shape_cross_outward";
                        }
                    }
                    break;
                case HpdfTransitionDef.Transition_Square:
                    {
                        if (subType == HpdfTransitionDef.TransitionSubType.dir_in)
                        {
                            formatRes = "IDS_Transition_Attribute_shape_square_inward";
                        }
                        else if (subType == HpdfTransitionDef.TransitionSubType.dir_out)
                        {
                            formatRes = "IDS_Transition_Attribute_shape_square_outward";
                        }
                    }
                    break;
                default:
                    break;
            }

            // transitionID matters only through the override blocks; every other transition gets
            // the subtype-based key.
            return formatRes;
        }

        #endregion
    }

    /// <summary>
    /// 切换-对应切换效果的设置选项里所有垂直分割和水平分割的列表的更新器
    /// </summary>
    class TransitionOptionVTypeListUpdater : HpdfUpdater
    {

        #region 重写函数

        /// <summary>
        /// Sets only the selection of the split-type list and never adds or removes items. The
        /// index is 0 when the current transition is Vtype with attribute type None, and -1 in
        /// every other case, which clears the selection.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // The widget must support selection editing; otherwise nothing changes.
            if (widget as Talretec.Controls.Widgets.ISelectEditable == null)
            {
                return;
            }

            Talretec.Controls.Widgets.List list = widget as Talretec.Controls.Widgets.List;

            // Unlike TransitionOptionListUpdater, the list is not cleared here, so its existing
            // items are kept.
            if (list == null || list.Id == null)
            {
                return;
            }

            // Without a current frame the selection is left as it was.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // 当前切换效果类型
            int curTransitionId = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            // 当前二级属性类型
            int curAttrType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(curTransitionId);

            // 当前索引
            int tmpCurIndex = -1;


            // Same condition that TransitionOptionClockLinearUpdater uses to show its panel for
            // Vtype without attributes, so the list's first item is selected when that panel
            // appears this way.
            if (curAttrType == HpdfTransitionDef.DirectionType_None && curTransitionId == HpdfTransitionDef.Transition_Vtype)
            {
                tmpCurIndex = 0;
            }

            // 设置选中项
            list.SelectedIndex = tmpCurIndex;
        }

        #endregion
    }


}
