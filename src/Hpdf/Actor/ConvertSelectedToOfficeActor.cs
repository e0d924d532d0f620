/*
 * Opens the batch conversion dialog with DOCX preselected for the pages currently selected among
 * the active frame's thumbnails. It reports false when there is no frame or nothing is selected.
 */
using Hpdf.Dialogs;
using System;
using System.Collections.Generic;

namespace Hpdf.Actor
{
    /// <summary>
    /// 선택된 페이지를 개별 오피스 문서로 변환
    /// </summary>
    class ConvertSelectedToOfficeActor : Talretec.Controls.IActor
    {
        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;
            Talretec.Controls.Widgets.List selectedPageList = frame.ThumbnailView.ThumbnailList;
            // The checks short-circuit in order, so ItemsCount and SelectedIndexes are read only
            // after the list is known to be non-null.
            if (selectedPageList == null ||
                selectedPageList.ItemsCount == 0 ||
                selectedPageList.SelectedIndexes.Count == 0) return false;

            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.docx;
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
