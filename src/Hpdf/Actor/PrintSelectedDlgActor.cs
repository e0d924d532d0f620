/*
 * Prints only the pages selected in the thumbnail list. In OnPreGetDefault it turns the selected
 * zero-based indexes into one-based range text with PageIndexesToString and stores it in
 * PageRanges. The base OnGetDefault then applies that text as a custom range.
 */
using System.Collections.Generic;
using Hpdf.ProcessManager;
using Talretec.Controls.Widgets;
using Talretec.Controls;


namespace Hpdf.Actor
{
    /// <summary>
    /// this actor is used to print the selected pages
    /// </summary>
    class PrintSelectedDlgActor : PrintDlgActor
    {

        protected override void OnPreGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set, RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            List list = frame.ThumbnailView.ThumbnailList;
            // With no frame, no list, no items or no selection, the method returns before
            // PageIndexesToString, which cannot take an empty list.
            if (null == list || list.ItemsCount == 0 || list.SelectedIndexes.Count == 0)
                return;
            List<int> selectedList = new List<int>(list.SelectedIndexes);
            PageRanges = PageIndexesToString(selectedList);
        }
    }
}
