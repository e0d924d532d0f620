/*
 * Shows a password prompt whose layout comes from hpdf_password_dlg.xml and hands the typed text
 * back through the public Password field. Callers set PasswordLabelText, Description and
 * optionally Caption before the dialog initializes. OnInitDialog copies these into the widgets
 * once and skips null or empty values. The OK button starts disabled, and each Commanding event
 * from the password box turns it on only while the box holds text.
 */
using System;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hpdf.Dialogs
{
    public class HpdfPasswordDialog : Dialog
    {
        #region Fields

        public string PasswordLabelText;

        public string Password;

        public string Description;

        #endregion

        #region WidgetControl

        private Label PasswordLabel;
        private Password RPasswordEdit;
        private Label PasswordDescription;
        private DialogButton OkButton;
        #endregion

        #region Properties

        private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }

        #endregion

        #region Constructor, Destructor

        public HpdfPasswordDialog(Engine engine)
            : base(engine, "hpdf_password_dlg.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler that OnInitDialog subscribed, so the password widget keeps
                // no reference back to this dialog.
                if (RPasswordEdit != null) { RPasswordEdit.Commanding -= RPasswordEdit_Commanding; }

                base.Dispose(disposing);
            }
        }

        #endregion

        #region Methods

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // PasswordLabel
            PasswordLabel = Find("IDC_PasswordLabel") as Label;
            if (PasswordLabel != null && !string.IsNullOrEmpty(PasswordLabelText))
                PasswordLabel.Caption = PasswordLabelText;

            // RPassword
            RPasswordEdit = Find("IDC_RPassword") as Password;
            if (RPasswordEdit != null)
            {
                RPasswordEdit.Commanding += RPasswordEdit_Commanding;
            }

            // PasswordDescription
            PasswordDescription = Find("IDC_PasswordDescription") as Label;
            if (PasswordDescription != null && !string.IsNullOrEmpty(Description))
                PasswordDescription.Caption = Description;

            OkButton = Find("IDC_Ok") as DialogButton;
            // OK starts disabled because the password box is empty when the dialog opens;
            // RPasswordEdit_Commanding enables it once text appears.
            if (OkButton != null) OkButton.IsEnabled = false;

            // A caption set by the caller wins; the localized string is only the fallback.
            if (string.IsNullOrEmpty(Caption))
                Caption = HpdfApp.StringManager.GetString("IDS_PasswordConfirm");
        }
        
        protected override void OnOK()
        {
            // Copied before base.OnOK, so the field is already filled when the caller sees the
            // dialog close with OK.
            Password = RPasswordEdit.Text;
            base.OnOK();
        }

        private void RPasswordEdit_Commanding(object sender, EventArgs e)
        {
            // Null or empty text disables OK, which keeps OK unavailable while the box is empty.
            if (string.IsNullOrEmpty(RPasswordEdit.Text))
                OkButton.IsEnabled = false;
            else
                OkButton.IsEnabled = true;
        }

        #endregion
    }
}
