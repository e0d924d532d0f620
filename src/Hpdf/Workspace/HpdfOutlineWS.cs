/*
 * Shows the current document's outline as a tree and jumps to an entry when it is chosen. The tree
 * is rebuilt only when the frame's document path differs from the path recorded at the last build.
 * The build walks first-child and next-sibling links from MarkerProxy, with IntPtr.Zero both as
 * the root and as the end of a sibling chain. Each tree item's Tag keeps its native outline
 * handle, which the command handler passes to GotoOutlineItem.
 */
using System;
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Controls.Event;
using Talretec.Controls.Views;

namespace Hpdf.Workspace
{
    public class HpdfOutlineWS : WorkspaceItem
    {
        private TreeView PDFOutlineTreeView;
        
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }

        /// <summary>
        /// Path the tree was built for; it stays empty until a build for an opened document
        /// completes.
        /// </summary>
        string FilePath = String.Empty;

        public HpdfOutlineWS() : base(HpdfApp.ControlEngine)
        {
            this.Initialized += OnInitialized;
        }

        private void OnInitialized(object sender, EventArgs e)
        {    
            PDFOutlineTreeView = this.Find("IDC_PDF_Outline", true) as TreeView;
            if (PDFOutlineTreeView != null) 
            {
                PDFOutlineTreeView.SetNoList(HpdfApp.StringManager.GetString("IDS_NoPdfOutline"));
                PDFOutlineTreeView.Commanding += PDFOutlineTreeView_Commanding;
            }
        }

        private void PDFOutlineTreeView_Commanding(object sender, EventArgs e)
        {
            if (Frame == null) {
                return;
            }
            
            TreeViewItem treeViewItem = this.PDFOutlineTreeView.SelectedItem;
            // Items without a Tag handle are ignored.
            if (treeViewItem == null || treeViewItem.Tag == null) {
                return;
            }

            IntPtr outlineItem = (IntPtr)treeViewItem.Tag;            
            Frame.MarkerProxy.GotoOutlineItem(outlineItem);
        }

        public override void Update(int flag)
        {
            if (Visibility != Talretec.Controls.AttrType.Visibility.Visible) {
                return;
            }

            if (Frame == null) {
                return;
            }

            if (IsDocumentChanged()) {
                InitPDFOutline();
            }
        }

        public bool IsDocumentChanged()
        {
            return (FilePath != Frame.DocumentProxy.GetFilePath());
        }

        public void InitPDFOutline()
        {
            if (PDFOutlineTreeView.ItemsCount > 0) {
                PDFOutlineTreeView.RemoveAllItem();
            }

            // The path is cleared before the open check and set only after the tree is filled, so
            // with no open document the next visible Update tries again.
            FilePath = String.Empty;            
            if(Frame.DocumentProxy.IsOpened() == false){
                return;
            }
            // IntPtr.Zero asks for the top-level entries, and a null parent item puts them at the
            // tree root.
            InsertOutlineChild(null, IntPtr.Zero);            
            FilePath = Frame.DocumentProxy.GetFilePath();
        }
        
        public void InsertOutlineChild(TreeViewItem parentItem, IntPtr PDFOutlineItem)
        {
            if(Frame == null) {
                return;
            }

            for( IntPtr outlineItem = Frame.MarkerProxy.GetOutlineFirstChild(PDFOutlineItem);
                outlineItem != IntPtr.Zero;
                outlineItem = Frame.MarkerProxy.GetOutlineNextSibling(outlineItem)) {    
                TreeViewItem item = new TreeViewItem(HpdfApp.ControlEngine);
                item.Style = TreeViewItemStyle.None;
                item.Image = HpdfApp.ImageManager.GetImage("sm_outline.png");
                
                item.Caption = Frame.MarkerProxy.GetOutlineTitle(outlineItem);
                item.Tag = outlineItem;

                if (parentItem == null) {
                    PDFOutlineTreeView.AddItem(item);
                }else{
                    parentItem.AddItem(item); 
                }

                // Depth-first: each entry's children are added before its next sibling, so
                // recursion depth follows the outline's nesting.
                InsertOutlineChild(item, outlineItem);
            }
        }
    }
}
