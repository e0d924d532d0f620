/*
 * Shows the open PDF's outline as a tree and jumps to an entry when it is chosen. After
 * initialization the tree is found by its id and its Commanding event is wired. Update rebuilds
 * the tree only while the panel is visible, and only when the document's file path differs from
 * the one recorded at the last build. InitPDFOutline walks the outline through MarkerProxy, and
 * each tree item keeps its outline handle in Tag for PDFOutlineTreeView_Commanding to pass to
 * GotoOutlineItem.
 */
using FentatoAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.AttrType;
using Talretec.Controls.Views;
using System;
using System.Text;
using System.Windows;
using Talretec.Controls.Manager;

namespace	Fentato.Workspace
{
public	class	PDFOutlineWS	:	WorkspaceItem
{

	private	FentatoFrame	Frame
	{
		get	{	return	FentatoApp.Instance.Current; }
	}

	private	TreeView								PDFOutlineTreeView;
	private	string									FilePath						=	string.Empty;

					public	PDFOutlineWS()	:	base(FentatoApp.ControlEngine)
	{
		Initialized										+=	new	EventHandler(OnInitialized);
	}

				private		void								OnInitialized(object	sender,		EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		PDFOutlineTreeView								=	Find("IDC_PDF_Outline",		true)	as	TreeView;

		if(PDFOutlineTreeView										!=	null)
		{
			PDFOutlineTreeView.SetNoList(FentatoApp.StringManager.GetString("IDS_NoPDFOutline",false));
			PDFOutlineTreeView.Commanding						+=	new	EventHandler(PDFOutlineTreeView_Commanding);
		}
	}
			
				private		void								PDFOutlineTreeView_Commanding(object sender,	System.EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		if(Frame	==	null)	return;
		var	selectedItem	=	PDFOutlineTreeView.SelectedItem;
		if(selectedItem	==	null	||	selectedItem.Tag	==	null)	return;
		// Tag holds the outline handle stored by InsertOutlineChild.
		IntPtr	outlineItem	=	(IntPtr)selectedItem.Tag;
		Frame.MarkerProxy.GotoOutlineItem(outlineItem);
							}

				public	override	void							Update(int	flag)
							{
// 주의: 건드리지마세요.
				if(Visibility != Talretec.Controls.AttrType.Visibility.Visible)	// 현재 Visible 상태가 아니면 갱신안함
					{
						return;
					}
				
				if(IsDocumentChanged())
				{
					InitPDFOutline();
				}
			}

			public	bool								IsDocumentChanged()
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
				return FilePath	!=	Frame.DocumentProxy.GetFilePath();
			}
			public	void								InitPDFOutline()
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
			if(PDFOutlineTreeView.ItemsCount	>	0)	{	PDFOutlineTreeView.RemoveAllItem();	}

						// FilePath is cleared first and set only after a complete build, so a
						// closed document leaves it empty.
						FilePath							=	string.Empty;	//	초기화
						if(!Frame.DocumentProxy.IsOpened())
						{
							return;
						}
						InsertOutlineChild(null,IntPtr.Zero);
						FilePath							=	Frame.DocumentProxy.GetFilePath();	//	초기화완료
			}


				/// <summary>
				/// Adds every child of PDFOutlineItem, starting from the root when it is
				/// IntPtr.Zero. Children go under parentItem, or at the tree's top level when
				/// parentItem is null, and each child is recursed into, so the tree's nesting
				/// matches the outline's.
				/// </summary>
				public	void								InsertOutlineChild(TreeViewItem	parentItem,	IntPtr	PDFOutlineItem)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
				if(Frame == null) return;
			    for(IntPtr child	=	Frame.MarkerProxy.GetOutlineFirstChild(PDFOutlineItem);	child	!=	IntPtr.Zero;	child	=	Frame.MarkerProxy.GetOutlineNextSibling(child))	{
					TreeViewItem   newItem						=	new	TreeViewItem(FentatoApp.ControlEngine);
					newItem.Style								=	TreeViewItemStyle.Default;
					newItem.Image								=	FentatoApp.ImageManager.GetImage("sm_outline.png",	ImageCategory.Normal);
					newItem.Caption								=	Frame.MarkerProxy.GetOutlineTitle(child);
					newItem.Tag									=	child;
					if(parentItem								==	null)
					{
						PDFOutlineTreeView.AddItem(newItem);
					}
					else
					{
						parentItem.AddItem(			newItem);
					}
					InsertOutlineChild(newItem,child);
				}
			}
}}
