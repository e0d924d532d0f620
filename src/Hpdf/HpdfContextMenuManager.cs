/*
 * Registers the HPDF context menus by filling the map that the base manager passes to OnInit. Each
 * ContextMenuType value, cast to int, is keyed to the name of a menu resource.
 */
using System.Collections.Generic;
using Hpdf.Define;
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
            // A null map skips registration without any error.
            if (menuMap == null)
                return;
            
            // IDictionary.Add throws if a key already exists. So a map that already holds one of
            // these menu types makes initialization fail.
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_DOCUMENT_VIEW_INSIDE_PAGE, "IDC_DocumentViewInsidePageMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_DOCUMENT_VIEW_OUTSIDE_PAGE, "IDC_DocumentViewOutsidePageMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_HAND_TOOL_INSIDE_PAGE, "IDC_HandToolInsidePageMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_HAND_TOOL_OUTSIDE_PAGE, "IDC_HandToolOutsidePageMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_SELECT_IMAGE, "IDC_SelectImageMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_BLOCK_TEXT, "IDC_BlockTextMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_HYPERLINK, "IDC_HyperlinkMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_SELECT_ANNOT, "IDC_SelectAnnotMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_THUMBNAIL_VIEW, "IDC_ThumbnailMenu");
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_PRESENTATION_VIEW, "IDC_PresentationViewMenu");
            // This one entry uses an IDR_ name where the others use IDC_ names.
            menuMap.Add((int)ContextMenuType.HPDFCTX_MENU_VIEWOPTION, "IDR_MENU_VIEWOPTION");
        }
    }
}
