namespace Hpdf.Controls.Widgets
{
	using Hpdf.Actor;
	using Talretec.Controls.Widgets;

	/// <summary>
	/// Base of the actors of the translate workspace's language combos: the document (source) language combo and the
	/// translation (target) language combo, whose items are the translate manager's languages.
	/// </summary>
	internal abstract class TranslateLanguageBaseActor : HpdfFrameActor
	{
		protected static Combo docLangCombo
		{
			get { return FindCombo("IDC_WSTranslateDocLangCombo"); }
		}

		protected static Combo translateLangCombo
		{
			get { return FindCombo("IDC_WSTranslateLangCombo"); }
		}

		private static Combo FindCombo(string id)
		{
			return HpdfApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id, true) as Combo;
		}

		/// <summary>
		/// Fills empty language combos: the document languages, and the languages the first of them translates into,
		/// each with its first item selected and given to the manager.
		/// </summary>
		internal static void FillLanguages(HpdfAppModule.HpdfTranslateManagerProxy manager)
		{
			Combo docCombo = docLangCombo;
			// Returns when the combo is missing or already holds items, so a second call neither
			// duplicates entries nor resets the user's choice.
			if (docCombo == null || docCombo.ItemsCount > 0)
			{
				return;
			}

			foreach (string language in manager.GetDocumentLanguage())
			{
				docCombo.AddItem(new Talretec.Controls.Data(language, null, null));
			}
			docCombo.SelectedIndex = 0;
			manager.SetDocumentLanguageCode(0);
			// Index 0 matches the document item just selected; a null name leaves the first target
			// selected.
			FillTranslateLanguages(manager, 0, null);
		}

		/// <summary>
		/// Fills the target combo with the languages the document language translates into, selecting the one named
		/// (the first when it is not there), and gives the manager the selected target.
		/// </summary>
		protected static void FillTranslateLanguages(HpdfAppModule.HpdfTranslateManagerProxy manager, int docLangIndex, string selected)
		{
			Combo combo = translateLangCombo;
			// Cleared first because the target list depends on the document language passed in.
			combo.RemoveAll();
			foreach (string language in manager.GetTranslateLanguage(docLangIndex))
			{
				combo.AddItem(new Talretec.Controls.Data(language, null, null));
			}

			// A null or empty name skips the lookup; a name not in the list (-1) falls back to the
			// first item.
			int index = string.IsNullOrEmpty(selected) ? -1 : combo.FindString(selected);
			combo.SelectedIndex = index == -1 ? 0 : index;
			manager.SetTranslateLanguageCode(combo.SelectedIndex);
		}
	}
}
