/*
 * Base for updaters whose widgets show images drawn by the current frame. Each item's Image
 * carries an HpdfOwnerDrawingInfo in its Tag. When the image raises RequestSource, that info goes
 * to ReOwnerDrawItem, which queues at most one draw per image on the application dispatcher. The
 * queued draw fetches a bitmap only if the image is marked invalid, then registers the data with
 * the image manager and refreshes the caption. ImageWidth and ImageHeight set the bitmap size and
 * are not assigned in this class.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Core;
using Talretec.Controls.Widgets;

using System.Windows;
using System.Windows.Threading;

using HpdfAppModule;

namespace Hpdf.Updater
{
    abstract class HpdfOwnerDrawUpdater : HpdfUpdater
    {
        public class HpdfOwnerDrawingInfo : OwnerDrawingInfo
        {
            public HpdfOwnerDrawingInfo(int groupIndex, Data data) :
                base(groupIndex, data)
            { }
        }

        protected int ImageWidth { get; set; }
        protected int ImageHeight { get; set; }

        /// <summary>
        /// Empty in this base; derived updaters such as the list updater provide the update logic.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        protected virtual int OnGetActionId()
        {
            return ActionId;
        }

        protected virtual DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.Background;
        }

        /// <summary>
        /// True means a reset item receives a fresh blank image. False means its existing image is
        /// marked invalid and redrawn in place.
        /// </summary>
        protected virtual bool IsOwnerDrawItemClear()
        {
            return true;
        }

        protected virtual void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            Image owner = sender as Image;
            if( owner == null || owner.Tag == null )
            {
                return;
            }

            // Tag must hold an HpdfOwnerDrawingInfo here, because a direct cast is used rather
            // than 'as'.
            HpdfOwnerDrawingInfo info = (HpdfOwnerDrawingInfo)owner.Tag;
            if( info == null )
            {
                return;
            }

            ReOwnerDrawItem(info);
        }

        protected virtual void ReOwnerDrawItem(OwnerDrawingInfo info)
        {
            // A non-null operation means a draw is already queued for this image, so a second
            // request is dropped until the Completed or Aborted handler resets it.
            if (info.Data.Image.DispatcherOperation != null)
            {
                return;
            }

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(
                (Action)(delegate ()
                {
                    if (info == null || info.Data == null)
                        return;

                    // A valid image is kept and only re-registered and re-captioned. An invalid
                    // image is replaced by the bitmap from OnGetDrawItem, unless that call returns
                    // IntPtr.Zero.
                    if (info.Data.Image != null && !info.Data.Image.IsValid)
                    {
                        IntPtr hBitmap = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex);
                        if (hBitmap != IntPtr.Zero)
                        {
                            info.Data.Image = Image.CreateFromHBitmap(HpdfApp.ControlEngine, hBitmap);
                        }
                    }

                    HpdfApp.ControlEngine.ImageManager.AddOwnerDraw(
                        OnGetActionId(),
                        info.GroupIndex,
                        info.Data.DataSourceIndex,
                        info.Data);

                    string caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                    if (caption != null)
                    {
                        info.Data.Caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                    }
                }),
                GetDispatcherPriority(),
                null);

            // Whether the draw completes or aborts, the image is passed to
            // Image.ResetDispatcherOperation, so both outcomes follow the same reset path.
            info.Data.Image.DispatcherOperation.Aborted += delegate (object obj, EventArgs args)
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };

            info.Data.Image.DispatcherOperation.Completed += delegate (object obj, EventArgs args)
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        /// <summary>
        /// Returns IntPtr.Zero when there is no current frame; otherwise the frame draws the item
        /// at ImageWidth by ImageHeight.
        /// </summary>
        protected virtual IntPtr OnGetDrawItem(int groupIndex, int itemIndex)
        {
            HpdfFrame current = HpdfApp.Instance.Current;
            if( current == null )
            {
                return IntPtr.Zero;
            }


            return current.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight);
        }

        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            HpdfFrame current = HpdfApp.Instance.Current;
            if (current == null)
            {
                return null;
            }

            return current.GetOwnerDrawItemCaption(OnGetActionId(), groupIndex, itemIndex);
        }
    }
}
