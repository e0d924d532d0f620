/*
 * Opens the same conversion dialog as the file variant, but preset to PNG, for a single page of
 * the current document. The page index comes from the popup-menu selection or the marker's current
 * page. It becomes a one-page range for HpdfProperties.
 */
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Views;

using static Hpdf.PdfToX;
using Hpdf.Dialogs;
using Hpdf.Util;

namespace Hpdf.Actor
{
    class PdfCurPageToImageDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;

            if (frame == null)
                return false;

            // No dialog is shown and false is returned unless a frame exists and its document is
            // open.
            if (!frame.DocumentProxy.IsOpened())
                return false;

            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = Format.png;  

                string pageRange = string.Empty;

                // 페이지 한개를 대상으로 작업하기때문에 선택된지점을 Range로 바꾸어줌.
                int currIndex = frame.ViewProxy.GetSelectedPageByPopupMenu();
                // A value of -1 falls through to the marker's current page.
                if (currIndex != -1)
                {
                    // 컨트롤에서 선택된 페이지를 전달할 경우 해당 페이지로.
                    pageRange = HpdfRangeUtil.PageIndexesToRange(new List<int> { currIndex });
                }
                else
                {
                    // 선택이 아닌 현재 페이지지정일 경우. 마지막으로 선택된 페이지로.(워드의 마지막으로 선택된 페이지를 얻는 것과는 다르다.)
                    pageRange = HpdfRangeUtil.PageIndexesToRange(new List<int> { frame.MarkerProxy.GetCurrentPageIndex() });
                }

                // Built with PNG so the source entry matches the preset.
                HpdfProperties props = HpdfProperties.GetCurrentDocProperties(pageRange, dlg.DefaultFormat);

                // A null result leaves the source list empty.
                if (props != null)
                    dlg.SourcePropertiesList.Add(props);

                dlg.ShowDialog();
            }
            
            // True is returned however the dialog was closed.
            return true;
        }
    }
}
