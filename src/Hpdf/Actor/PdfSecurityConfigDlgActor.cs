/*
 * Builds the parameters for the PDF security dialog from the current frame's open document.
 * OnGetDefault fills a per-frame cache, Frame.PdfSecureConfigSet, on first use through
 * GetPdfSecurityInfo. GetPdfSecurityInfo reopens the local file and asks the user for a password
 * until the file reports an authentication mode other than the user mode. The cache and the dialog
 * set are paired through Clone in OnGetDefault and, the other way round, in OnExecute. A failed
 * read discards the cache, so the next call reads the file again.
 */
using System;
using Talretec.Controls;
using TalretecParameterSetModule;
using Hpdf.Dialogs;

namespace Hpdf.Actor
{
    /// <summary>
    /// Pdf文件安全设置对话框Actor
    /// </summary>
    internal class PdfSecurityConfigDlgActor : HpdfDlgActor
    {
        
        /// <summary>
        /// Resolved on every access, so each use refers to whichever frame is current at that
        /// moment.
        /// </summary>
        private HpdfFrame Frame
        {
            get
            {
                return HpdfApp.Instance.Current;
            }
        }

        /// <summary>
        /// Returns false without touching the set when the product profile does not need
        /// PDF-to-office support.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (!HpdfApp.ProductProfile.NeedPdfToOffice())
            {
                return false;
            }

            // The cache is filled once per frame. On a failed read it is disposed and reset to
            // null so it is not reused half-filled.
            if (Frame.PdfSecureConfigSet == null)
            {
                Frame.PdfSecureConfigSet = new TalretecParameterSet((int)ASCPropertyDialog.PDF_SECURITY_CONFIGURE_DLG_BASIC_SET);
                if (!GetPdfSecurityInfo(ref  Frame.PdfSecureConfigSet))
                {
                    Frame.PdfSecureConfigSet.Dispose();
                    Frame.PdfSecureConfigSet = null;
                    return false;
                }
            }
            Frame.PdfSecureConfigSet.Clone(set);

            return base.OnGetDefault(ref set);
        }
        
        /// <summary>
        /// 读取目标文件当前加密状态配置
        /// </summary>
        /// <param name="set">输入读取到的参数结合</param>
        /// <returns>是否读取成功</returns>
        private bool GetPdfSecurityInfo(ref TalretecParameterSet set)
        {
            // result stays false unless a non-user authentication mode is reached, so every early
            // exit and the catch path report failure.
            var result = false;
            try
            {
                int encAlgorithm = 0;
                int permissions = 0;
                int encMode = (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_USER;

                string password = Frame.DocumentProxy.GetPassword();

                int i = 0;
                // The counter is compared first and incremented after, so i is 1 in the first
                // pass. If ten passes go by without a break, the test 10 < 10 fails, i ends at 11
                // and the method returns false.
                for(; i++ <MaxTryCount;)
                {
                    HpdfAppModule.PdfToPdfUtil.Open(Frame.DocumentProxy.GetLocalPath(), password);
                    if(HpdfAppModule.PdfToPdfUtil.IsLoaded())
                    {
                        encMode = HpdfAppModule.PdfToPdfUtil.GetAuthenticationMode();
                        encAlgorithm = HpdfAppModule.PdfToPdfUtil.GetEncryptionAlgorithm();
                        permissions = HpdfAppModule.PdfToPdfUtil.GetPermissions();
                    }

                    HpdfAppModule.PdfToPdfUtil.Close();

                    // Leaving the loop needs a mode other than the user mode; a file that fails to
                    // load keeps the previous mode and so asks for another password.
                    if(encMode != (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_USER)
                    {
                        break;
                    }

                    // The first pass tries the document's stored password silently. From the
                    // second pass on, the previous entry was rejected, so a warning comes before
                    // the next prompt.
                    if(i > 1)
                    {
                        HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_INVALID_PASSWORD"));
                    }
                    using(HpdfDocPasswordDlg dlg = new HpdfDocPasswordDlg(HpdfApp.ControlEngine))
                    {
                        dlg.PasswordLabelText = HpdfApp.StringManager.GetString("IDS_PermissionPassword");
                        dlg.Description = HpdfApp.StringManager.GetString("IDS_DocumentIsProtected");

                        // Cancelling the password dialog ends the read with false at once.
                        if(dlg.ShowDialog() == true)
                        {
                            password = dlg.Password;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                if(i >= MaxTryCount)
                {
                    return false;
                }

                // Only the password that opened the file is kept; the owner and user password
                // items are emptied, and permissions, algorithm and mode come from the last
                // successful open.
                if(encMode != (int)AuthenticationModeType.TALRETEC_PDFSDK_AMT_USER)
                {
                    set.SetString((int)ASCPROPERTY_ID.PDF_INPUT_PASSWORD, password);
                    set.SetString((int)ASCPROPERTY_ID.PDF_OWNER_PASSWORD, string.Empty);
                    set.SetString((int)ASCPROPERTY_ID.PDF_USER_PASSWORD, string.Empty);
                    set.SetInt((int)ASCPROPERTY_ID.PDF_PERMISSIONS, (int)ASC_TYPE.INT32, permissions);
                    set.SetInt((int)ASCPROPERTY_ID.PDF_ENCRYPTION_ALGORITHM, (int)ASC_TYPE.INT32, encAlgorithm);
                    set.SetInt((int)ASCPROPERTY_ID.PDF_AUTHENTICATION_MODE, (int)ASC_TYPE.INT32, encMode);

                    result = true;
                }
            }
            catch (Exception)
            {
                // Any exception while opening or reading the file is shown as a read error naming
                // the file path, and the method returns false.
                var message = string.Format(HpdfApp.StringManager.GetFormatString("IDS_READ_FILE_ERROR"), Frame.DocumentProxy.GetFilePath());
                HpdfApp.Framework.WarningMessage(message);
            }
            return result;
        }

        /// <summary>
        /// Before executing, the dialog set and the frame's cached set are paired through Clone,
        /// the opposite way to OnGetDefault.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            set.Clone(Frame.PdfSecureConfigSet);
            return base.OnExecute(set);
        }

        /// <summary>
        /// Upper bound on open attempts in GetPdfSecurityInfo, counting the first silent try with
        /// the stored password.
        /// </summary>
        static readonly int MaxTryCount = 10;
    }
}
