/*
 * Runs a text search over the open document and lists the hits for navigation. The keyword comes
 * from a combo box whose drop-down is filled from recent find strings. Pressing Return or the
 * start button runs the search inside a progress dialog, then fills the result list and count
 * label and records the document's file path. While the panel is visible, Update clears the
 * results when that path no longer matches. Selecting a hit, or stepping with the up and down
 * buttons, passes the selected item's Tag handle to MarkerProxy.SearchSelect.
 */
using System;
using System.Collections.Generic;
using FentatoAppModule;
using Talretec.Common;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Fentato.Dialogs;
using Fentato.Workspace;
using System.Windows.Input;
using Talretec.Controls.Input;
using Talretec.Controls.Words;
using Talretec.Controls.Container;
using System.Windows;
using Talretec.Controls.AttrType;
using Fentato.Context;
using RelayCommandUsingLambda;
using Talretec.Controls.Manager;
using Talretec.Controls.Output;
using Talretec.Controls.Views;
using Talretec.Office.Util;

namespace	Fentato.Workspace
{
internal	class	SearchWS	:	WorkspaceItem
{


	private	FentatoFrame	Frame
	{
		get	{	return	FentatoApp.Instance.Current; }
	}

	private	Combo									SearchKeywordCombo;			//[IDC:IDC_COMBO_SearchKeyword];
	private	Button									SearchStartButton;			//[IDC:IDC_BUTTON_SearchStart];
	private	Label									SearchResultLabel;			//[IDC:IDC_SearchResultLabel]
	private	List									SearchResultList;			//[IDC:IDC_LIST_Result];
	private	Button									SearchUpButton;				//[IDC:IDC_BUTTON_SearchUp];
	private	Button									SearchDownButton;			//[IDC:IDC_BUTTON_SearchDown];
	private	string									FilePath						=	string.Empty;

					public	SearchWS()	:	base(FentatoApp.ControlEngine)
	{
		Initialized										+=	new	EventHandler(OnInitialized);
	}
					
					/// <summary>
					/// Disposes the controls found during initialization; any of them may be null
					/// if its id was not found.
					/// </summary>
					protected	override	void				Dispose(bool	disposing)
							{
			if (disposing)
			{
				if(SearchResultLabel	!=	null)	{	SearchResultLabel.Dispose();	}
				if(SearchKeywordCombo	!=	null)	{	SearchKeywordCombo.Dispose();	}
				if(SearchStartButton	!=	null)	{	SearchStartButton.Dispose();	}
				if(SearchResultList		!=	null)	{	SearchResultList.Dispose();	}
				if(SearchUpButton		!=	null)	{	SearchUpButton.Dispose();	}
				if(SearchDownButton		!=	null)	{	SearchDownButton.Dispose();	}
			}

			base.Dispose(disposing);
				}		
				
				private		void								OnInitialized(object	sender,		EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		SearchKeywordCombo								=	Find("IDC_COMBO_SearchKeyword",		true)	as	Combo;if(SearchKeywordCombo	!=	null)
		{
			SearchKeywordCombo.DropDownOpened			+=	new	EventHandler(SearchKeywordCombo_DropDownOpened);
			SearchKeywordCombo.BindCommanding			+=	new	EventHandler(SearchKeywordCombo_BindCommanding);
		}

		SearchStartButton								=	Find("IDC_BUTTON_SearchStart",		true)	as	Button;if(SearchStartButton	!=	null)
		{
			SearchStartButton.BindCommanding			+=	new	EventHandler(SearchStartButton_BindCommanding);
		}

		SearchResultLabel								=	Find("IDC_SearchResultLabel",		true)	as	Label;		//	no control event binding.

		SearchResultList								=	Find("IDC_LIST_Result",		true)	as	List;if(SearchResultList	!=	null)
		{
			SearchResultList.BindCommanding				+=	new	EventHandler(SearchResultList_BindCommanding);
			SearchResultList.SetNoList(FentatoApp.StringManager.GetString("IDS_FNR_NOTFOUND",false));
		}

		SearchUpButton									=	Find("IDC_BUTTON_SearchUp",		true)	as	Button;if(SearchUpButton	!=	null)
		{
			SearchUpButton.BindCommanding				+=	new	EventHandler(SearchUpButton_BindCommanding);
		}

		SearchDownButton								=	Find("IDC_BUTTON_SearchDown",		true)	as	Button;if(SearchDownButton	!=	null)
		{
			SearchDownButton.BindCommanding				+=	new	EventHandler(SearchDownButton_BindCommanding);
		}
	}

				public	override	void							Update(int	flag)
							{
// 주의: 건드리지마세요.
				if(Visibility != Talretec.Controls.AttrType.Visibility.Visible)	// 현재 Visible 상태가 아니면 갱신안함
				{
						return;
				}
				if(Frame	==	null)	return;
				
				if(IsDocumentChanged())
				{
					Reset();
				}
			}

			public	bool								IsDocumentChanged()
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
				return FilePath	!=		Frame.DocumentProxy.GetFilePath();
			}
				
		private		void								SearchKeywordCombo_DropDownOpened(object		sender,	EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		if(0	<	SearchKeywordCombo.ItemsCount)		SearchKeywordCombo.RemoveAll();
		// The drop-down is rebuilt from the recent find strings each time it opens, so it follows
		// the latest searches.
		var			recentFindString			=	(base.Engine.RecentManager	as	OfficeRecentManager).GetFindStringList(base.Engine.PathManager.AppName);
		if(recentFindString	!=	null	&&	0	<	recentFindString.Count)
		{
			foreach(string	findString	in	recentFindString)
			{
				SearchKeywordCombo.AddItem(	new	Data(findString,		null,		null));
			}
		}
	}

		private		void								SearchKeywordCombo_BindCommanding(object	sender,		EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		KeyEventArgs	keyEventArgs	=	e	as	KeyEventArgs;
		// Only the Return key starts a search; other events on the combo do nothing.
		if(keyEventArgs	!=	null)
		{
			if(keyEventArgs.Key	==	Key.Return)
			{
				SearchStart();
			}
		}
	}

		private		void								SearchStartButton_BindCommanding(object	sender,		EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		SearchStart();
	}

					/// <summary>
					/// Returns without searching when the keyword is empty or whitespace, or when
					/// no document is open.
					/// </summary>
					private		void								SearchStart()
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
			string	SearchKeyword							=	SearchKeywordCombo.EditingText;
			if(string.IsNullOrWhiteSpace(SearchKeyword))
			{
				return;
			}
			if(!Frame.DocumentProxy.IsOpened())
			{
				return;
			}  

			// Old results are cleared before the modal dialog runs; the dialog performs the search
			// and exposes its hits afterwards. The label shows the no-result text for zero hits
			// and otherwise the count formatted into IDS_MSG_SearchResult, for example 12 for
			// twelve hits.
			using(FentatoSearchProgressDialog	dlg					=	new	FentatoSearchProgressDialog(FentatoApp.ControlEngine))
			{
				Reset();
				dlg.SearchKeyword							=	SearchKeyword;
				dlg.ShowDialog();
			    var	searchResultList	=	dlg.SearchResults;
				int  searchResultCount = searchResultList.Count;
				if(searchResultCount == 0)
				{
					SearchResultLabel.Caption = FentatoApp.StringManager.GetString("IDS_MSG_NoSearchResult", false);
				}
				else
				{
					SearchResultLabel.Caption = String.Format(FentatoApp.StringManager.GetFormatString("IDS_MSG_SearchResult"), searchResultCount);
				}
				// Hits are copied into a new DataSource that replaces the list's items.
				// SearchSelectText later reads each hit's Tag as a handle.
				DataSource	source									=	new	DataSource(FentatoApp.ControlEngine);
				foreach(Data	data	in	searchResultList)
				{
					source.Add(data);
				}
				SearchResultList.ItemsSource				=	source;
				// Recording the path ties these results to the current document for
				// IsDocumentChanged.
				FilePath = Frame.DocumentProxy.GetFilePath();
			}
		}

		private		void								SearchResultList_BindCommanding(object	sender,		EventArgs	e)
							{
		SearchSelectText();
	}

		private		void								SearchUpButton_BindCommanding(object	sender,		EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		if(!Frame.DocumentProxy.IsOpened())
		{
			return;
		}  
		if(SearchResultList == null	||	SearchResultList.ItemsCount == 0)
		{
			return;
		}

		// With nothing selected the first hit is chosen. Otherwise the selection moves up one and
		// stays at 0 when it is already first. The hit is then selected in the document.
		if(SearchResultList.SelectedIndex == -1)
		{
			SearchResultList.SelectedIndex	=	0;
		}
		else if(SearchResultList.SelectedIndex > 0)
		{
			SearchResultList.SelectedIndex	-=	1;
		}

		SearchSelectText();
	}

		private		void								SearchDownButton_BindCommanding(object	sender,		EventArgs	e)
							{
// 주의: 자동화된 코드이므로 수정하지마시오.
		FentatoFrame	frame	=	FentatoApp.Instance.Current;
		if(frame	==	null)	return;
		if(!frame.DocumentProxy.IsOpened())
		{
			return;
		}             
		if(SearchResultList == null || SearchResultList.ItemsCount == 0)
		{
			return;
		}

		// With nothing selected the first hit is chosen. Otherwise the selection moves down one
		// and stops at the last item, so with 5 hits index 4 stays 4.
		if(SearchResultList.SelectedIndex == -1)
		{
			SearchResultList.SelectedIndex	=	0;
		}
		else if(SearchResultList.SelectedIndex < SearchResultList.ItemsCount-1)
		{
			SearchResultList.SelectedIndex	+=	1;
		}

		SearchSelectText();
	}

			/// <summary>
			/// Does nothing while the frame reports a search in progress. A selected item without a
			/// Tag, or with a zero handle, selects nothing.
			/// </summary>
			private		void								SearchSelectText()
							{	
// 주의: 자동화된 코드이므로 수정하지마시오.
		if(Frame.IsSearching)	return;

			Data data = SearchResultList.SelectedItem;
			if (data == null || data.Tag == null) return;
			IntPtr item = (IntPtr)data.Tag;
			if (item != IntPtr.Zero)
			{
				Frame.MarkerProxy.SearchSelect(item);
			}
		}
			/// <summary>
			/// Clears the hits, shows the no-result text and empties FilePath, so the next Update
			/// compares against an empty path until a search records one.
			/// </summary>
			private void Reset()
				{
// 주의: 자동화된 코드이므로 수정하지마시오.
			if(SearchResultList	!=	null)
			{
				SearchResultList.RemoveAll();
			}
			if(SearchResultLabel	!=	null)
			{
				SearchResultLabel.Caption = FentatoApp.StringManager.GetString("IDS_MSG_NoSearchResult", false);
			}
			FilePath = string.Empty;
			}
	}
}
