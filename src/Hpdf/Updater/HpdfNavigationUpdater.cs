/*
 * Updaters that refresh page-navigation and zoom widgets from the current frame whenever the
 * update framework calls OnUpdate. Each one does nothing when there is no current HpdfFrame. Each
 * enables its widget only while the frame's document is open. The four page buttons also swap
 * between a normal and a hover image as the mouse enters and leaves. The edit, label and zoom
 * button show the current page, the page total and the zoom percentage, and they are blanked or
 * reset when no document is open.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Actions;
using Talretec.Controls.Commands;
using Talretec.Controls.Widgets;

using Talretec.Controls.Manager;
using Talretec.Controls.Native;

using Hpdf.Manager;
using Hpdf.Util;

namespace Hpdf.Updater
{
    /// <summary>
    /// Ties the previous-page button's enabled state to the open document and wires its hover
    /// images.
    /// </summary>
    class GotoPrevPageUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            // Assumes the widget is a View; the cast throws InvalidCastException otherwise.
            if (ahFrame.DocumentProxy.IsOpened())
                ((Talretec.Controls.Views.View)widget).IsEnabled = true;
            else
                ((Talretec.Controls.Views.View)widget).IsEnabled = false;

            Button wButton = widget as Button;
            if (wButton != null)
            {
                // OnUpdate runs repeatedly, so the handlers are removed before they are added.
                // Delegates for the same method and instance compare equal, so this keeps exactly
                // one subscription per native button.
                wButton.GetNativeImpl().MouseEnter -= new System.Windows.Input.MouseEventHandler(GotoPrevPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave -= new System.Windows.Input.MouseEventHandler(GotoPrevPageUpdater_MouseLeave);
                wButton.GetNativeImpl().MouseEnter += new System.Windows.Input.MouseEventHandler(GotoPrevPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave += new System.Windows.Input.MouseEventHandler(GotoPrevPageUpdater_MouseLeave);
            }
        }
        
        /// <summary>
        /// Restores the normal image when the pointer leaves; a sender that is not a ButtonImpl is
        /// ignored.
        /// </summary>
        private void GotoPrevPageUpdater_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_prev.png", ImageCategory.kNormal);
            }
        }

        /// <summary>
        /// Shows the hover image while the pointer is over the button.
        /// </summary>
        private void GotoPrevPageUpdater_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_prev_hover.png", ImageCategory.kNormal);
            }
        }
    }

    /// <summary>
    /// Same pattern as GotoPrevPageUpdater, using the next-page images.
    /// </summary>
    class GotoNextPageUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            if (ahFrame.DocumentProxy.IsOpened())
                ((Talretec.Controls.Views.View)widget).IsEnabled = true;
            else
                ((Talretec.Controls.Views.View)widget).IsEnabled = false;

            Button wButton = widget as Button;
            if (wButton != null)
            {
                // Remove-then-add keeps a single subscription across repeated updates.
                wButton.GetNativeImpl().MouseEnter -= new System.Windows.Input.MouseEventHandler(GotoNextPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave -= new System.Windows.Input.MouseEventHandler(GotoNextPageUpdater_MouseLeave);
                wButton.GetNativeImpl().MouseEnter += new System.Windows.Input.MouseEventHandler(GotoNextPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave += new System.Windows.Input.MouseEventHandler(GotoNextPageUpdater_MouseLeave);
            }
        }

        private void GotoNextPageUpdater_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_next.png", ImageCategory.kNormal);
            }
        }

        private void GotoNextPageUpdater_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_next_hover.png", ImageCategory.kNormal);
            }
        }
    }

    /// <summary>
    /// Same pattern, using the first-page images.
    /// </summary>
    class GotoFirstPageUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            if (ahFrame.DocumentProxy.IsOpened())
                ((Talretec.Controls.Views.View)widget).IsEnabled = true;
            else
                ((Talretec.Controls.Views.View)widget).IsEnabled = false;

            Button wButton = widget as Button;
            if (wButton != null)
            {
                wButton.GetNativeImpl().MouseEnter -= new System.Windows.Input.MouseEventHandler(GotoFirstPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave -= new System.Windows.Input.MouseEventHandler(GotoFirstPageUpdater_MouseLeave);
                wButton.GetNativeImpl().MouseEnter += new System.Windows.Input.MouseEventHandler(GotoFirstPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave += new System.Windows.Input.MouseEventHandler(GotoFirstPageUpdater_MouseLeave);
            }
        }

        private void GotoFirstPageUpdater_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_first.png", ImageCategory.kNormal);
            }
        }

        private void GotoFirstPageUpdater_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_first_hover.png", ImageCategory.kNormal);
            }
        }
    }

    /// <summary>
    /// Same pattern, using the last-page images.
    /// </summary>
    class GotoEndPageUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            if (ahFrame.DocumentProxy.IsOpened())
                ((Talretec.Controls.Views.View)widget).IsEnabled = true;
            else
                ((Talretec.Controls.Views.View)widget).IsEnabled = false;

            Button wButton = widget as Button;
            if (wButton != null)
            {
                wButton.GetNativeImpl().MouseEnter -= new System.Windows.Input.MouseEventHandler(GotoEndPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave -= new System.Windows.Input.MouseEventHandler(GotoEndPageUpdater_MouseLeave);
                wButton.GetNativeImpl().MouseEnter += new System.Windows.Input.MouseEventHandler(GotoEndPageUpdater_MouseEnter);
                wButton.GetNativeImpl().MouseLeave += new System.Windows.Input.MouseEventHandler(GotoEndPageUpdater_MouseLeave);
            }
        }

        private void GotoEndPageUpdater_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_end.png", ImageCategory.kNormal);
            }
        }

        private void GotoEndPageUpdater_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Talretec.Controls.Native.ButtonImpl wButton = sender as Talretec.Controls.Native.ButtonImpl;
            if (wButton != null)
            {
                wButton.Image = HpdfApp.ImageManager.GetImage("page_end_hover.png", ImageCategory.kNormal);
            }
        }
    }

    /// <summary>
    /// Keeps the page-number edit in step with the document's current page.
    /// </summary>
    class CurrentPageEditUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            Edit wEdit = widget as Edit;
            if (wEdit == null)
                return;
    
            if (ahFrame.DocumentProxy.IsOpened())
            {
                // While the edit has keyboard focus, its text and enabled state are left alone so
                // a page number being typed is not overwritten.
                if (wEdit.GetNativeImpl().IsKeyboardFocusWithin)
                    return;

                wEdit.IsEnabled = true;
                // The marker index is zero-based: index 4 is shown as 5.
                int curPage = ahFrame.MarkerProxy.GetCurrentPageIndex() + 1;

                try
                {
                    // An exception while setting the text is swallowed, leaving the previous value
                    // in place.
                    wEdit.Text = string.Format("{0}", curPage);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Without a document the edit is disabled and emptied.
                wEdit.IsEnabled = false;
                wEdit.Text = "";
            }
        }

    }

    class TotalPageButtonUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;
            
            Label wLabel = widget as Label;
            if (wLabel == null)
                return;

            if (ahFrame.DocumentProxy.IsOpened())
            {
                wLabel.IsEnabled = true;
                // A total of 12 is shown as "/ 12"; without a document the caption is emptied.
                int totalPage = ahFrame.DocumentProxy.GetTotalPageCount();
                try
                {
                    wLabel.Caption = string.Format("/ {0}", totalPage);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                wLabel.IsEnabled = false;
                wLabel.Caption = "";
            }
        }
    }

    class StatusBarZoomSliderUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            Slider wSlider = widget as Slider;
            if (wSlider == null)
                return;

            if (ahFrame.DocumentProxy.IsOpened())
                wSlider.IsEnabled = true;
            else
                wSlider.IsEnabled = false;

            // The slider follows the zoom size even when no document is open.
            wSlider.Cur = (double)ahFrame.ViewProxy.GetZoomSize();
        }
    }

    class StatusBarZoomDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame ahFrame = HpdfApp.Instance.Current;
            if (ahFrame == null)
                return;

            Button wButton = widget as Button;
            if (wButton == null)
                return;

            if (ahFrame.DocumentProxy.IsOpened())
            {
                wButton.IsEnabled = true;

                // A zoom of 150 is shown as "150 %".
                int zoom = ahFrame.ViewProxy.GetZoomSize();
                try
                {
                    wButton.Caption = string.Format("{0} %", zoom);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                wButton.IsEnabled = false;
                // Without a document the caption falls back to the IDS_ZoomDlg resource string.
                wButton.Caption = HpdfApp.StringManager.GetString("IDS_ZoomDlg");
            }
        }

    }
}
