/*
 * Actors for the translation panel: choosing and swapping the language pair, starting or
 * cancelling a translation, reset, help, inserting or copying results, and signing in and out of
 * the translation service. Most of them fetch the current frame and its translate manager and
 * return false when either is missing. The language actors work on the two combo boxes held by
 * TranslateLanguageBaseActor and keep the manager's document and target language codes in step
 * with the selected indexes. Translation runs on the frame's translate worker, whose handlers are
 * attached for one run and detached on completion.
 */
namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
    using Hpdf.Controls.Widgets;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;
    using Talretec.Office.Dlg;

	class TranslateWSTranslateLangChangeActor : TranslateLanguageBaseActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			// The manager is reset before it receives the new target index, so the old pair's
			// result is cleared first.
			frame.FrameProxy.GetTranslateManager().OnTranslateReset();
			// The target language code passed on is the combo's selected index, so the manager's
			// language list and the combo's item order must match.
			frame.FrameProxy.GetTranslateManager().SetTranslateLanguageCode(translateLangCombo.SelectedIndex);

			return true;
		}
	}

	class TranslateWSExchangeLanguageActor : TranslateLanguageBaseActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			HpdfAppModule.HpdfTranslateManagerProxy manager = frame.FrameProxy.GetTranslateManager();
			if (manager == null)
			{
				return false;
			}

			//번역target lang combo text를 번역source lang combo로  선택된 아이템을 번역source lange로 바꿈
			
			string docLangText = docLangCombo.Text;
			string translateLangText = TranslateLanguageBaseActor.translateLangCombo.Text;

			// Both combos need visible text; if either is empty nothing is swapped and no code
			// changes.
			if (string.IsNullOrEmpty(docLangText) || string.IsNullOrEmpty(translateLangText))
			{
				return false;
			}

			// Example: the document combo shows English and the target combo shows Korean. The
			// document combo is searched for Korean, and that index becomes both its selection and
			// the manager's document language code. The target list is then rebuilt for that
			// source.
			var index = docLangCombo.FindString(translateLangText);
			docLangCombo.SelectedIndex = index;
			manager.SetDocumentLanguageCode(index);

			// The target list depends on the source language, so it is fetched only after the new
			// document index is set, and the old items are cleared before refilling.
			var dataItems = manager.GetTranslateLanguage(index);

			TranslateLanguageBaseActor.translateLangCombo.RemoveAll();
			foreach (var item in dataItems)
			{
				TranslateLanguageBaseActor.translateLangCombo.AddItem(new Talretec.Controls.Data(item, null, null));
			}

			// Continuing the example, English is looked up in the rebuilt list; when the new
			// source does not offer it, the first item at index 0 is selected instead.
			var foundIndex = TranslateLanguageBaseActor.translateLangCombo.FindString(docLangText);
			if (foundIndex != -1)
			{
				TranslateLanguageBaseActor.translateLangCombo.SelectedIndex = foundIndex;
			}
			else
			{
				foundIndex = 0;
				TranslateLanguageBaseActor.translateLangCombo.SelectedIndex = foundIndex;
			}

			// The manager gets whichever index ended up selected, found or fallback, so the combo
			// and the manager agree.
			manager.SetTranslateLanguageCode(foundIndex);

			return true;
		}
	}

	class TranslateWSStartActor : HpdfActor
	{
		/// <summary>
		/// Translation kinds passed to the manager as integers; the worker here only ever chooses
		/// NONE or SELECTED_TEXT.
		/// </summary>
		public enum TranslateType
		{
			TRANSLATE_TYPE_NONE,
			TRANSLATE_TYPE_SELECTED_TEXT,
			TRANSLATE_TYPE_SHAPE,
			TRANSLATE_TYPE_PAGE
		};

		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			if (false == HpdfApp.ProductProfile.NeedTranslation())
				return false;

			// check session && login
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			var translateMgr = frame.FrameProxy.GetTranslateManager();
			if (translateMgr == null)
			{
				return false;
			}

			TalretecOfficeModule.TalretecTranslatorSessionUIProxy translateSessionUI = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();
			if (translateSessionUI == null)
			{
				return false;
			}

			var translateWorker = frame.TranslateWorker;
			if (translateWorker == null)
			{
				return false;
			}

			//번역 취소
			if (translateMgr.GetTranslateState() == (int)HpdfAppModule.HpdfTranslateManagerProxy.TranlateState.TRANSLATE_STATE_STOP)
			{
				// When the manager is in the stop state and the worker is still busy, this press
				// cancels: cancellation is enabled, the worker is stopped, and false is returned
				// before any session check. In the stop state with an idle worker, the code goes
				// on without the ready call.
				if (translateWorker.IsBusy == true)
				{
					translateWorker.WorkerSupportsCancellation = true;
					translateWorker.StopWorker();
					return false;
				}
			}
			else
			{
				// Any state other than stop prepares the manager before the session and language
				// checks.
				translateMgr.OnTranslateReady();
			}

			// check valid usersession

			if (translateSessionUI.IsLogined())
			{
				// An expired session is handled as a logout: warning, protocol logout, session
				// logout and frame refresh. The method then returns true without starting the
				// worker.
				if (translateSessionUI.CheckValidSession() == false)
				{
					HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_TRANS_STATUS_INVALID_USER_TOKEN", false));

					TalretecOfficeModule.NetfficeUtilProxy utilNetffice = new TalretecOfficeModule.NetfficeUtilProxy();
					if (false == utilNetffice.InitProtocolModule())
					{
						return false;
					}

					//로그아웃 
					utilNetffice.NetfficeLogout();

					translateSessionUI.Logout();

					HpdfApp.Instance.Current.Update(-1);
					return true;
				}
				else // check sellected language pair
				{
					// Whether the session is valid or no one is logged in, work goes on only when
					// the manager accepts the selected language pair.
					if (!translateMgr.CheckSelectedLanguagePair())
						return false;
				}
			}
			else // check sellected language pair
			{
				if (!translateMgr.CheckSelectedLanguagePair())
					return false;
			}

			// A worker that is already busy is left alone, so a second press while translating
			// starts nothing new but still returns true.
			if (translateWorker.IsBusy == false)
			{
				// Handlers are attached per run and removed in the completion handler. Without
				// that removal, each start would add another pair and the work body would run once
				// per pair.
				translateWorker.DoWork += translateWorker_DoWork;
				translateWorker.RunWorkerCompleted += translateWorker_RunWorkerCompleted;
				translateWorker.RunWorkerAsync();
			}

			return true;
		}

		/// <summary>
		/// Runs when the worker finishes: detaches both handlers from the current frame's worker,
		/// then refreshes the frame window's enabled state.
		/// </summary>
		private void translateWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			HpdfTranslateWorker translateWorker = frame.TranslateWorker;
			if (translateWorker != null)
			{
				translateWorker.DoWork -= translateWorker_DoWork;
				translateWorker.RunWorkerCompleted -= translateWorker_RunWorkerCompleted;
			}

			frame.FrameWindow.Update(HpdfAppModule.HpdfUpdateFlag.UT_ENABLE_ALL);
		}

		/// <summary>
		/// Work body: reads the marker's currently selected section type. A text section makes it a
		/// selected text translation and anything else leaves NONE. The manager receives the type
		/// before OnTranslateStart is called.
		/// </summary>
		private void translateWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			HpdfAppModule.HpdfTranslateManagerProxy translateMgr = frame.FrameProxy.GetTranslateManager();
			if (translateMgr == null)
			{
				return;
			}

			HpdfAppModule.HpdfMarkerProxy markerProxy = frame.MarkerProxy;
			if (markerProxy == null)
			{
				return;
			}

			int curSectionType;
			int translateType = (int)TranslateType.TRANSLATE_TYPE_NONE;

			curSectionType = frame.MarkerProxy.GetCurrentSelectedSectionType();
			if (curSectionType == (int)HpdfAppModule.HpdfMarkerProxy.SECTION_TYPE.SECTION_TYPE_TEXT)
			{
				translateType = (int)TranslateType.TRANSLATE_TYPE_SELECTED_TEXT;
			}

			translateMgr.OnTranslateType(translateType);
			translateMgr.OnTranslateStart();
		}


	};


	/// <summary>
	/// Clears the translation through the manager, then refreshes the frame window's enabled state.
	/// </summary>
	class TranslateWSResetActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			frame.FrameProxy.GetTranslateManager().OnTranslateReset();
			frame.FrameWindow.Update(HpdfAppModule.HpdfUpdateFlag.UT_ENABLE_ALL);

			return true;
		}

	};

	class TranslateWSHelpActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			frame.FrameProxy.GetTranslateManager().OnTranslateHelp();

			return true;
		}

	};





	class TranslateInsertAllActor : HpdfActor
	{
		/// <summary>
		/// Before the default parameter set is used, asks a yes/no warning; any answer other than
		/// yes resets the translation, and both answers return true.
		/// </summary>
		protected override bool OnGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
		{
			if (!base.OnGetDefault(ref set))
				return false;

			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			string msg = HpdfApp.StringManager.GetString("IDS_TraslateSlideErrorMsg");
			if (HpdfApp.Framework.WarningMessage(msg, HpdfApp.ControlEngine.StringManager.AppName,
											  (int)HpdfApp.MessageType.MT_WARNING_YESNO) != (int)HpdfApp.MessageType.MT_WARNING_RESULT_YES)
			{
				frame.FrameProxy.GetTranslateManager().OnTranslateReset();
				return true;
			}
			
			return true;
		}
	};

	class TranslateInsertActor : HpdfSelectEditableActor
	{
		/// <summary>
		/// Remembers the picked item as DataItem; a negative index keeps the previously stored
		/// item.
		/// </summary>
		protected override void OnUpdateDataItem(Talretec.Controls.Widgets.ISelectEditable selectEditable, int itemIndex)
		{
			if (selectEditable == null)
			{
				return;
			}

			if (itemIndex >= 0)
			{
				DataItem = selectEditable.GetItemAt(itemIndex);
			}
		}

		protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (DataItem == null || DataItem.Tag == null)
			{
				return null;
			}

			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return null;
			}

			HpdfAppModule.HpdfMarkerProxy markerProxy = frame.MarkerProxy;
			if (markerProxy == null)
			{
				return null;
			}

			HpdfAppModule.TranslateData translateData = DataItem.Tag as HpdfAppModule.TranslateData;
			if (translateData == null)
			{
				return null;
			}

			return null;
		}

	};

	class TranslateWSAllApplyOverwriteActor : TranslateInsertAllActor
	{
	}

	class TranslateWSOverwriteActor : TranslateInsertActor
	{
	}

	class TranslateWSCopyActor : HpdfSelectEditableActor
	{
		protected override void OnUpdateDataItem(Talretec.Controls.Widgets.ISelectEditable selectEditable, int itemIndex)
		{
			if (selectEditable == null)
			{
				return;
			}

			if (itemIndex >= 0)
			{
				DataItem = selectEditable.GetItemAt(itemIndex);
			}
		}

		protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (DataItem == null)
			{
				return null;
			}

			// Copy sends the item's caption as the origin string in a translate insert set; with
			// no item picked yet it returns null.
			TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(HpdfAppModule.HpdfParameterSetId.PSID_TRANSLATE_INSERT);
			set.SetString(HpdfAppModule.HpdfParameterKey.KEY_TRANSLATE_ORIGIN_STRING, DataItem.Caption);

			return set;
		}

	};





	/// <summary>
	/// Runs the TranslateLogIn command first, then refreshes the remaining paid amount and all
	/// enabled states. The frame checks come after the login, so a missing frame only skips the
	/// refresh.
	/// </summary>
	class TranslateUserAccountActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{

			Command command = HpdfApp.CommandManager.GetCommand("TranslateLogIn");
			HpdfApp.ActorManager.Run(command, null);

			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}			

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			frame.FrameProxy.GetTranslateManager().RefreshPaidRemainAmount();

			HpdfApp.Framework.Update(Talretec.Controls.UpdateFlag.UT_ENABLE_ALL);

			return true;
		}

	};

	class TranslateLogInActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			TalretecOfficeModule.TalretecTranslatorSessionUIProxy translateSessionUI = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();
			if (translateSessionUI == null)
			{
				return false;
			}

			// The protocol module must start before anything else; on failure neither the expired
			// session logout nor the login dialog happens.
			TalretecOfficeModule.NetfficeUtilProxy utilNetffice = new TalretecOfficeModule.NetfficeUtilProxy();
			if (false == utilNetffice.InitProtocolModule())
			{
				return false;
			}

			//만료된 세션이면 로그아웃 처리
			if (translateSessionUI.IsLogined())
			{
				// An expired session is logged out before the dialog opens; a valid one is left as
				// it is.
				if (translateSessionUI.CheckValidSession() == false)
				{
					//로그아웃
					utilNetffice.NetfficeLogout();

					translateSessionUI.Logout();

					HpdfApp.Instance.Current.Update(-1);
				}
			}

			Talretec.Office.Dlg.NetfficeLoginWebViewDlg dlg = new Talretec.Office.Dlg.NetfficeLoginWebViewDlg(HpdfApp.ControlEngine);

			// Only a true dialog result logs the session proxy in; cancelling leaves everything
			// unchanged and still returns true.
			if (dlg.ShowDialog() == true)
			{
				translateSessionUI.Login();

				var translateMgr = frame.FrameProxy.GetTranslateManager();
				if (translateMgr == null)
				{
					return false;
				}

				// Session checking is re-enabled on the manager before the frame checks the
				// session, and the frame is refreshed last.
				translateMgr.SetCancelSessionCheck(false);

				frame.CheckTranslatorValidSession();
				HpdfApp.Instance.Current.Update(-1);
			}

			return true;
		}

	};

	class TranslateAccountManagementActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			TalretecOfficeModule.TalretecTranslatorSessionUIProxy translateUI = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();
			if (translateUI == null)
			{
				return false;
			}

			TranslateUtil.ShellExecute(translateUI.GetUserInfoUrl());
			return true;
		}
	}

	class TranslateRefreshActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			frame.FrameProxy.GetTranslateManager().RefreshPaidRemainAmount();
			return true;
		}
	};

	class TranslateExpertActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			TalretecOfficeModule.TalretecTranslatorSessionUIProxy translateUI = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();
			if (translateUI == null)
			{
				return false;
			}

			TranslateUtil.ShellExecute(translateUI.GetExpertTranslationUrl());
			return true;
		}
	}

	/// <summary>
	/// Logs out only when someone is logged in and the user answers yes; every other case changes
	/// nothing and returns true.
	/// </summary>
	class TranslateLogOutActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{

			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			TalretecOfficeModule.TalretecTranslatorSessionUIProxy translateSessionUI = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();
			if (translateSessionUI == null)
			{
				return false;
			}

			HpdfAppModule.HpdfTranslateManagerProxy translateMgr = frame.FrameProxy.GetTranslateManager();
			if (translateMgr == null)
			{
				return false;
			}

			if (translateSessionUI.IsLogined())
			{
				if (HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_LogoutMsg", Talretec.Controls.ContainerType.CT_POPUP), HpdfApp.ControlEngine.StringManager.AppName, (int)HpdfApp.MessageType.MT_WARNING_YESNO, null, 0, "") == (int)HpdfApp.MessageType.MT_WARNING_RESULT_YES)
				{
					TalretecOfficeModule.NetfficeUtilProxy utilNetffice = new TalretecOfficeModule.NetfficeUtilProxy();
					if (false == utilNetffice.InitProtocolModule())
					{
						return false;
					}

					//로그아웃 
					utilNetffice.NetfficeLogout();

					translateSessionUI.Logout();

					frame.CheckTranslatorValidSession();

					translateMgr.SetCancelSessionCheck(false);

					frame.CheckTranslatorValidSession();
                
					HpdfApp.Instance.Current.Update(-1);
				}
			}

			return true;
		}
	};

}
