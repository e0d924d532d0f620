namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Views;
	using Hpdf.Controls;
	using Hpdf.Controls.Widgets;

	/// <summary>
	/// Shows the translate workspace; the first time, the translate service of the frame starts (its languages and
	/// its session check).
	/// </summary>
	internal class TranslateButtonActor : HpdfWorkspaceViewActor
	{
		public TranslateButtonActor()
		{
			WorkspaceId = "IDC_WORKSPACE_Translate";
		}

		/// <summary>
		/// Calls the base first, so the workspace is shown even when the frame has no translate
		/// manager.
		/// </summary>
		protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
		{
			base.OnVisibleWorkSpaceItem(workspaceitem);

			HpdfFrame frame = HpdfApp.Instance.Current;
			HpdfAppModule.HpdfTranslateManagerProxy manager = frame.FrameProxy.GetTranslateManager();
			if (manager == null)
			{
				return;
			}

			// The language lists are filled each time the workspace becomes visible. The session
			// check runs only while the state is still NotTranslationStart.
			TranslateLanguageBaseActor.FillLanguages(manager);
			if (manager.GetTranslateState() == (int)TranslateState.NotTranslationStart)
			{
				frame.CheckTranslatorValidSession();
			}
		}
	}

	/// <summary>
	/// The engine's translate-text action: hands the selected text to the translation.
	/// </summary>
	internal class TranslateTextActor : HpdfActor
	{
	}

	/// <summary>
	/// The same engine action, from the translation-language choice.
	/// </summary>
	internal class SelectTranslationLanguageActor : HpdfActor
	{
	}

	/// <summary>
	/// The document language combo of the translate workspace: the new source language, and the languages it
	/// translates into.
	/// </summary>
	internal class TranslateWSDocLangChangeActor : TranslateLanguageBaseActor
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

			// The reset comes before the new source code is set, as in the other language actors.
			manager.OnTranslateReset();
			manager.SetDocumentLanguageCode(docLangCombo.SelectedIndex);
			// The target list is rebuilt from the new source index, and the current target text is
			// handed along with it.
			FillTranslateLanguages(manager, docLangCombo.SelectedIndex, translateLangCombo.Text);

			return true;
		}
	}
}
