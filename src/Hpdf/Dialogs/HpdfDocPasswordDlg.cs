/*
 * Prompts for a document password using the layout in hpdf_password_dlg.xml. OnInitDialog looks up
 * the controls, and OnLoaded applies the caller's label and description text, disables OK and
 * watches the password box so that OK is enabled only while it holds text. On OK the entered text
 * goes into the public Password field and into the parameter set under item 525, and then base
 * handling runs. Callers set PasswordLabelText and Description before the dialog loads and read
 * Password afterwards.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System;

namespace Hpdf.Dialogs
{
	public class HpdfDocPasswordDlg : ParameterSetDlg
	{
        #region Fileds

        /// <summary>
        /// Optional label text from the caller; null or empty keeps the caption defined in the
        /// layout.
        /// </summary>
        public string PasswordLabelText;
        public string Password;
        public string Description;

        private Label PasswordLabel;
        private Password RPasswordEdit;
        private Label PasswordDescription;
        private DialogButton OkButton;

		#endregion


        #region Properties
        
        private HpdfFrame ActiveFrame { get { return HpdfApp.Instance.Current; } }

        #endregion


        #region Constructors

        public HpdfDocPasswordDlg(Engine engine)
            : base(engine, "hpdf_password_dlg.xml")
        {

        }

        #endregion


        #region Overrides

        protected override void OnInitDialog()
        {
			base.OnInitDialog();

			// Each lookup uses "as", so a missing control or one of another type leaves its field
			// null, and later steps check for that.
			PasswordLabel = this.Find("IDC_PasswordLabel", true) as Label;
			
			RPasswordEdit = this.Find("IDC_RPassword", true) as Password;
			
			PasswordDescription = this.Find("IDC_PasswordDescription", true) as Label;
			
			OkButton = this.Find("IDC_Ok", true) as DialogButton;
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();

            if (null != PasswordLabel && !string.IsNullOrEmpty(PasswordLabelText))
            {
				PasswordLabel.Caption = PasswordLabelText;
            }

			if (null != PasswordDescription && !string.IsNullOrEmpty(Description))
			{
				PasswordDescription.Caption = Description;
			}

			// The handler re-evaluates the OK button each time the password box raises Commanding.
			if (null != RPasswordEdit)
            {
                RPasswordEdit.Commanding += RPasswordEdit_Commanding;
            }

			if (null != OkButton)
			{
                // OK starts disabled, so an empty password cannot be confirmed until the box
                // reports some text.
                OkButton.IsEnabled = false;
			}
            // The resource caption is a fallback, used only when the caller or layout has not
            // already set a caption.
            if (string.IsNullOrEmpty(Caption)) {
                Caption = HpdfApp.StringManager.GetString("IDS_PasswordConfirm", false);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != RPasswordEdit)
                {
                    // Detaches the handler that was attached in OnLoaded, so the box no longer
                    // refers to this dialog.
                    RPasswordEdit.Commanding -= RPasswordEdit_Commanding;
                }

                base.Dispose(disposing);
            }
        }

        protected override void OnOK()
        {
            // The public field keeps the result available to the caller even when there is no
            // parameter set.
            Password = RPasswordEdit.Text;

            if (null != Set)
            {
                Set.SetString((int)ItemId.Password, Password);
            }

            base.OnOK();
        }

		#endregion

		#region Events

		private void RPasswordEdit_Commanding(object sender, EventArgs e)
        {
            // Example: if the user clears the box, Text is empty and OK is disabled again; typing
            // one character enables it.
            if (string.IsNullOrEmpty(RPasswordEdit.Text))
            {
                OkButton.IsEnabled = false;
            }
            else
            {
                OkButton.IsEnabled = true;
            }
        }

		#endregion

		public enum ItemId
		{
			None = -1,
			Password = 525,
		}

		public enum SetId
		{
			Main,
		}
	}
}
