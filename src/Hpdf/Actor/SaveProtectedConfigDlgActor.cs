/*
 * Fills the security parameter set for the save-protected dialog. It either copies the last saved
 * configuration or reads protection details from the open PDF. The static
 * HpdfSaveProtectedConfigDlg.Config is the shared state that picks the source: while it is null,
 * OnGetDefault reopens the document through PdfToPdfUtil and may ask for a permission password.
 * Once Config is set, both OnGetDefault and OnUpdateEngineSet copy its values. Document reading
 * runs an open, inspect, close cycle up to MaxTryCount times, and any failure ends in an
 * access-denied warning.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Talretec.Controls;
using TalretecParameterSetModule;
using Hpdf.Define;

using Hpdf.Dialogs;
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
    class SaveProtectedConfigDlgActor : HpdfDlgActor
    {
        /// <summary>
        /// Re-read on every access, so it follows whichever frame is current.
        /// </summary>
        HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }

        /// <summary>
        /// Limits GetDocumentSecurityInfo to 10 opens; once i passes it the method returns false.
        /// </summary>
        static readonly int MaxTryCount = 10;

        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            // The base call runs first, so on an early false return the set keeps only the base
            // defaults.
            base.OnGetDefault(ref set);

            bool result = false;

            if (!HpdfApp.ProductProfile.NeedPdfToOffice())
                return false;

            // No saved config means the dialog has not stored one yet, so values come from the
            // document itself.
            if (HpdfSaveProtectedConfigDlg.Config == null)
                result = GetDocumentSecurityInfo(ref set);
            else
                result = GetLastSetting(ref set);
                
            return result;
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // Returns without writing when Config is null.
            GetLastSetting(ref engineSet);
        }

        private bool GetLastSetting(ref TalretecParameterSet set)
        {
            if (HpdfSaveProtectedConfigDlg.Config == null)
                return false;

            string userPassword = HpdfSaveProtectedConfigDlg.Config.UserPassword;
            string ownerPassword = HpdfSaveProtectedConfigDlg.Config.OwnerPassword;
            // Always written as owner mode, whatever the saved config holds.
            int autMode = (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_OWNER;
            int permit = HpdfSaveProtectedConfigDlg.Config.Permission;
            int safeLevel = HpdfSaveProtectedConfigDlg.Config.SecurityLevel;

            set.SetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_CURRENT_PASSWORD, HpdfSaveProtectedConfigDlg.Config.CurrentPassword);
            // Each enabled flag comes from its password's emptiness: "" or null gives 0, "abc"
            // gives 1.
            set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_USER_PASSWORD_ENABLED, 5, string.IsNullOrEmpty(userPassword) ? 0 : 1);
            set.SetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_USER_PASSWORD, userPassword);
            set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_OWNER_PASSWORD_ENABLED, 5, string.IsNullOrEmpty(ownerPassword) ? 0 : 1);
            set.SetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_OWNER_PASSWORD, ownerPassword);
            set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_AUTHENTIFICATION, 5, autMode);
            set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_SECURITY_LEVEL, 5, safeLevel);
            set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_PERMISSION, 5, permit);
            return true;
        }

        private bool GetDocumentSecurityInfo(ref TalretecParameterSet set)
        {
            bool result = false;

            try
            {
                // These locals live outside the loop, so the flags keep their values from an
                // earlier pass if no branch below matches.
                bool loaded = false;
                int securityLevel = 0;
                int permissibles = 0;
                int mode = (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_USER;
                bool openPw = false;
                bool securityPw = false; ;
                string password = Frame.DocumentProxy.GetPassword();

                int i = 0;
                // Pre-increment makes i run 1 to 10; after the last pass it is 11, which the check
                // below catches.
                for (; ++i <= MaxTryCount; )
                {
                    // The first pass uses the document's stored password; later passes use what
                    // the user typed.
                    HpdfAppModule.PdfToPdfUtil.Open(Frame.DocumentProxy.GetLocalPath(), password);
                    loaded = HpdfAppModule.PdfToPdfUtil.IsLoaded();

                    if (loaded)
                    {
                        mode = HpdfAppModule.PdfToPdfUtil.GetAuthenticationMode();
                        securityLevel = (int)HpdfAppModule.PdfToPdfUtil.GetEncryptionAlgorithm();
                        permissibles = HpdfAppModule.PdfToPdfUtil.GetPermissions();
                        // Tests an empty user password, then the candidate as user and as owner
                        // password, to classify which passwords the file has.
                        bool checkEmpty = HpdfAppModule.PdfToPdfUtil.CheckUserPassword(string.Empty);
                        bool checkU = HpdfAppModule.PdfToPdfUtil.CheckUserPassword(password);
                        bool checkO = HpdfAppModule.PdfToPdfUtil.CheckOwnerPassword(password);

                        // Example: candidate "x", empty user password fails, owner check passes,
                        // so the last branch sets both flags (open and permission passwords).
                        if ((string.IsNullOrEmpty(password) && !checkU && !checkO))
                        {
                            openPw = false;
                            securityPw = false;
                        }
                        else if (!string.IsNullOrEmpty(password) && checkU == true && checkO == true)
                        {
                            openPw = true;
                            securityPw = false;
                        }
                        else if (!string.IsNullOrEmpty(password) && checkEmpty == true && checkO == true)
                        {
                            openPw = false;
                            securityPw = true;
                        }
                        else if (!string.IsNullOrEmpty(password) && checkEmpty == false)
                        {
                            if (checkO)
                            {
                                openPw = true;
                                securityPw = true;
                            }
                        }
                    }

                    // Closed before the load check, so it is also closed when the load failed.
                    HpdfAppModule.PdfToPdfUtil.Close();

                    // Deliberately routed into the catch below, which shows the access-denied
                    // warning.
                    if (!loaded)
                        throw new Exception();

                    // Any mode other than the user mode ends the loop and keeps the values just
                    // read; staying in user mode leads to a password prompt.
                    if (mode != (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_USER)
                        break;

                    // Skipped on the first pass because that password was not typed by the user.
                    if (i > 1)
                        //잘못된 비밀번호를 입력하셨습니다.
                        HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_INVALID_PASSWORD"));

                    using (HpdfPasswordDialog dlg = new HpdfPasswordDialog(HpdfApp.ControlEngine))
                    {
                        dlg.PasswordLabelText = HpdfApp.StringManager.GetString("IDS_PermissionPassword"); // 권한 암호
                        dlg.Description = HpdfApp.StringManager.GetString("IDS_DocumentIsProtected");      // 현재 문서는 사용 권한으로 암호화 되어 있습니다.
                        // Cancel returns false, and the set is left unwritten.
                        if (dlg.ShowDialog().GetValueOrDefault() != true)
                            return false;
                        password = dlg.Password;
                    }
                }

                // All attempts used without leaving user mode.
                if (i > MaxTryCount)
                    return false;

                // Only reached through the break, so this always holds here. The new password
                // fields are cleared, and the password that worked is kept as the current one.
                if (mode != (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_USER)
                {
                    set.SetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_CURRENT_PASSWORD, password);
                    set.SetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_USER_PASSWORD, string.Empty);
                    set.SetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_OWNER_PASSWORD, string.Empty);
                    set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_AUTHENTIFICATION, 5, mode);
                    set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_SECURITY_LEVEL, 5, securityLevel);
                    set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_PERMISSION, 5, permissibles);
                    set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_USER_PASSWORD_ENABLED, 5, openPw ? 1 : 0);
                    set.SetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_OWNER_PASSWORD_ENABLED, 5, securityPw ? 1 : 0);
                    result = true;
                }
                                      
            }
            catch (Exception)
            {
                //'%1' 파일에서 액세스가 거부되었습니다.
                string msg = string.Format(HpdfApp.StringManager.GetFormatString("IDS_TALRETEC_BASE_ERROR_ACCESS_DENIED1"), Frame.DocumentProxy.GetFilePath());
                // Catches every exception in the block; result stays false.
                HpdfApp.Framework.WarningMessage(msg);
            }
            return result;
        }
    }
}
