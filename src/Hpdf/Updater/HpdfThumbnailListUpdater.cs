/*
 * Keeps a list widget of page thumbnails in step with the current document, drawing pages lazily
 * and limiting cached renders to pages around the visible ones. An empty list gets one invalid
 * placeholder per page, and a placeholder's RequestSource event leads to ReOwnerDrawItem. That
 * method queues an idle-priority dispatcher job. The job renders the page at the view's maximum
 * item size through OnGetDrawItem, caches that render in ThumbnailCache by page index, and shows a
 * copy scaled by ResizeSource to the current item size. Later updates redraw or rescale items near
 * the visible pages, and reset items more than 50 pages away, freeing their cached renders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using HpdfAppModule;
using Hpdf.Updater;
using Hpdf.View;

namespace Hpdf.Updater
{
    /// <summary>
    /// ImageWidth and ImageHeight are set from the view's ItemSize on each update, and every list
    /// image is created or scaled to that size, while cached renders stay at ItemMaxSize.
    /// </summary>
    class HpdfThumbnailListUpdater : HpdfListOwnerDrawUpdater
    {
        /// <summary>
        /// Does nothing unless the widget is a List and the current frame has a ThumbnailView. The
        /// INIT flag also resets the view's cache and lists before the items are reconciled, and
        /// the selection is re-synced only for INIT and UPDATE.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            List list = widget as List;
            if (list == null)
            {
                return;
            }

            OnInit(widget);

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.ThumbnailView == null)
            {
                return;
            }

            // Thumbnails are square: both sides take the view's ItemSize, which every image
            // created or rescaled below uses.
            ImageWidth = frame.ThumbnailView.ItemSize;
            ImageHeight = frame.ThumbnailView.ItemSize;

            // This runs before the loops below read ThumbnailCache, so on INIT they see the cache
            // in its reset state.
            if (flag == (int)HpdfUpdateContext.INIT)
            {
                frame.ThumbnailView.Reset();
                frame.ThumbnailView.InitializeThumbnailCache();
                frame.ThumbnailView.ClearThumbnailDisposableList();
            }

            OnCheckItemCount(list);

            list.IsEnabled = OnIsEnable();

            // An empty list gets one placeholder per page; OnGetItemCount gives 0 when no document
            // is open, so no items are added then.
            if (list.ItemsCount == 0)
            {
                OnInitList(list);

                for (int i = 0; i < OnGetItemCount(list.Id); ++i)
                {
                    // Placeholders are invalid images of the current size, and their RequestSource
                    // handler starts the real render only when the control asks for a source, so
                    // no page is drawn in this loop.
                    Data data = new Data(null, null, null);
                    data.Image = Image.CreateNullImage(HpdfApp.ControlEngine, ImageWidth, ImageHeight);
                    data.Image.Tag = new HpdfOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                    data.Image.IsValid = false;
                    data.Image.RequestSource += Image_RequestSource;
                    list.AddItem(data);
                }
            }
            else
            {
                ArrayList updateList = new ArrayList();
                // bZoom is true when ItemSize no longer matches the height of the image at the
                // first visible page, meaning the thumbnail size changed since those images were
                // made; the window refreshed first then widens by 5 pages on each side.
                bool bZoom = (ImageHeight != list.GetItemAt(Math.Max(0, HpdfThumbnailView.CurrentVisiblePage.start)).Image.Height);
                int range = 0;
                if (bZoom)
                {
                    range = 5;
                }

                // Example: visible pages 10 to 14 after a size change give start 5 and end 19, and
                // without a change the window is 10 to 14; both ends are clamped to the list's
                // bounds.
                int start = Math.Max(0, HpdfThumbnailView.CurrentVisiblePage.start - range);
                int end = Math.Min(list.ItemsSource.Count - 1, HpdfThumbnailView.CurrentVisiblePage.end + range);

                // Queues in-window items that are invalid or have the wrong size; every other item
                // with a render still pending in the dispatcher has it reset, so idle work goes to
                // pages near the view.
                for (int index = 0; index < list.ItemsSource.Count; ++index)
                {
                    Data data = list.ItemsSource.GetAt(index);
                    bool bInRange = (index >= start && index <= end);
                    if (bInRange)
                    {
                        if (!data.Image.IsValid || bZoom)
                        {
                            updateList.Add(index);
                            continue;
                        }
                    }

                    if (data.Image.DispatcherOperation != null)
                    {
                        if (data.Image.DispatcherOperation.Status == DispatcherOperationStatus.Pending)
                        {
                            Image.ResetDispatcherOperation(data.Image);
                        }
                    }
                }

                // A band of 50 pages each side of the visible pages is kept; for visible pages 10
                // to 14 it runs from 0 to 64, clamped to the last item. Its invalid or resized
                // items are queued after the window's items, so pages nearest the view are queued
                // for drawing first.
                int startRange = Math.Max(0, HpdfThumbnailView.CurrentVisiblePage.start - 50); 
                int endRange = Math.Min(list.ItemsSource.Count - 1, HpdfThumbnailView.CurrentVisiblePage.end + 50);
                for (int index = startRange; index <= endRange; ++index)
                {
                    Data data = list.ItemsSource.GetAt(index);
                    bool bInRange = (index >= start && index <= end);
                    if (!bInRange)
                    {
                        if (!data.Image.IsValid || bZoom)
                        {
                            updateList.Add(index);
                        }
                    }
                }

                foreach (int index in updateList)
                {
                    Data data = list.ItemsSource.GetAt(index);
                    if (data != null)
                    {
                        // IsOwnerDrawItemClear is false in this class, so the else branch is the
                        // one taken; the first branch would give every queued item a fresh
                        // placeholder.
                        if (IsOwnerDrawItemClear())
                        {
                            data.Image = Image.CreateNullImage(HpdfApp.ControlEngine, ImageWidth, ImageHeight);
                            data.Image.Tag = new HpdfOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                            data.Image.RequestSource += Image_RequestSource;
                        }
                        else
                        {
                            // After a size change, queued items within range of the window (start
                            // 5 and end 19 widen to 0 to 24 in the example) are rescaled from
                            // their cached full-size render without drawing the page again; items
                            // with no cached render are redrawn, and queued items further out
                            // become invalid placeholders that redraw on request.
                            if (bZoom)
                            {
                                if (index >= start - range && index <= end + range)
                                {
                                    Image image = null;
                                    try
                                    {
                                        frame.ThumbnailView.ThumbnailCache.TryGetValue(index, out image);
                                    }
                                    catch (Exception e)
                                    {
                                        image = null;
                                    }

                                    if (image != null)
                                    {
                                        BitmapSource bs = ResizeSource(image.Source, ImageWidth, ImageHeight);
                                        if (bs != null)
                                        {
                                            if (data.Image != null)
                                            {
                                                data.Image.Dispose();
                                                data.Image = null;
                                            }
                                            // The replacement has the new size and is marked
                                            // valid, so later updates skip it until the size
                                            // changes again.
                                            data.Image = new Image(HpdfApp.ControlEngine, bs);
                                            data.Image.IsValid = true;
                                        }
                                    }
                                    else
                                    {
                                        // A fresh tag binds the item's current Data before the
                                        // render is queued; ReOwnerDrawItem returns at once if a
                                        // render for this image is already pending.
                                        data.Image.Tag = new HpdfOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                                        ReOwnerDrawItem(data.Image.Tag as HpdfOwnerDrawingInfo);
                                    }
                                }
                                else
                                {
                                    data.Image.Dispose();
                                    data.Image = Image.CreateNullImage(HpdfApp.ControlEngine, ImageWidth, ImageHeight);
                                    data.Image.Tag = new HpdfOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                                    data.Image.IsValid = false;
                                    data.Image.RequestSource += Image_RequestSource;
                                }
                            }
                            else if (!data.Image.IsValid)
                            {
                                data.Image.Tag = new HpdfOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                                ReOwnerDrawItem(data.Image.Tag as HpdfOwnerDrawingInfo);
                            }
                        }
                    }
                }

                // Items outside the 50-page band drop their image for an invalid placeholder and
                // have their cached render disposed and removed, so each update trims the cache to
                // the band; scrolling back to them redraws through RequestSource.
                for(int index = 0; index <= list.ItemsSource.Count - 1; ++index)
                {
                    if (index < startRange || index > endRange)
                    {
                        Data data = list.ItemsSource.GetAt(index);

                        data.Image.Dispose();
                        data.Image = null;

                        data.Image = Image.CreateNullImage(HpdfApp.ControlEngine, ImageWidth, ImageHeight);
                        data.Image.Tag = new HpdfOwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                        data.Image.IsValid = false;
                        data.Image.RequestSource += Image_RequestSource;

                        Image image = null;
                        try
                        {
                            frame.ThumbnailView.ThumbnailCache.TryGetValue(index, out image);
                        }
                        catch (Exception e)
                        {
                            image = null;
                        }

                        if (image != null)
                        {
                            image.Dispose();
                            image = null;

                            frame.ThumbnailView.ThumbnailCache.Remove(index);
                        }
                    }
                }
            }
            // The list selection follows the document's current page, or -1 when no document is
            // open.
            if (flag == (int)HpdfUpdateContext.INIT || flag == (int)HpdfUpdateContext.UPDATE)
            {
                list.SelectedIndex = OnGetSelectedIndex(list.Id);
            }
        }

        /// <summary>
        /// Raised by a placeholder image when the list needs its content; the image's Tag, set when
        /// the placeholder was made, carries the group and the item's Data that the render uses.
        /// </summary>
        protected override void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            Image image = sender as Image;
            if (image == null || image.Tag == null)
            {
                return;
            }

            OwnerDrawingInfo info = (HpdfOwnerDrawingInfo)image.Tag;
            if (info == null)
            {
                return;
            }

            ReOwnerDrawItem(info);
        }

        /// <summary>
        /// Schedules a render of one item on the UI dispatcher at GetDispatcherPriority, at most
        /// one per image at a time. The pending operation is stored on the image so OnUpdate can
        /// reset it when the item scrolls away, and the Aborted and Completed handlers clear it so
        /// the item can be queued again.
        /// </summary>
        protected override void ReOwnerDrawItem(OwnerDrawingInfo info)
        {
            if (info.Data.Image.DispatcherOperation != null)
            {
                return;
            }


            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // Frame and item are checked again here because the job runs at idle time,
                    // after the point where it was queued.
                    HpdfFrame frame = HpdfApp.Instance.Current;
                    if (frame == null)
                    {
                        return;
                    }
                    if (info == null || info.Data == null)
                    {
                        return;
                    }
                    // Only invalid images are redrawn; a valid image just has its caption
                    // refreshed below.
                    if ((info.Data.Image != null) && (!info.Data.Image.IsValid))
                    {
                        Image image = null;
                        try
                        {
                            frame.ThumbnailView.ThumbnailCache.TryGetValue(info.Data.DataSourceIndex, out image);
                        }
                        catch (Exception e)
                        {
                            image = null;
                        }

                        // On a cache miss the page is drawn square at ItemMaxSize, or 150 pixels
                        // if that lookup throws, and cached at that size so a later size change
                        // can rescale it instead of drawing the page again.
                        if (image == null)
                        {
                            int nSize = 150;
                            try
                            {
                                nSize = HpdfApp.Instance.Current.MainViewLayout.ThumbnailView.ItemMaxSize;
                            }
                            catch (Exception e)
                            { }

                            System.IntPtr hbitmap = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex,
                                                                                            nSize, nSize);

                            // A zero handle means nothing was drawn, and the item then ends up as
                            // an invalid placeholder below.
                            if (hbitmap != IntPtr.Zero)
                            {
                                image = Image.CreateFromHBitmap(HpdfApp.ControlEngine, hbitmap);
                                if (frame.ThumbnailView != null && frame.ThumbnailView.ThumbnailCache != null)
                                {
                                    frame.ThumbnailView.ThumbnailCache.Add(info.Data.DataSourceIndex, image);
                                }
                            }

                        }

                        // The render is scaled to the current ImageWidth by ImageHeight; if
                        // scaling fails, the item is reset to an invalid placeholder.
                        if (image != null)
                        {
                            BitmapSource bi = ResizeSource(image.Source, ImageWidth, ImageHeight);

                            if (bi != null)
                            {
                                if (info.Data.Image != null)
                                {
                                    info.Data.Image.Dispose();
                                    info.Data.Image = null;
                                }

                                info.Data.Image = new Image(HpdfApp.ControlEngine, bi);
                                info.Data.Image.IsValid = true;
                            }
                            else
                            {
                                info.Data.Image.Dispose();
                                info.Data.Image = Image.CreateNullImage(HpdfApp.ControlEngine, ImageWidth, ImageHeight);
                                info.Data.Image.IsValid = false;
                            }
                        }
                        else
                        {
                            info.Data.Image.Dispose();
                            info.Data.Image = Image.CreateNullImage(HpdfApp.ControlEngine, ImageWidth, ImageHeight);
                            info.Data.Image.IsValid = false;
                        }
                    }


                    // The caption is refreshed whether or not the image was redrawn, and left
                    // unchanged when none is returned.
                    string sCaption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                    if(sCaption != null)
                        info.Data.Caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);

                    frame.ThumbnailView.RemoveThumbnailDisposableList(info.Data.DataSourceIndex);
                }),
                this.GetDispatcherPriority(),
                null);

            // Both handlers reset the operation on whichever image the item holds when they fire,
            // which after a successful render is the new scaled image.
            info.Data.Image.DispatcherOperation.Aborted += (object obj, EventArgs args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };

            info.Data.Image.DispatcherOperation.Completed += (object obj, EventArgs args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        // Draw Item
        protected virtual System.IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int itemWidth, int itemHeight)
        {
            // Returns a native bitmap handle for one page drawn by the frame for this updater's
            // action id, or IntPtr.Zero when no frame is current.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return IntPtr.Zero;
            }

            return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, itemWidth, itemHeight);
        }

        protected override DispatcherPriority GetDispatcherPriority()
        {
            // ApplicationIdle ranks below input and rendering in the WPF dispatcher, so queued
            // thumbnail renders run only after that work is done.
            return DispatcherPriority.ApplicationIdle;
        }

        protected override bool IsOwnerDrawItemClear()
        {
            // Returning false keeps existing thumbnails during an update: OnUpdate re-tags and
            // redraws queued items instead of swapping in fresh placeholders.
            return false;
        }

        protected override void OnInitList(List list)
        {
            base.OnInitList(list);
        }

        protected override int OnGetItemCount(string id)
        {
            // The page count is 0 when there is no frame, no UI helper or no opened document,
            // which leaves the list empty.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return 0;
            }
            HpdfAppModule.HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return 0;
            }
            if (!frame.DocumentProxy.IsOpened())
            {
                return 0;
            }
            return frame.DocumentProxy.GetTotalPageCount();
        }

        protected override int OnGetGroupIndex(string id)
        {
            // All thumbnails belong to one group, index 0, which every drawing info and render
            // request carries.
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // -1 when there is no frame or no opened document, which leaves the list with no
            // selection.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            if (!frame.DocumentProxy.IsOpened())
            {
                return -1;
            }
            return frame.MarkerProxy.GetCurrentPageIndex();
        }

        /// <summary>
        /// Converts a WPF bitmap to a GDI+ one by encoding it as BMP into memory and decoding that.
        /// The decoded bitmap is copied into a new Bitmap because a GDI+ bitmap built from a stream
        /// needs that stream to stay open, and the copy lets the stream be disposed. Any exception
        /// yields null.
        /// </summary>
        private System.Drawing.Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            System.Drawing.Bitmap bitmap = null;
            try
            {
                using (MemoryStream outStream = new MemoryStream())
                {
                    BitmapEncoder enc = new BmpBitmapEncoder();
                    enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                    enc.Save(outStream);
                    using (System.Drawing.Bitmap streamBitmap = new System.Drawing.Bitmap(outStream))
                    {
                        bitmap = new System.Drawing.Bitmap(streamBitmap);
                    }
                }
            }
            catch (Exception e)
            {
                bitmap = null;
            }
            return bitmap;
        }

        /// <summary>
        /// Scales the source to exactly width by height, stretching it without keeping its aspect
        /// ratio, and returns null if any step fails. Drawing goes through GDI+ and the result
        /// comes back through an HBITMAP; the handle from GetHbitmap is a GDI object, so it is
        /// freed in finally once the BitmapSource has been built from it.
        /// </summary>
        public BitmapSource ResizeSource(BitmapSource source, int width, int height)
        {
            BitmapSource bi = null;
            using (System.Drawing.Image image = BitmapFromSource(source))
            {
                if (image == null)
                {
                    return null;
                }
                using (System.Drawing.Bitmap result = new System.Drawing.Bitmap(width, height))
                {
                    if (result == null)
                    {
                        return null;
                    }
                    try
                    {
                        // The result takes the decoded bitmap's resolution, so the scaled image
                        // keeps its DPI.
                        result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    }
                    catch (Exception e)
                    {
                        return null;
                    }

                    using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(result))
                    {
                        graphic.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                        graphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                        graphic.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;

                        using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
                        {
                            var rect = new System.Drawing.Rectangle(0, 0, width, height);
                            // TileFlipXY mirrors the source past its edges, so bicubic sampling at
                            // the border blends with real pixels instead of transparent ones and
                            // no faint frame appears.
                            attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);

                            try
                            {
                                graphic.DrawImage(image, rect, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
                            }
                            catch (ArgumentNullException e)
                            {
                                return null;
                            }
                        }
                    }

                    IntPtr intPtr = System.IntPtr.Zero;
                    try
                    {
                        intPtr = result.GetHbitmap();
                        bi = Imaging.CreateBitmapSourceFromHBitmap(intPtr, System.IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                    catch (Exception e)
                    {
                        bi = null;
                    }
                    finally
                    {
                        NativeMethods.DeleteObject(intPtr);
                    }
                }
            }

            return bi;
        }


    }
}
