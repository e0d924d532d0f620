/*
 * Fills a List widget whose item images are drawn on demand by the current frame. Each update runs
 * the subclass's OnInit, lets OnCheckItemCount empty the list when its size no longer matches, and
 * sets IsEnabled from the action manager. An empty list is then rebuilt with blank placeholder
 * images whose Tag holds drawing info. For a list that already has items, the updater asks the
 * frame which items are stale, resets those in the image manager and then redraws them. A
 * placeholder's RequestSource event leads to the base class's deferred drawing. Subclasses adjust
 * the behaviour through the virtual hooks.
 */
using System.Collections;

using Talretec.Controls;
using Talretec.Controls.Core;
using Talretec.Controls.Widgets;

using System.Windows;
using System.Windows.Threading;

using HpdfAppModule;

namespace Hpdf.Updater
{
    abstract class HpdfListOwnerDrawUpdater : HpdfOwnerDrawUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            List targetList = widget as List;
            if (targetList == null)
                return;

            // OnInit runs before the current-frame check, so subclass setup happens on every
            // update of a List widget, even when no frame is current.
            OnInit(widget);

            HpdfFrame current = HpdfApp.Instance.Current;
            if (current == null)
            {
                return;
            }

            // This call may empty the list. When it does, the ItemsCount == 0 branch below
            // rebuilds every item.
            OnCheckItemCount(targetList);

            widget.IsEnabled = OnIsEnable();
            if( targetList.ItemsCount == 0 )
            {
                OnInitList(targetList);

                // The bound is re-read on every pass. For example, a count of 3 adds items 0, 1
                // and 2, each with a null image of ImageWidth by ImageHeight.
                for (int i = 0; i < OnGetItemCount(widget.Id); i++)
                {
                    Data data = new Data(null, null, null);

                    data.Image = Image.CreateNullImage( HpdfApp.ControlEngine, ImageWidth, ImageHeight );
                    // RequestSource later reads this Tag to find the group index and data to draw,
                    // so the Tag must be set before the handler is attached.
                    data.Image.Tag = new HpdfOwnerDrawingInfo(
                                                        OnGetGroupIndex(widget.Id),
                                                        data);

                    data.Image.RequestSource += Image_RequestSource;

                    targetList.AddItem(data);
                }
            }
            else
            {
                // itemIndex follows the position in ItemsSource and is advanced on both paths, so
                // it always matches the item being enumerated.
                int itemIndex = 0;
                // Positions to reset are gathered in this first loop and their images are replaced
                // in the second loop, after the image manager has been told about each of them.
                ArrayList resetItemIndexArray = new ArrayList();
                foreach (Data data in targetList.ItemsSource)
                {
                    int actionId = OnGetActionId();
                    int groupIndex = OnGetGroupIndex(widget.Id);

                    if (!current.IsResetOwnerDraw(actionId, groupIndex, itemIndex, ImageWidth, ImageHeight))
                    {
                        ++itemIndex;
                        continue;
                    }

                    resetItemIndexArray.Add(itemIndex);

                    HpdfApp.ControlEngine.ImageManager.ResetOwnerDraw(
                        actionId,
                        groupIndex,
                        itemIndex,
                        targetList.ItemsSource.GetAt(itemIndex),
                        new HpdfOwnerDrawingInfo(groupIndex, null),
                        ImageWidth,
                        ImageHeight,
                        Image_RequestSource);

                    ++itemIndex;

                    // Only an operation that is still pending is passed to
                    // Image.ResetDispatcherOperation, the same call the base class makes when an
                    // operation completes or aborts.
                    if (data.Image.DispatcherOperation != null &&
                        data.Image.DispatcherOperation.Status == DispatcherOperationStatus.Pending)
                    {
                        Image.ResetDispatcherOperation(data.Image);
                    }
                }

                foreach (int i in resetItemIndexArray)
                {
                    Data data = targetList.ItemsSource.GetAt(i);
                    if (data != null)
                    {
                        // When the clear option is true, the item gets a fresh blank image that
                        // waits for RequestSource. When it is false, the existing image is marked
                        // invalid and redrawn at once; IsValid being false is what makes the
                        // queued draw fetch a new bitmap.
                        if (IsOwnerDrawItemClear())
                        {
                            data.Image = Image.CreateNullImage( HpdfApp.ControlEngine, ImageWidth, ImageHeight );

                            data.Image.Tag = new HpdfOwnerDrawingInfo(
                                                        OnGetGroupIndex(widget.Id),
                                                        data);

                            data.Image.RequestSource += Image_RequestSource;
                        }
                        else
                        {
                            data.Image.IsValid = false;

                            data.Image.Tag = new HpdfOwnerDrawingInfo(
                                                        OnGetGroupIndex(widget.Id),
                                                        data);

                            ReOwnerDrawItem(data.Image.Tag as HpdfOwnerDrawingInfo);
                        }
                    }
                }
            }

            // Selection is applied last, after any rebuild. The value is -1 for IDC_Recent or when
            // there is no frame or no helper.
            targetList.SelectedIndex = OnGetSelectedIndex(widget.Id);
        }

        protected virtual void OnInit(Widget widget)
        {
        }

        protected virtual void OnCheckItemCount(List list)
        {
            HpdfFrame current = HpdfApp.Instance.Current;
            if (current == null) {
                return;
            }

            HpdfUIHelper helper = current.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            // IDC_Recent takes its count from OnGetRecentItemCount rather than from the UI helper,
            // and the list is not cleared on this path.
            if ( list.Id == "IDC_Recent" )
            {
                OnGetRecentItemCount();
                return;
            }
            else
            {
                helper.GetItemCount(ActionId, 0);
                // A size mismatch empties the list. For example, if 5 items are shown but 7 are
                // reported, OnUpdate then rebuilds all 7.
                if (list.ItemsCount != OnGetItemCount(list.Id))
                {
                    list.RemoveAll();
                }
            }
        }

        protected virtual void OnInitList(List list)
        {
            list.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns 0 when there is no frame or no helper, which leaves a list emptied by the count
        /// check with no items.
        /// </summary>
        protected virtual int OnGetItemCount(string id)
        {
            HpdfFrame current = HpdfApp.Instance.Current;
            if (current == null) {
                return 0;
            }


            HpdfUIHelper helper = current.GetUIHelper();
            if (helper == null)
            {
                return 0;
            }

            int itemCount = 0;
            if( id == "IDC_Recent" )
            {
                itemCount = OnGetRecentItemCount();
            }
            else
            {
                itemCount = helper.GetItemCount(ActionId, 0);
            }

            return itemCount;
        }

        protected virtual int OnGetRecentItemCount()
        {
            return 0;
        }

        /// <summary>
        /// The group index is 0 in this class. It is stored in every item's drawing info and passed
        /// to the frame when checking and drawing items.
        /// </summary>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual int OnGetSelectedIndex(string id)
        {
            HpdfFrame current = HpdfApp.Instance.Current;
            if (current == null)
            {
                return -1;
            }

            HpdfUIHelper helper = current.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }

            if (id == "IDC_Recent")
            {
                return -1;
            }
            else
            {
                return helper.GetSelectedItemIndex(ActionId, 0);
            }
        }

        /// <summary>
        /// Only the enabled flag from the action manager is used; the checked flag is read and then
        /// ignored.
        /// </summary>
        protected virtual bool OnIsEnable()
        {
            bool isCheck = false;
            bool isEnable = false;
            HpdfActionManager.GetInstance().UpdateAction(ActionId, ref isCheck, ref isEnable);

            return isEnable;
        }
    }
}
