/*
 * Supplies the rotate-pages dialog. It refuses defaults when no document is open and, after base
 * initialization, gives the dialog properties for the thumbnail selection.
 */
using TalretecModule;
using Talretec.Controls;
using Hpdf.Define;
using Talretec.Controls.Setting;
using Hpdf.Util;
using Hpdf.Dialogs;
using Talretec.Controls.LogCollector;
using Talretec.Controls.Widgets;

using Talretec.Office.Dlg;

namespace Hpdf.Actor
{
	class RotateSelPagesDlgActor : HpdfDlgActor
	{
		protected HpdfFrame AppFrame { get => HpdfApp.Instance.Current; }

		protected override bool OnGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
		{
			if (!AppFrame.DocumentProxy.IsOpened())
			{
				return false;
			}

			return base.OnGetDefault(ref set);
		}

		protected override bool OnInit(HpdfCommand? command)
		{
			bool condition = base.OnInit(command);

			HpdfRotatePagesDialog? dlg = Dlg as HpdfRotatePagesDialog;

			if (dlg is not null)
			{
				// The dialog's range setup reads Properties.Range, so this must happen before it.
				// A null result leaves Properties as it was.
				HpdfProperties? prop = HpdfProperties.GetCurrentDocProperties(AppFrame.ThumbnailView.SelectedRange);
				if (prop is not null)
					dlg.Properties = prop;
			}

			return condition;
		}
	}
}
