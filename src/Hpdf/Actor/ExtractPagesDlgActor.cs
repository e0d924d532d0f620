/*
 * Feeds the current document's properties into the extract-pages dialog at initialization;
 * ExtractPagesActor adds nothing to HpdfActor.
 */
using Hpdf.Dialogs;

namespace Hpdf.Actor
{
	class ExtractPagesDlgActor : HpdfDlgActor
	{
		protected override bool OnInit(HpdfCommand? command)
		{
			bool condition = base.OnInit(command);

			HpdfExtractPagesDialog? dlg = Dlg as HpdfExtractPagesDialog;

			if (dlg is not null)
				dlg.Properties = HpdfProperties.GetCurrentDocProperties();

			return condition;
		}
	}

	class ExtractPagesActor : HpdfActor
	{
	}
}
