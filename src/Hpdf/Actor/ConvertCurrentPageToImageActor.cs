/*
 * Opens the batch conversion dialog preset to PNG for one page of the active document. It returns
 * false without showing anything when there is no frame or the document is not open.
 */
using System;
using System.Collections.Generic;

namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Hpdf.Dialogs;

    class ConvertCurrentPageToImageActor : Talretec.Controls.IActor
    {
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;
            if (false == frame.DocumentProxy.IsOpened()) return false;


            using (HpdfToOfficeBatchDialog dlg = new HpdfToOfficeBatchDialog(HpdfApp.ControlEngine))
            {
                dlg.ConversionFormat = PdfToOffice.Define.Format.png;
                int pageIndex = frame.ViewProxy.GetSelectedPageByPopupMenu();

                // -1 means no page was picked from the popup menu. In that case the marker's
                // current page becomes the single page to convert.
                if (pageIndex != -1)
                    dlg.PageIndexesList = new System.Collections.Generic.List<int>() { pageIndex };
                else
                    dlg.PageIndexesList = new System.Collections.Generic.List<int>() { frame.MarkerProxy.GetCurrentPageIndex() };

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
