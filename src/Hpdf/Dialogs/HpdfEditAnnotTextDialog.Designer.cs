using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hpdf.Util;

#pragma warning disable 612, 618
#pragma warning disable 0169
#pragma warning disable 0414

namespace Hpdf.Dialogs
{
	public partial class HpdfEditAnnotTextDialog : ParameterSetDlg
	{
		public enum ItemId
		{
			None=-1,
			IDC_Owner = 520,
			IDC_TextMemo = 523,
		}
		public enum SetId
		{
			Main,
		}
	}
}
