/*
 * Edits an annotation's text. OnInitDialog finds the controls from hpdf_edit_annot_text_dlg.xml,
 * and OnLoaded binds the owner label to set item 520 and the text edit to item 523 through Binder,
 * so values move between the parameter set and the controls without copying code here. Focus
 * starts on OK.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hpdf.Dialogs
{
	public partial class HpdfEditAnnotTextDialog : ParameterSetDlg
	{
		#region Fields

		private Label OwnerIcon;
		private Label OwnerLabel;
		private Edit TextEdit;
		private Button OkButton;

		private bool disposed;


		#endregion


		#region Properties

		private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }
	
		#endregion

		
		#region Constructors & Destructure

		public HpdfEditAnnotTextDialog(Engine engine) : base(engine, "hpdf_edit_annot_text_dlg.xml")
		{
		}

		protected override void Dispose(bool disposing)
		{
			// The disposed flag turns repeated Dispose calls into no-ops, so base disposal runs
			// only once.
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				UnregisterEvent();
			}

			base.Dispose(disposing);

			this.disposed = true;
		}

		#endregion


		#region Methods

		private void UnregisterEvent()
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			OwnerIcon = this.Find("IDC_IconImage", true) as Label;
			OwnerLabel = this.Find("IDC_Owner", true) as Label;
			TextEdit = this.Find("IDC_TextEdit", true) as Edit;
			OkButton = this.Find("IDC_Ok", true) as Button;
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();

			if (null != OwnerLabel)
            {
                // The ids come from the ItemId enum in the designer partial of this class.
                Talretec.Office.Dlg.Binder.BindText(OwnerLabel, Set, (int)ItemId.IDC_Owner);
			}

			if (null != TextEdit)
			{
                Talretec.Office.Dlg.Binder.BindEdit(TextEdit, Set, (int)ItemId.IDC_TextMemo, false);
				(TextEdit.GetNativeImpl() as System.Windows.Controls.Control).BorderThickness = new System.Windows.Thickness(0);
			}

			if (null != OkButton) {
				// Initial focus goes to OK rather than to the text edit.
				OkButton.Focus();
			}
		}
		#endregion
	}
}
