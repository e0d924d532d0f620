using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Hpdf
{
    public sealed class HpdfContextMenuManager : ContextMenuManager
    {
        public HpdfContextMenuManager(Engine engine)
            : base(engine)
        {
        }

        protected override void OnInit(IDictionary<int, string> menuMap)
        {
            if (menuMap == null)
                return;
            
            menuMap.Add(0, "IDC_DocumentViewInsidePageMenu");
            menuMap.Add(1, "IDC_DocumentViewOutsidePageMenu");
            menuMap.Add(2, "IDC_HandToolInsidePageMenu");
            menuMap.Add(3, "IDC_HandToolOutsidePageMenu");
            menuMap.Add(4, "IDC_SelectImageMenu");
            menuMap.Add(5, "IDC_BlockTextMenu");
            menuMap.Add(6, "IDC_HyperlinkMenu");
            menuMap.Add(7, "IDC_SelectAnnotMenu");
            menuMap.Add(8, "IDC_ThumbnailMenu");
            menuMap.Add(9, "IDC_PresentationViewMenu");
            menuMap.Add(10, "IDR_MENU_VIEWOPTION");
        }
    }
}
