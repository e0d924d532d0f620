/*
 * Before the print dialog takes its defaults, this sets PageRanges from the active frame's
 * selected thumbnail indexes using the inherited PageIndexesToString.
 */
using System.Collections.Generic;

namespace Hpdf.Actor
{
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using TalretecBaseModule;
    using TalretecParameterSetModule;

    class PrintDlgSelectedToPrintActor : PrintDlgActor
    {
        protected override void OnPreGetDefault(ref TalretecParameterSet set,
            Talretec.Controls.RunEventArgs args)
        {
            
            HpdfFrame frame = HpdfApp.Instance.Current;
            // With no frame or no selected thumbnail it returns early, leaving PageRanges and set
            // as they were.
            if (frame == null) return ;
            List selectedPageList = frame.ThumbnailView.ThumbnailList;
            if (selectedPageList == null || 
                selectedPageList.ItemsCount == 0 || 
                selectedPageList.SelectedIndexes.Count == 0) return ;

            List<int> pageIndexes = new List<int> (selectedPageList.SelectedIndexes);
            this.PageRanges = PageIndexesToString(pageIndexes); 
         
      
         
        }
    }
}
