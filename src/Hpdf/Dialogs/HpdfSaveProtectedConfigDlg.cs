/*
 * Edits document protection settings: user and owner passwords, print, edit and copy permissions,
 * and the encryption level. OnInitDialog looks up the widgets from
 * hpdf_save_protected_config_dlg.xml. It wires the checkbox Commanding events to Update and the
 * password boxes' GotFocus events to a placeholder-clearing handler, then calls InitControl to
 * fill the widgets from values in Set. Update keeps the widgets consistent: an unchecked password
 * section is disabled and cleared, and the permission widgets follow the owner-password checkbox.
 * OnOK validates the input and writes the result into the static Config, which outlives the
 * dialog; Dispose removes the focus handlers.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using PasswordBox = System.Windows.Controls.PasswordBox;
using System.Windows;

namespace Hpdf.Dialogs
{
    /// <summary>
    /// This class is the permission setting dialog
    /// </summary>
    sealed class HpdfSaveProtectedConfigDlg : ParameterSetDlg
    {
        #region Auxillary
        /// <summary>
        /// Numbers the dialog's items from None (-1) through IDC_Optimized (12); all IDC_ names
        /// except IDC_Optimized match widget ids looked up in OnInitDialog.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            DocPath = 0,
            TempPath = 1,
            Password = 2,       // for confirm when reading.
            IDC_UserPasswordEnabled = 3,
            IDC_UserPassword = 4,
            IDC_OwnerPasswordEnabled = 5,
            IDC_OwnerPassword = 6,
            IDC_PermissionPrint = 7,
            IDC_PermissionEdit = 8,
            IDC_PermissionCopying = 9,
            IDC_PermissionCopyingForAccessibility = 10,
            IDC_SecurityLevel = 11,
            IDC_Optimized = 12,
        };

        /// <summary>
        /// draw parameter set
        /// </summary>
        public enum SetId
        {
            Main = 0,
        };

        /// <summary>
        /// ConfigProperties
        /// </summary>
        public class ConfigProperties
        {
            /// <summary>
            /// OnOK copies this from Set.GetString(514), not from any widget.
            /// </summary>
            public string CurrentPassword;

            /// <summary>
            /// Both Enabled flags hold 1 when their checkbox was checked at OK and 0 otherwise.
            /// </summary>
            public int UserPasswordEnabled;
            public string UserPassword;
            public int OwnerPasswordEnabled;
            public string OwnerPassword;
            /// <summary>
            /// Bit sum built by GetPermission from the print and edit selections and the two copy
            /// checkboxes.
            /// </summary>
            public int Permission;
            /// <summary>
            /// Parsed from the Tag of the selected security level item, not from its index.
            /// </summary>
            public int SecurityLevel;
        };

        /// <summary>
        /// Static, so it is shared by every instance and keeps the last confirmed result after the
        /// dialog is disposed; OnOK creates it on first use and overwrites its fields on each later
        /// OK.
        /// </summary>
        public static HpdfSaveProtectedConfigDlg.ConfigProperties Config;
        #endregion
        /// <summary>
        /// Placeholder of six NUL characters that InitControl puts into both boxes of a section
        /// whose stored password is empty; PdfSecurityConfigDlg_GotFocus clears a box that still
        /// holds exactly this text when it gains focus.
        /// </summary>
        public const string DummyPassword = "\0\0\0\0\0\0";

        #region Properties
        private Talretec.Controls.Widgets.ICheckable UserPasswordEnabledCtrl;

        private Talretec.Controls.Widgets.Label UserPasswordLabelCtrl;
        private Talretec.Controls.Widgets.Password UserPasswordCtrl;

        private Talretec.Controls.Widgets.Label UserPasswordConfirmLabelCtrl;
        private Talretec.Controls.Widgets.Password UserPasswordConfirmCtrl;

        private Talretec.Controls.Widgets.ICheckable OwnerPasswordEnabledCtrl;

        private Talretec.Controls.Widgets.Label OwnerPasswordLabelCtrl;
        private Talretec.Controls.Widgets.Password OwnerPasswordCtrl;

        private Talretec.Controls.Widgets.Label OwnerPasswordConfirmLabelCtrl;
        private Talretec.Controls.Widgets.Password OwnerPasswordConfirmCtrl;

        private Talretec.Controls.Widgets.Label PermissionPrintLabelCtrl;
        private Talretec.Controls.Widgets.ISelectEditable PermissionPrintCtrl;

        private Talretec.Controls.Widgets.Label PermissionEditLabelCtrl;
        private Talretec.Controls.Widgets.ISelectEditable PermissionEditCtrl;

        private Talretec.Controls.Widgets.ICheckable PermissionCopyingCtrl;

        private Talretec.Controls.Widgets.ICheckable PermissionCopyingForAccessibilityCtrl;

        private Talretec.Controls.Widgets.Label SecurityLevelLabelCtrl;
        private Talretec.Controls.Widgets.ISelectEditable SecurityLevelCtrl;

        /// <summary>
        /// Set after the first Dispose, so repeated calls return at once and neither unsubscribe
        /// nor dispose the base a second time.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// get HpdfFrame Frame
        /// </summary>
        private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }
        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public HpdfSaveProtectedConfigDlg(Talretec.Controls.Engine engine)
            : base(engine, "hpdf_save_protected_config_dlg.xml")
        {
            //note : canot init widgets here.
        }

        /// <summary>
        /// dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed only on the explicit path (disposing true), while the base
                // is disposed on both paths.
                UnregisterEvent();
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// unregister event
        /// </summary>
        private void UnregisterEvent()
        {
            // Each box is null-checked because Find may have returned null, and Dispose can run
            // before OnInitDialog assigned the fields at all.
            if (UserPasswordCtrl != null)
            {
                // Removal works only if GetNativeImpl returns the same native object the handler
                // was added to in OnInitDialog.
                UserPasswordCtrl.GetNativeImpl().GotFocus -= PdfSecurityConfigDlg_GotFocus;
            }
            if (UserPasswordConfirmCtrl != null)
            {
                UserPasswordConfirmCtrl.GetNativeImpl().GotFocus -= PdfSecurityConfigDlg_GotFocus;
            }
            if (OwnerPasswordCtrl != null)
            {
                OwnerPasswordCtrl.GetNativeImpl().GotFocus -= PdfSecurityConfigDlg_GotFocus;
            }
            if (OwnerPasswordConfirmCtrl != null)
            {
                OwnerPasswordConfirmCtrl.GetNativeImpl().GotFocus -= PdfSecurityConfigDlg_GotFocus;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            UserPasswordEnabledCtrl = this.Find("IDC_UserPasswordEnabled") as ICheckable;
            if (UserPasswordEnabledCtrl != null)
            {
                // Toggling either password checkbox or the copying checkbox calls Update(-1),
                // which re-derives every dependent widget's state from the checkboxes.
                UserPasswordEnabledCtrl.Commanding += UserPasswordEnabledCtrl_Commanding;
            }
            UserPasswordLabelCtrl = this.Find("IDC_UserPasswordLabel") as Label;
            UserPasswordCtrl = this.Find("IDC_UserPassword") as Password;
            if (UserPasswordCtrl != null)
            {
                // Subscribed on the native element, because the handler acts only when the sender
                // is a WPF PasswordBox.
                UserPasswordCtrl.GetNativeImpl().GotFocus += PdfSecurityConfigDlg_GotFocus;
            }
            UserPasswordConfirmLabelCtrl = this.Find("IDC_UserPasswordConfirmLabel") as Label;
            UserPasswordConfirmCtrl = this.Find("IDC_UserPasswordConfirm") as Password;
            if (UserPasswordConfirmCtrl != null)
            {
                UserPasswordConfirmCtrl.GetNativeImpl().GotFocus += PdfSecurityConfigDlg_GotFocus;
            }

            OwnerPasswordEnabledCtrl = this.Find("IDC_OwnerPasswordEnabled") as ICheckable;
            if (OwnerPasswordEnabledCtrl != null)
            {
                OwnerPasswordEnabledCtrl.Commanding += OwnerPasswordEnabledCtrl_Commanding;
            }
            OwnerPasswordLabelCtrl = this.Find("IDC_OwnerPasswordLabel") as Label;
            OwnerPasswordCtrl = this.Find("IDC_OwnerPassword") as Password;
            if (OwnerPasswordCtrl != null)
            {
                OwnerPasswordCtrl.GetNativeImpl().GotFocus += PdfSecurityConfigDlg_GotFocus;
            }
            OwnerPasswordConfirmLabelCtrl = this.Find("IDC_OwnerPasswordConfirmLabel") as Label;
            OwnerPasswordConfirmCtrl = this.Find("IDC_OwnerPasswordConfirm") as Password;
            if (OwnerPasswordConfirmCtrl != null)
            {
                OwnerPasswordConfirmCtrl.GetNativeImpl().GotFocus += PdfSecurityConfigDlg_GotFocus;
            }

            PermissionPrintLabelCtrl = this.Find("IDC_PermissionPrintLabel") as Label;
            PermissionPrintCtrl = this.Find("IDC_PermissionPrint") as ISelectEditable;

            PermissionEditLabelCtrl = this.Find("IDC_PermissionEditLabel") as Label;
            PermissionEditCtrl = this.Find("IDC_PermissionEdit") as ISelectEditable;

            PermissionCopyingCtrl = this.Find("IDC_PermissionCopying") as ICheckable;
            if (PermissionCopyingCtrl != null)
            {
                PermissionCopyingCtrl.Commanding += PermissionCopyingCtrl_Commanding;
            }
            // No Commanding handler here, so toggling this box by itself does not call Update.
            PermissionCopyingForAccessibilityCtrl = this.Find("IDC_PermissionCopyingForAccessibility") as ICheckable;

            SecurityLevelLabelCtrl = this.Find("IDC_SecurityLevelLabel") as Label;
            SecurityLevelCtrl = this.Find("IDC_SecurityLevel") as ISelectEditable;

            //init extra ctrl
            InitControl();
        }

        /// <summary>
        /// Clears a password box that still shows DummyPassword when it gains focus, so typing
        /// starts from an empty box; a box holding a real stored password keeps its text.
        /// </summary>
        private void PdfSecurityConfigDlg_GotFocus(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            if (passwordBox != null)
            {
                if (passwordBox.Password == DummyPassword)
                    passwordBox.Clear();
            }
        }

        /// <summary>
        /// All three checkbox handlers do the same thing: they rerun Update(-1) so the dependent
        /// widgets follow the new check state.
        /// </summary>
        private void PermissionCopyingCtrl_Commanding(object sender, EventArgs e)
        {
            Update(-1);
        }

        private void OwnerPasswordEnabledCtrl_Commanding(object sender, EventArgs e)
        {
            Update(-1);
        }

        private void UserPasswordEnabledCtrl_Commanding(object sender, EventArgs e)
        {
            Update(-1);
        }

        /// <summary>
        /// None of the widget fields is null-checked here, so Update must run only after
        /// OnInitDialog has assigned them all; it runs base.Update first and then applies the
        /// checkbox rules.
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(flag);
            if (UserPasswordEnabledCtrl.IsChecked == true)
            {
                UserPasswordLabelCtrl.IsEnabled = true;
                UserPasswordCtrl.IsEnabled = true;
                UserPasswordConfirmLabelCtrl.IsEnabled = true;
                UserPasswordConfirmCtrl.IsEnabled = true;
            }
            else
            {
                UserPasswordLabelCtrl.IsEnabled = false;
                UserPasswordCtrl.IsEnabled = false;
                // Unchecking a section clears both of its boxes, so a password typed earlier is
                // dropped and OnOK reads empty strings for it.
                UserPasswordCtrl.Text = string.Empty;
                UserPasswordConfirmLabelCtrl.IsEnabled = false;
                UserPasswordConfirmCtrl.IsEnabled = false;
                UserPasswordConfirmCtrl.Text = string.Empty;
            }

            if (OwnerPasswordEnabledCtrl.IsChecked == true)
            {
                OwnerPasswordLabelCtrl.IsEnabled = true;
                OwnerPasswordCtrl.IsEnabled = true;
                OwnerPasswordConfirmLabelCtrl.IsEnabled = true;
                OwnerPasswordConfirmCtrl.IsEnabled = true;

                PermissionPrintLabelCtrl.IsEnabled = true;
                PermissionPrintCtrl.IsEnabled = true;
                PermissionEditLabelCtrl.IsEnabled = true;
                PermissionEditCtrl.IsEnabled = true;
                PermissionCopyingCtrl.IsEnabled = true;
                PermissionCopyingForAccessibilityCtrl.IsEnabled = true;
                // Checking copying forces the accessibility box on and locks it; unchecking
                // copying unlocks it but leaves its check state as it was.
                if (PermissionCopyingCtrl.IsChecked == true)
                {
                    PermissionCopyingForAccessibilityCtrl.IsEnabled = false;
                    PermissionCopyingForAccessibilityCtrl.IsChecked = true;
                }
                else
                {
                    PermissionCopyingForAccessibilityCtrl.IsEnabled = true;
                }
            }
            else
            {
                OwnerPasswordLabelCtrl.IsEnabled = false;
                OwnerPasswordCtrl.IsEnabled = false;
                OwnerPasswordCtrl.Text = string.Empty;
                OwnerPasswordConfirmLabelCtrl.IsEnabled = false;
                OwnerPasswordConfirmCtrl.IsEnabled = false;
                OwnerPasswordConfirmCtrl.Text = string.Empty;

                PermissionPrintLabelCtrl.IsEnabled = false;
                PermissionPrintCtrl.IsEnabled = false;
                // Without an owner password, the print and edit lists move to their last item and
                // both copy checkboxes are checked and locked; for example, a print list of 3
                // items gets SelectedIndex 2.
                PermissionPrintCtrl.SelectedIndex = PermissionPrintCtrl.ItemsSource.Count - 1;
                PermissionEditLabelCtrl.IsEnabled = false;
                PermissionEditCtrl.IsEnabled = false;
                PermissionEditCtrl.SelectedIndex = PermissionEditCtrl.ItemsSource.Count - 1;
                PermissionCopyingCtrl.IsEnabled = false;
                PermissionCopyingCtrl.IsChecked = true;
                PermissionCopyingForAccessibilityCtrl.IsEnabled = false;
                PermissionCopyingForAccessibilityCtrl.IsChecked = true;
            }
            //resolve conflict
            if (UserPasswordEnabledCtrl.IsChecked == false && OwnerPasswordEnabledCtrl.IsChecked == false)
            {
                // With neither password checked (a null IsChecked counts as neither), the security
                // level is locked and set to index 1; with either checked it is unlocked but keeps
                // its current index.
                SecurityLevelLabelCtrl.IsEnabled = false;
                SecurityLevelCtrl.IsEnabled = false;
                SecurityLevelCtrl.SelectedIndex = 1;
            }
            else
            {
                SecurityLevelLabelCtrl.IsEnabled = true;
                SecurityLevelCtrl.IsEnabled = true;
            }
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// OnOK
        /// </summary>
        protected override void OnOK()
        {
            #region check input
            // Checks run in a fixed order: user password present, user confirmation matches, owner
            // password present, owner confirmation matches, then user and owner differ. The first
            // failure warns, focuses the offending box when there is one, and returns without
            // calling base.OnOK, so the dialog stays open and Config is untouched.
            if (UserPasswordEnabledCtrl.IsChecked == true)
            {
                if (string.IsNullOrEmpty(UserPasswordCtrl.Text))
                {
                    UserPasswordCtrl.Focus();
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_Protect_Error_Msg2"));
                    return;
                }
                // String != is an ordinal comparison, so a difference in case or whitespace counts
                // as a mismatch.
                if (UserPasswordCtrl.Text != UserPasswordConfirmCtrl.Text)
                {
                    UserPasswordConfirmCtrl.Focus();
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_PasswordNotMatch"));
                    return;
                }
            }
            if (OwnerPasswordEnabledCtrl.IsChecked == true)
            {
                if (string.IsNullOrEmpty(OwnerPasswordCtrl.Text))
                {
                    OwnerPasswordCtrl.Focus();
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_Protect_Error_Msg2"));
                    return;
                }
                if (OwnerPasswordCtrl.Text != OwnerPasswordConfirmCtrl.Text)
                {
                    OwnerPasswordConfirmCtrl.Focus();
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_PasswordNotMatch"));
                    return;
                }
            }
            if (UserPasswordEnabledCtrl.IsChecked == true && OwnerPasswordEnabledCtrl.IsChecked == true)
            {
                // Applied only when both sections are enabled; this warning focuses no box.
                if (UserPasswordCtrl.Text == OwnerPasswordCtrl.Text)
                {
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_UserAndPermissionPasswordMustDiff"));
                    return;
                }
            }
            #endregion

            #region set value
            // Created lazily on the first successful OK; later OKs reuse the same object.
            if (Config == null)
            {
                Config = new ConfigProperties();
            }
            Config.CurrentPassword = Set.GetString(514);

            Config.UserPassword = UserPasswordCtrl.Text;
            // IsChecked == true maps both false and null to 0.
            Config.UserPasswordEnabled = UserPasswordEnabledCtrl.IsChecked == true ? 1 : 0;

            Config.OwnerPassword = OwnerPasswordCtrl.Text;
            Config.OwnerPasswordEnabled = OwnerPasswordEnabledCtrl.IsChecked == true ? 1 : 0;

            Config.Permission = GetPermission();

            // The stored level is the selected item's Tag parsed as an int, not the list index.
            Config.SecurityLevel = int.Parse(SecurityLevelCtrl.GetItemAt(SecurityLevelCtrl.SelectedIndex).Tag.ToString());
            #endregion

            // Reached only after every check has passed and all Config fields have been written.
            base.OnOK();
        }

        /// <summary>
        /// init controls
        /// </summary>
        bool InitControl()
        {
            // Reads the stored settings from Set by integer key. It restores the password and
            // permission widgets only when the stored security level is 2. In every case it
            // selects the security level item whose Tag equals the value read from key 525, and it
            // always returns true.
            int userpasswordEnabled = Set.GetInt(515);
            string userPassword = Set.GetString(516);
            int ownerpasswordEnabled = Set.GetInt(517);
            string ownerPassword = Set.GetString(518);
            int securityLevel = Set.GetInt(519);
            int optimized = Set.GetInt(525);
            int permission = Set.GetInt(520);

            // Any other stored level leaves both password checkboxes unchecked, with the password
            // and permission widgets at their layout defaults.
            if (securityLevel == 2)
            {
                UserPasswordEnabledCtrl.IsChecked = userpasswordEnabled > 0 ? true : false;
                // A non-empty stored password fills both the box and its confirmation so they
                // match at OK; an empty one fills both with DummyPassword instead.
                if (!string.IsNullOrEmpty(userPassword))
                {
                    UserPasswordCtrl.Text = userPassword;
                    UserPasswordConfirmCtrl.Text = userPassword;
                }
                else
                {
                    UserPasswordCtrl.Text = DummyPassword;
                    UserPasswordConfirmCtrl.Text = DummyPassword;
                }

                OwnerPasswordEnabledCtrl.IsChecked = ownerpasswordEnabled > 0 ? true : false;
                if (!string.IsNullOrEmpty(ownerPassword))
                {
                    OwnerPasswordCtrl.Text = ownerPassword;
                    OwnerPasswordConfirmCtrl.Text = ownerPassword;
                }
                else
                {
                    OwnerPasswordCtrl.Text = DummyPassword;
                    OwnerPasswordConfirmCtrl.Text = DummyPassword;
                }

                //permission
                int PrintingPermission = permission & 0x804;
                // The print item is chosen by comparing its Tag text with permission & 0x804 in
                // decimal; for example, permission 0xF3C masks to 0x804, which matches the tag
                // "2052". If no tag matches, the selection is left unchanged; if several match,
                // the last one wins.
                foreach (Data data in PermissionPrintCtrl.ItemsSource)
                {
                    if (data.Tag.ToString() == PrintingPermission.ToString())
                    {
                        PermissionPrintCtrl.SelectedIndex = data.DataSourceIndex;
                    }
                }

                int EditPermission = permission & 0x528;
                // Same matching for the edit list with mask 0x528; for example, 0xF3C & 0x528
                // gives 0x528, which matches the tag "1320".
                foreach (Data data in PermissionEditCtrl.ItemsSource)
                {
                    if (data.Tag.ToString() == EditPermission.ToString())
                    {
                        PermissionEditCtrl.SelectedIndex = data.DataSourceIndex;
                    }
                }

                // Bits 0x10 and 0x200 each drive one checkbox; for example, permission 0x210
                // checks both boxes, while 0x200 checks only the accessibility box.
                if ((permission & 0x0010) > 0)
                {
                    PermissionCopyingCtrl.IsChecked = true;
                }
                else
                {
                    PermissionCopyingCtrl.IsChecked = false;
                }
                if ((permission & 0x0200) > 0)
                {
                    PermissionCopyingForAccessibilityCtrl.IsChecked = true;
                }
                else
                {
                    PermissionCopyingForAccessibilityCtrl.IsChecked = false;
                }
            }
            else
            {
                UserPasswordEnabledCtrl.IsChecked = false;
                OwnerPasswordEnabledCtrl.IsChecked = false;
            }
            //encrypt type
            foreach (Data data in SecurityLevelCtrl.ItemsSource)
            {
                // Matched against the value read from key 525, not against securityLevel, and this
                // runs whichever branch was taken above.
                if (data.Tag.ToString() == optimized.ToString())
                {
                    SecurityLevelCtrl.SelectedIndex = data.DataSourceIndex;
                }
            }

            return true;
        }

        /// <summary>
        /// GetPermission
        /// </summary>
        private int GetPermission()
        {
            // Adds the print and edit items' Tag integers, plus 0x10 when copying is checked and
            // 0x200 when copying for accessibility is checked; a missing selection or a
            // non-numeric tag falls back to 0x804 or 0x528.
            int value = 0;
            var printingPermission = 0x804;   //DefaultPrinting
            try
            {
                // Any exception from GetItemAt or int.Parse is swallowed, and the default set just
                // above is kept.
                printingPermission = int.Parse(PermissionPrintCtrl.GetItemAt(PermissionPrintCtrl.SelectedIndex).Tag.ToString());
            }
            catch (Exception)
            {
            }

            var editPermission = 0x528;  //DefaultEditing
            try
            {
                editPermission = int.Parse(PermissionEditCtrl.GetItemAt(PermissionEditCtrl.SelectedIndex).Tag.ToString());
            }
            catch (Exception)
            {
            }

            var copyingPermission = PermissionCopyingCtrl.IsChecked == true ? 0x0010 : 0; //DefaultCopying
            var copyingForAccess = PermissionCopyingForAccessibilityCtrl.IsChecked == true ? 0x0200 : 0;
            // Addition equals a bitwise OR only while the parts share no bits. With all defaults
            // and both boxes checked, 0x804 + 0x528 + 0x10 + 0x200 = 0xF3C (3900), which
            // InitControl's masks split back into the same four parts.
            value = printingPermission + editPermission + copyingPermission + copyingForAccess;
            return value;
        }
        #endregion
    }
}
