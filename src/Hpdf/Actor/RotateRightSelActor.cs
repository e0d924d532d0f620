/*
 * Rotates the pages selected in the thumbnail list a quarter turn clockwise. It then refreshes the
 * affected thumbnails and both views.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Talretec.Controls;
using Hpdf.Define;
using Talretec.Controls.ViewStyle;
using Microsoft.Win32;
using TalretecModule;
using TalretecUIModule;
using Hpdf.ProcessManager;
using Talretec.Controls.Setting;
using Talretec.Office.Dlg;
using Hpdf.Util;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
    class RotateRightSelActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs? args)
        {
            HpdfFrame? frame = HpdfApp.Instance.Current;
            // Fails without changing anything when no frame is current or its document is not
            // open.
            if (frame is null)
                return false;

            if (!frame.DocumentProxy.IsOpened())
            {
                return false;
            }

            var _selectedItems = frame.ThumbnailListCtrl.SelectedIndexes;
            frame.MarkerProxy.RotatePage(_selectedItems, (int)PageRotateState.ROTATE_CW_90);

            // Each rotated page's thumbnail is invalidated on its own before the frame and its
            // left view get their update calls.
            foreach (int iter in _selectedItems)
            {
                frame.ThumbnailView.Invalidate(iter);
            }

            frame.Update(-1);
            frame.UpdateLeftView(-1);

            return true;
        }
    }
}
