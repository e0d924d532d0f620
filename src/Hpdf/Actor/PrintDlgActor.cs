/*
 * Drives the print dialog for the current document. OnInit subscribes the dialog's events to
 * private handlers once. Most handlers re-resolve the selected printer by name through the printer
 * manager, keep it in the printer property, and write paper size, orientation, page counts or a
 * preview bitmap into the dialog's PreviewInfo and Set. Defaults pass through
 * PrintDlgParameterSetConvert, which maps the engine's PRINTINFO subset to flat dialog ids and
 * back, and OnGetDefault can replace the page range with PageRanges. IsValidCheckPageNumber checks
 * typed ranges, and PageIndexesToString builds range text for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using HpdfAppModule;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using TalretecOfficeModule;
using Hpdf.Dialogs;
using Talretec.Frame.Logger;
using Hpdf.ProcessManager;

namespace Hpdf.Actor
{
    /// <summary>
    /// this actor is used to print the whole file
    /// </summary>
    internal class PrintDlgActor : HpdfDlgActor
    {
        /// <summary>
        /// 获取当前表单应用的打印机。
        /// </summary>
        public HpdfPrinterProxy printer { get; private set; }
        /// <summary>
        /// When non-empty, OnGetDefault writes this text as a custom range. The selected-pages
        /// actor sets it in OnPreGetDefault.
        /// </summary>
        protected string PageRanges { get; set; }

        /// <summary>
        /// The dialog side of the converter uses set id 0 and the engine side this actor's SetId.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new PrintDlgParameterSetConvert(0, SetId);
        }

        protected override bool OnInit(HpdfCommand command)
        {
            // IsInit is read before base.OnInit runs, so it reflects the state before this call.
            var isInit = IsInit;
            if(base.OnInit(command) == false)
            {
                return false;
            }

            // Handlers are attached only when the actor was not yet initialized, so repeated
            // OnInit calls do not subscribe each handler twice and fire it more than once.
            if (isInit == false)
            {
                (Dlg as PrintDlg_Hpdf).ExecuteSetting += ExecuteSetting;
                (Dlg as PrintDlg_Hpdf).ExecutePrinterList += ExecutePrinterList;
                (Dlg as PrintDlg_Hpdf).GetPageSizeNLandscape += GetPageSizeNLandscape;
                (Dlg as PrintDlg_Hpdf).GetCurrentVisiblePageIndex += GetCurrentVisiblePageIndex;
                (Dlg as PrintDlg_Hpdf).GetTotalPage += GetTotalPage;
                (Dlg as PrintDlg_Hpdf).GetPreviewImage += GetPreviewImage;
                (Dlg as PrintDlg_Hpdf).SetPaperLandscape += SetPaperLandscape;
                (Dlg as PrintDlg_Hpdf).CheckPrintRange += CheckPrintRange;
                (Dlg as PrintDlg_Hpdf).GetDefaultDirection += GetDefaultDirection;
                (Dlg as PrintDlg_Hpdf).GetMaxCopies += GetMaxCopies;
            }

            return true;
        }


        /// <summary>
        /// Only forwards to the base here; the selected-pages actor overrides it to fill
        /// PageRanges, which OnGetDefault then reads.
        /// </summary>
        protected override void OnPreGetDefault(ref TalretecParameterSet set, Talretec.Controls.RunEventArgs args)
        {
            base.OnPreGetDefault(ref set, args);
        }

        /// <summary>
        /// Base defaults come first; a failure there returns false before any range is applied.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (!base.OnGetDefault(ref set))
            {
                return false;
            }
            // With no PageRanges the base defaults are kept unchanged and the call succeeds.
            if (PageRanges == null || PageRanges == "")
            {
                return true;
            }
            TalretecParameterSet printSet = null;
            if (set.ItemExist((int)ASCPROPERTY_ID.PRINTINFO))
            {
                printSet = set.GetItemSet((int)ASCPROPERTY_ID.PRINTINFO);
            }
            // If base defaults hold no PRINTINFO subset, the custom range cannot be placed and the
            // call fails, even though the base step succeeded.
            if (printSet == null)
            {
                return false;
            }
            // Setting the mode to PRM_BasedOnNone together with the custom range text selects the
            // given pages. The subset is then written back into the set with SetItemSet.
            printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_PAGE_RANGE_MODE, (int)ASC_TYPE.UINT32, (uint)PageRangeMode.PRM_BasedOnNone);
            printSet.SetString((int)ASCPROPERTY_ID.PRINT_CUSTOM_RANGE, PageRanges);
            set.SetItemSet((int)ASCPROPERTY_ID.PRINTINFO, printSet);
            return true;
        }

        private void ExecutePrinterList(object sender, RoutedEventArgs e)
        {
            // Refreshes the status of the printer named in the dialog. If no printer matches,
            // printer becomes null and the status shown is left as it was.
            printer = HpdfApp.Instance.CoreApp.GetPrinterManager().FindPrinter((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name);
            if(printer != null)
            {
                (Dlg as PrintDlg_Hpdf).SelectedPrinter.Status = (PrinterStatusFlag)printer.GetStatus();
            }
        }

        /// <summary>
        /// Opens the printer driver's property dialog, parented to the window handle carried by the
        /// event. It does nothing when no printer is selected or none matches the name.
        /// </summary>
        private void ExecuteSetting(object sender, PrintDlg_Hpdf.ExecuteSettingEventArgs e)
        {
            if (!string.IsNullOrEmpty((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name))
            {
                printer = HpdfApp.Instance.CoreApp.GetPrinterManager().FindPrinter((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name);
                if (printer != null)
                {
                    (Dlg as PrintDlg_Hpdf).SelectedPrinter.Status = (PrinterStatusFlag)printer.GetStatus();
                    // The printer's orientation is synced from the preview first; any value other
                    // than portrait counts as landscape.
                    if ((Dlg as PrintDlg_Hpdf).PreviewInfo.paperLandscape != PrintDlg_Hpdf.PaperLandscapeType.portrait)
                    {
                        printer.SetLandscape(true);
                    }
                    else
                    {
                        printer.SetLandscape(false);
                    }
                    printer.DoPrinterPropertyDlg(e.dlgHwnd);
                }
            }
        }

        /// <summary>
        /// 获取打印机纸张大小信息
        /// </summary>
        private void GetPageSizeNLandscape(object sender, RoutedEventArgs e)
        {
            // Each guard below returns and leaves PreviewInfo unchanged: no current frame, a
            // closed document, an empty printer name, or a name the printer manager cannot find.
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
            {
                return;
            }
            if (!info.DocumentProxy.IsOpened())
            {
                return;
            }
            if (string.IsNullOrEmpty((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name))
            {
                return;
            }
            printer = HpdfApp.Instance.CoreApp.GetPrinterManager().FindPrinter((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name);
            if (printer == null)
            {
                return;
            }

            // The printer's paper size is divided by ten with integer division, so 2159 becomes
            // 215 and the remainder is dropped. SetPaperLandscape and GetPreviewImage scale the
            // same way.
            int pageWidth = printer.GetCurPaperWidth() / 10;
            int pageHeight = printer.GetCurPaperHeight() / 10;

            // Orientation is taken from the printer only when the dialog's set carries the
            // landscape-for-preview item; otherwise PreviewInfo keeps its current orientation.
            if ((Dlg as PrintDlg_Hpdf).Set.ItemExist((int)ASCPROPERTY_ID.PAPER_LANDSCAPE_FOR_PRINTPREVIEW))
            {
                if (printer.IsLandscape())
                {
                    (Dlg as PrintDlg_Hpdf).PreviewInfo.paperLandscape = PrintDlg_Hpdf.PaperLandscapeType.landscape;
                }
                else
                {
                    (Dlg as PrintDlg_Hpdf).PreviewInfo.paperLandscape = PrintDlg_Hpdf.PaperLandscapeType.portrait;
                }
            }

            (Dlg as PrintDlg_Hpdf).PreviewInfo.pageWidth = pageWidth;
            (Dlg as PrintDlg_Hpdf).PreviewInfo.pageHeight = pageHeight;

            // The width and height items are written only if the set already holds them, so this
            // handler never adds items to the set, while PreviewInfo is updated regardless.
            if ((Dlg as PrintDlg_Hpdf).Set.ItemExist((int)ASCPROPERTY_ID.PAPER_WIDTH_FOR_PRINTPREVIEW))
            {
                (Dlg as PrintDlg_Hpdf).Set.SetUInt((int)ASCPROPERTY_ID.PAPER_WIDTH_FOR_PRINTPREVIEW, (int)ASC_TYPE.UINT32, (uint)pageWidth);
            }

            if ((Dlg as PrintDlg_Hpdf).Set.ItemExist((int)ASCPROPERTY_ID.PAPER_HEIGHT_FOR_PRINTPREVIEW))
            {
                (Dlg as PrintDlg_Hpdf).Set.SetUInt((int)ASCPROPERTY_ID.PAPER_HEIGHT_FOR_PRINTPREVIEW, (int)ASC_TYPE.UINT32, (uint)pageHeight);
            }
        }

        /// <summary>
        /// 获取当前页码
        /// </summary>
        private void GetCurrentVisiblePageIndex(object sender, RoutedEventArgs e)
        {
            // Stores the marker's current page index plus one, so index 0 is shown as page 1. With
            // no frame or no open document the value is left unchanged.
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
            {
                return;
            }
            if(!info.DocumentProxy.IsOpened())
            {
                return;
            }

            (Dlg as PrintDlg_Hpdf).PreviewInfo.currentVisiblePageIndex = info.MarkerProxy.GetCurrentPageIndex() + 1;
        }

        /// <summary>
        /// 获取文档的总页数
        /// </summary>
        private void GetTotalPage(object sender, RoutedEventArgs e)
        {
            // Both the preview's page count and the page-range helper's real page count get the
            // document's total, so range lookups in GetPreviewImage use the same bound.
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
            {
                return;
            }
            if (!info.DocumentProxy.IsOpened())
            {
                return;
            }

            (Dlg as PrintDlg_Hpdf).PreviewInfo.totalPageCount = info.DocumentProxy.GetTotalPageCount();
            (Dlg as PrintDlg_Hpdf).PreviewInfo.pageRanges.RealTotalPageCount = info.DocumentProxy.GetTotalPageCount();
        }

        /// <summary>
        /// 设置纸张方向
        /// </summary>
        private void SetPaperLandscape(object sender, RoutedEventArgs e)
        {
            // Applies the orientation chosen in the preview to the printer and to the preview
            // size, behind the same four guards as GetPageSizeNLandscape.
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
            {
                return;
            }
            if (!info.DocumentProxy.IsOpened())
            {
                return;
            }
            if (string.IsNullOrEmpty((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name))
            {
                return;
            }
            printer = HpdfApp.Instance.CoreApp.GetPrinterManager().FindPrinter((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name);
            if (printer == null)
            {
                return;
            }

            int PageWidth = printer.GetCurPaperWidth() / 10;
            int PageHeight = printer.GetCurPaperHeight() / 10;
            // In portrait the scaled printer size is used as it is; in landscape width and height
            // are swapped for the preview. For example, 2100 by 2970 gives 210 wide and 297 high
            // in portrait, and 297 wide and 210 high in landscape.
            if ((Dlg as PrintDlg_Hpdf).PreviewInfo.paperLandscape == PrintDlg_Hpdf.PaperLandscapeType.portrait)
            {
                printer.SetLandscape(false);
                (Dlg as PrintDlg_Hpdf).PreviewInfo.pageWidth = PageWidth;
                (Dlg as PrintDlg_Hpdf).PreviewInfo.pageHeight = PageHeight;
            }
            else
            {
                printer.SetLandscape(true);
                (Dlg as PrintDlg_Hpdf).PreviewInfo.pageWidth = PageHeight;
                (Dlg as PrintDlg_Hpdf).PreviewInfo.pageHeight = PageWidth;
            }
            // In both orientations the set items receive the unswapped PageWidth and PageHeight,
            // and only when those items already exist.
            if ((Dlg as PrintDlg_Hpdf).Set.ItemExist((int)ASCPROPERTY_ID.PAPER_WIDTH_FOR_PRINTPREVIEW))
            {
                (Dlg as PrintDlg_Hpdf).Set.SetUInt((int)ASCPROPERTY_ID.PAPER_WIDTH_FOR_PRINTPREVIEW, (int)ASC_TYPE.UINT32, (uint)PageWidth);
            }
            if ((Dlg as PrintDlg_Hpdf).Set.ItemExist((int)ASCPROPERTY_ID.PAPER_HEIGHT_FOR_PRINTPREVIEW))
            {
                (Dlg as PrintDlg_Hpdf).Set.SetUInt((int)ASCPROPERTY_ID.PAPER_HEIGHT_FOR_PRINTPREVIEW, (int)ASC_TYPE.UINT32, (uint)PageHeight);
            }
        }

        /// <summary>
        /// 获取打印机默认纸张方向
        /// </summary>
        private void GetDefaultDirection(object sender, RoutedEventArgs e)
        {
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
            {
                return;
            }
            if (!info.DocumentProxy.IsOpened())
            {
                return;
            }

            // The marker's integer is cast straight to PaperLandscapeType with no range check.
            int defaultDirection = info.MarkerProxy.GetPrintPreviewDefaultDirection();
            (Dlg as PrintDlg_Hpdf).PreviewInfo.paperLandscape = (PrintDlg_Hpdf.PaperLandscapeType)defaultDirection;
        }

        /// <summary>
        /// 获取即将打印预览的图像对象。
        /// </summary>
        private void GetPreviewImage(object sender, RoutedEventArgs e)
        {
            HpdfFrame info = HpdfApp.Instance.Current;
            if (info == null)
            {
                return;
            }
            if (!info.DocumentProxy.IsOpened())
            {
                return;
            }
            if (string.IsNullOrEmpty((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name))
            {
                return;
            }
            printer = HpdfApp.Instance.CoreApp.GetPrinterManager().FindPrinter((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name);
            if (printer == null)
            {
                return;
            }
            // The preview is rendered at the printer's paper size scaled by ten and fitted into
            // the control's width and height from PreviewInfo.
            int PageWidth = printer.GetCurPaperWidth() / 10;
            int PageHeight = printer.GetCurPaperHeight() / 10;
            // currentPageIndex is mapped through pageRanges.GetRealPage to a page number, and that
            // number minus one is passed to GetPrintPreviewImage; a real page of 3 is passed as 2.
            int curPageIndex = (Dlg as PrintDlg_Hpdf).PreviewInfo.pageRanges.GetRealPage((Dlg as PrintDlg_Hpdf).PreviewInfo.currentPageIndex);
            int maxWidth = (Dlg as PrintDlg_Hpdf).PreviewInfo.controlWidth;
            int maxHeight = (Dlg as PrintDlg_Hpdf).PreviewInfo.controlHeight;
            bool landscape = false;
            bool fitPaper = (Dlg as PrintDlg_Hpdf).PreviewInfo.fitPaper;
            bool annotation = (Dlg as PrintDlg_Hpdf).PreviewInfo.annotation;
            // Any orientation other than portrait renders the preview as landscape.
            if ((Dlg as PrintDlg_Hpdf).PreviewInfo.paperLandscape != PrintDlg_Hpdf.PaperLandscapeType.portrait)
            {
                landscape = true;
            }
            //获取打印预览的图像句柄
            IntPtr hBitmap = info.MarkerProxy.GetPrintPreviewImage(curPageIndex - 1, annotation, fitPaper, landscape, PageWidth, PageHeight, maxWidth, maxHeight);
            // A zero handle, or an image that cannot be built from it, returns without assigning
            // PreviewImage, so the previously shown image stays.
            if (hBitmap == IntPtr.Zero)
            {
                return;
            }
            //从图像句柄构造对象
            Talretec.Controls.Image previewImage = Talretec.Controls.Image.CreateFromHBitmap(HpdfApp.ControlEngine, hBitmap);
            if (previewImage == null)
            {
                return;
            }
            //把对象赋值给控件
            (Dlg as PrintDlg_Hpdf).PreviewInfo.PreviewImage = previewImage;
        }

        /// <summary>
        /// 检验页面范围的有效性。
        /// </summary>
        private void CheckPrintRange(object sender, PrintDlg_Hpdf.CheckPrintRangeEventArgs e)
        {
            // An empty range leaves e.Result as the dialog set it. Otherwise the result is checked
            // against the total page count the dialog supplies in the event.
            if(!string.IsNullOrEmpty(e.Range))
            {
                e.Result = IsValidCheckPageNumber(e.Range, e.TotalPageCount);
            }
        }

        /// <summary>
        /// 获取指定打印机驱动支持的份数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetMaxCopies(object sender, PrintDlg_Hpdf.GetMaxCopiesEventArgs e)
        {
            // If no printer matches the selected name, e.maxCopies keeps whatever value the dialog
            // put there.
            printer = HpdfApp.Instance.CoreApp.GetPrinterManager().FindPrinter((Dlg as PrintDlg_Hpdf).SelectedPrinter.Name);
            if (printer == null)
            {
                return;
            }
            e.maxCopies = printer.GetMaxCopies();
        }

        /// <summary>
        /// 检测页码范围的有效性。
        /// </summary>
        /// <param name="pageRanges">页码范围。</param>
        /// <param name="totalPageCount">文档总页数。</param>
        /// <returns>当返回为<c>true</c>为有效。</returns>
        private bool IsValidCheckPageNumber(string pageRanges, int totalPageCount)
        {
            // Null and empty input are both invalid, though CheckPrintRange already skips empty
            // text.
            if (pageRanges == null)
            {
                return false;
            }

            if (pageRanges.Length == 0)
            {
                return false;
            }

            // Each comma-separated part is checked on its own, and the first bad part makes the
            // whole range invalid. With 10 pages, "1, 3-5" splits into "1" and " 3-5"; 1 is in
            // range, and "3-5" gives 3 and 5, both in range, so the result is true.
            var subPageRanges = pageRanges.Split(',');

            // An empty part, such as the one after the comma in "1,", fails uint.TryParse and
            // makes the result false.
            foreach (var s in subPageRanges)
            {
                // All whitespace inside a part is dropped, so " 3 - 5 " is read as "3-5"; this is
                // also why the ", " separator from PageIndexesToString is accepted.
                var subRanges = string.Join("", s.Where(c => !char.IsWhiteSpace(c)));

                int index = subRanges.IndexOf('-');
                if (index == -1)
                {
                    uint page;
                    if (!uint.TryParse(subRanges, out page))
                    {
                        return false;
                    }
                    else
                    {
                        // Because page is unsigned, page <= 0 only catches 0. The upper bound is
                        // inclusive, so "10" passes and "11" fails for a 10-page document.
                        if (page <= 0 || page > totalPageCount)
                        {
                            return false;
                        }

                    }
                }
                else
                {
                    // Every piece between dashes is checked by itself. "3-" and "-1" both leave an
                    // empty piece that fails to parse. The two ends are not compared with each
                    // other, so "5-3" passes, and "1-2-3" passes with three pages checked.
                    string[] subtr = subRanges.Split('-');
                    foreach (var tr in subtr)
                    {
                        uint page;
                        if (!uint.TryParse(tr, out page))
                        {
                            return false;
                        }
                        else
                        {
                            if (page <= 0 || page > totalPageCount)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Turns zero-based page indexes into one-based range text by merging runs of consecutive
        /// indexes. The first element is read without a check, so the list must not be empty. Runs
        /// are found in list order without sorting. For example, [0,1,2,4,6,7] yields "1-3, 5,
        /// 7-8".
        /// </summary>
        protected string PageIndexesToString(List<int> PageIndexesList)
        {
            string strPageIndexes = "";
            int nSelectedCount = PageIndexesList.Count;
            int beginPageIndex = PageIndexesList[0];
            int endPageIndex = beginPageIndex;
            int index = 1;
            while (index < nSelectedCount)
            {
                int tempPageIndex = PageIndexesList[index++];
                // Only an index exactly one above the run's end extends the run. A repeated or
                // lower index closes it, so [2,1] yields "3, 2" and [2,2] yields "3, 3".
                if (endPageIndex + 1 == tempPageIndex) //判断这两个页码是否是连续的
                {
                    endPageIndex = tempPageIndex;
                    continue;
                }
                // 已经不连续变量至连续的页码了，records下这段页码
                strPageIndexes += (beginPageIndex + 1).ToString();
                // A run of a single index is written as one page number without a dash.
                if (beginPageIndex != endPageIndex)
                {
                    strPageIndexes += "-";
                    strPageIndexes += (endPageIndex + 1).ToString();
                }
                // Runs are joined with ", ", which IsValidCheckPageNumber accepts because it
                // strips whitespace.
                strPageIndexes += ", ";

                // 重置新的页码范围
                beginPageIndex = tempPageIndex;
                endPageIndex = beginPageIndex;
            }
            // 记录下最后一段的页码
            strPageIndexes += (beginPageIndex + 1).ToString();
            // The last run is written after the loop, because inside the loop a run is flushed
            // only when a break in consecutive indexes is found.
            if (beginPageIndex != endPageIndex)
            {
                strPageIndexes += "-";
                strPageIndexes += (endPageIndex + 1).ToString();
            }
            return strPageIndexes;
        }

        #region IDisposable Members

        /// <summary>
        /// disposed flag is just used to detect redundant call
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            // Calls Dispose(true); the override below makes sure the base disposal runs only once.
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes every call after the first return at once, so base.Dispose runs once
            // per instance.
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);

            disposed = true;
        }
        #endregion

        #region IParameterSetConverter Members

        /// <summary>
        /// Convert param set for Print Dlg.
        /// </summary>
        private class PrintDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            /// <summary>
            /// dlgSetId is the id of the set built by ToDlgSet, and engineSetId the id of the set
            /// built by ToEngineSet; the actor passes 0 and its SetId.
            /// </summary>
            private int dlgSetId;
            private int engineSetId;

            public PrintDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            #region IParameterSetConverter Members
            /// <summary>
            /// Convert from engine set to Dlg set.
            /// </summary>
            /// <param name="engineSet"></param>
            /// <returns></returns>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                // Items are copied from the engine's PRINTINFO subset to flat dialog ids, each
                // only if present, so absent items stay absent. With no PRINTINFO subset an empty
                // dialog set is returned.
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                TalretecParameterSet printSet = null;
                if (engineSet.ItemExist((int)ASCPROPERTY_ID.PRINTINFO))
                {
                    printSet = engineSet.GetItemSet((int)ASCPROPERTY_ID.PRINTINFO);
                }
                if (printSet == null)
                {
                    return dlgSet;
                }

                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_PAGE_RANGE_MODE))
                {
                    // The page range mode is copied unchanged, so the PRM_BasedOnNone value
                    // written by OnGetDefault reaches the dialog together with the custom range
                    // text.
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_RANGE, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_PAGE_RANGE_MODE));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_CUSTOM_RANGE))
                {
                    dlgSet.SetString((int)ASCPropertyDialog.PRINT_DLG_STRING_RANGE, printSet.GetString((int)ASCPROPERTY_ID.PRINT_CUSTOM_RANGE));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_ANNOTATION))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_ANNOTATION, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_ANNOTATION));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_HIGH_QUALITY))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_SMOOTH_PRINT, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_HIGH_QUALITY));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_FIT_PAPER))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_FIT_TO_PAPER, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_FIT_PAPER));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_COPIES))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_COPIES, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_COPIES));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_FILE))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_PRINT_TO_FILE, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_FILE));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_COLLATE))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_COLLATE, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_COLLATE));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_REVERSE))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_REVERSE, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_REVERSE));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_MODE))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_MODE, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_MODE));
                }
                if (printSet.ItemExist((int)ASCPROPERTY_ID.PRINT_FORM_RANGE_MODE))
                {
                    dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_FORM_RANGE_MODE, (int)ASC_TYPE.UINT32, printSet.GetUInt((int)ASCPROPERTY_ID.PRINT_FORM_RANGE_MODE));
                }
                return dlgSet;
            }

            /// <summary>
            /// Convert from Dlg Set to Engine Set.
            /// </summary>
            /// <param name="dlgSet"></param>
            /// <returns></returns>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                // A PRINTINFO subset is always created and attached, even when the dialog set
                // holds none of the mapped items.
                TalretecParameterSet printSet = new TalretecParameterSet((int)ASCPROPERTY_ID.PRINTINFO);

                if (dlgSet.ItemExist((int)ASCPropertyPrintPreview.PRINT_PREVIEW_INT32_ROWS))
                {
                    printSet.SetString((int)ASCPROPERTY_ID.PRINTERNAME, dlgSet.GetString((int)ASCPropertyPrintPreview.PRINT_PREVIEW_INT32_ROWS));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_RANGE))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_PAGE_RANGE_MODE, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_RANGE));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_STRING_RANGE))
                {
                    printSet.SetString((int)ASCPROPERTY_ID.PRINT_CUSTOM_RANGE, dlgSet.GetString((int)ASCPropertyDialog.PRINT_DLG_STRING_RANGE));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_ANNOTATION))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_ANNOTATION, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_ANNOTATION));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_SMOOTH_PRINT))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_HIGH_QUALITY, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_SMOOTH_PRINT));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_FIT_TO_PAPER))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_FIT_PAPER, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_FIT_TO_PAPER));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_COPIES))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_COPIES, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_COPIES));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_PRINT_TO_FILE))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_FILE, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_PRINT_TO_FILE));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_COLLATE))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_COLLATE, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_COLLATE));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_REVERSE))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_REVERSE, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_REVERSE));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_MODE))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_MODE, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_MODE));
                }
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_FORM_RANGE_MODE))
                {
                    printSet.SetUInt((int)ASCPROPERTY_ID.PRINT_FORM_RANGE_MODE, (int)ASC_TYPE.UINT32, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_FORM_RANGE_MODE));
                }
                // This form-range string is mapped only in this direction; ToDlgSet has no step
                // that reads PrINT_PRERANGE back.
                if (dlgSet.ItemExist((int)ASCPropertyDialog.PrINT_DLG_STRING_FORM_RANGE_PRINT))
                {
                    printSet.SetString((int)ASCPROPERTY_ID.PrINT_PRERANGE, dlgSet.GetString((int)ASCPropertyDialog.PrINT_DLG_STRING_FORM_RANGE_PRINT));
                }
                // The engine set holds only this subset, in which every dialog item that was
                // present appears under its engine id.
                engineSet.SetItemSet((int)ASCPROPERTY_ID.PRINTINFO, printSet);
                return engineSet;
            }
            #endregion
        }
        #endregion
    }
}
