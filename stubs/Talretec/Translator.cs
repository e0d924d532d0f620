// Stand-in for the translator account of the Talretec framework (TalretecOfficeModule.TalretecTranslatorSessionUIProxy).
// The translator shares its sign-in with the cloud account (NetfficeUtilProxy): the login web view signs in both,
// and logging out of one logs out of the other. Its account, payment and expert-translation pages are pages of
// this machine (HpdfTranslateManagerProxy.SiteUrl, http://localhost/...).
using System;
using HpdfAppModule;

namespace TalretecOfficeModule
{
    public class TalretecTranslatorSessionUIProxy
    {
        public bool IsLogined()
        {
            return NetfficeUtilProxy.IsLoggedIn;
        }

        /// <summary>The shared session is still there (signed in, and the service reachable).</summary>
        public bool CheckValidSession()
        {
            return new NetfficeUtilProxy().FindSessionByNetfficeDriveUrl();
        }

        /// <summary>The translator takes the session the login web view started; there is no other sign-in step.</summary>
        public void Login()
        {
        }

        public void Logout()
        {
            new NetfficeUtilProxy().NetfficeLogout();
        }

        /// <summary>The signed-in account: the cloud session's account.</summary>
        public string GetLoginUserId()
        {
            return IsLogined() ? new NetfficeUtilProxy().GetAccountName() : string.Empty;
        }

        public string GetUserInfoUrl()
        {
            return HpdfTranslateManagerProxy.SiteUrl + "/account";
        }

        public string GetUserPaymentUrl()
        {
            return HpdfTranslateManagerProxy.SiteUrl + "/payment";
        }

        public string GetExpertTranslationUrl()
        {
            return HpdfTranslateManagerProxy.SiteUrl + "/expert";
        }
    }
}
