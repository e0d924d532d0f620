/*
 * Opens the batch conversion dialog with DOCX preselected for one page of the active document. It
 * requires an active frame whose document is open, builds a one-item page list from the popup-menu
 * page or the current page, and shows the dialog.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;

namespace Hpdf.Actor
{
    using Hpdf.Dialogs;

    class ConvertCurrentPageToOfficeActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;
            if (false == frame.DocumentProxy.IsOpened()) return false;

            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.docx;
                int pageIndex = frame.ViewProxy.GetSelectedPageByPopupMenu();

                // GetSelectedPageByPopupMenu reports that no page was picked with -1, which falls
                // back to the current page index.
                if (pageIndex != -1)
                    dlg.PageIndexesList = new System.Collections.Generic.List<int>() { pageIndex };
                else
                    dlg.PageIndexesList = new System.Collections.Generic.List<int>() { frame.MarkerProxy.GetCurrentPageIndex() };
               
                dlg.ShowDialog();
            }



            // True is returned once the dialog closes, whatever the user did in it.
            return true;
        }

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
