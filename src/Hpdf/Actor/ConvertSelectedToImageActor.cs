/*
 * Opens the batch conversion dialog preset to PNG for the pages selected in the active frame's
 * thumbnail list. It returns false with no dialog when there is no frame, no list, an empty list
 * or no selection.
 */
using System;
using System.Collections.Generic;

namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Hpdf.Dialogs;

    class ConvertSelectedToImageActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;
            Talretec.Controls.Widgets.List selectedPageList = frame.ThumbnailView.ThumbnailList;
            if (selectedPageList == null ||
                selectedPageList.ItemsCount == 0 ||
                selectedPageList.SelectedIndexes.Count == 0) return false;

            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.png;
                // The List constructor copies the selected indexes, so the dialog keeps this
                // snapshot even if the thumbnail selection changes later.
                dlg.PageIndexesList = new List<int>(selectedPageList.SelectedIndexes);
                dlg.ShowDialog();
            }

            return true;
        }
        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
