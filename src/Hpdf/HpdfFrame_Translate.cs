/*
 * Runs a translator-session check behind a progress dialog and pushes the outcome to the frame's
 * translate manager. CheckTranslatorValidSession starts the dialog with a
 * HpdfTranslateCheckSession as its site. The engine calls Run, which asks the session proxy
 * whether the user is logged in and, if so, whether the session is still valid; Complete then
 * applies those two flags. Cancel instead clears the state to not-logged-in and logs out. Both
 * paths end by refreshing the document title, and logout signs out of the shared cloud account as
 * well as the translator.
 */
using System;
using System.Diagnostics;
using Talretec.Controls;
using Talretec.Controls.ProgressDlg;
using TalretecOfficeModule;

namespace Hpdf
{
    public class HpdfTranslateCheckSession : IProgressEngineSite
    {
        HpdfFrame Frame { get => HpdfApp.Instance.Current; }

        public int Id { get; set; }
        public bool IsLogin { get; set; }
        public bool IsValidSession { get; set; }

        public HpdfTranslateCheckSession()
        {
        }

        public bool IsSupportCancel()
        {
            return true;
        }

        public void Cancel()
        {
            // Closes the dialog registered under the same Id, then treats the user as logged out.
            HpdfApp.Framework.ProgressDlg(Id, String.Empty, String.Empty, (int)ProgressState.STATE_CANCEL, null, false);
            Frame.LogoutTranslate();
            Frame.SetTranslateState(false, false);
            HpdfApp.Framework.Update((int)AttrType.UpdateType.UPDATE_DOCUMENT_TITLE, false);
            Trace.WriteLine("HpdfTranslateCheckSession::Cancel");
        }

        public IntPtr Run()
        {
            Trace.WriteLine("HpdfTranslateCheckSession::Run - Start");

            TalretecTranslatorSessionUIProxy sessionUIProxy = new TalretecTranslatorSessionUIProxy();
            if (sessionUIProxy == null)
            {
                return IntPtr.Zero;
            }

            // Reset first so a run that reports not logged in never keeps a valid flag from an
            // earlier run; validity is only checked when logged in.
            IsValidSession = false;
            IsLogin = sessionUIProxy.IsLogined();
            if (IsLogin)
            {
                IsValidSession = sessionUIProxy.CheckValidSession();
            }

            Trace.WriteLine("HpdfTranslateCheckSession::Run - End");

            return IntPtr.Zero;
        }

        public void Complete(IntPtr param)
        {
            Trace.WriteLine(String.Format("HpdfTranslateCheckSession::Complete - {0}, {1}", IsLogin.ToString(), IsValidSession.ToString()));

            Frame.SetTranslateState(IsLogin, IsValidSession);
            // Logged in with an invalid session is the one case that forces a logout; not being
            // logged in needs nothing more.
            if (IsLogin && !IsValidSession)
            {
                Frame.LogoutTranslate();
            }

            HpdfApp.Framework.Update((int)AttrType.UpdateType.UPDATE_DOCUMENT_TITLE, false);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 프레임의 번역: 번역 작업자, 엔진의 프레임 프록시(번역 관리자), 번역 계정 세션.
    /// </summary>
    public sealed partial class HpdfFrame
    {
        private const int TranslateSessionProgressId = 0x7A01;

        private HpdfTranslateWorker translateWorker;

        public HpdfAppModule.HpdfFrameProxy FrameProxy
        {
            get { return frameProxy; }
        }

        public HpdfTranslateWorker TranslateWorker
        {
            // Created lazily on first access and reused after that.
            get { return translateWorker ?? (translateWorker = new HpdfTranslateWorker()); }
        }

        /// <summary>Checks the translator session on the progress dialog; its end sets the translate state.</summary>
        public void CheckTranslatorValidSession()
        {
            HpdfAppModule.HpdfTranslateManagerProxy manager = FrameProxy.GetTranslateManager();
            // No manager, or a refused BeginSessionCheck, means no dialog and no state change.
            if (manager == null || !manager.BeginSessionCheck())
                return;

            HpdfTranslateCheckSession session = new HpdfTranslateCheckSession() { Id = TranslateSessionProgressId };
            HpdfApp.Framework.ProgressDlg(session.Id, HpdfApp.StringManager.GetString("IDS_TranslateCaption"), HpdfApp.StringManager.GetString("IDS_TranslateCheckSession"), (int)ProgressState.STATE_START, session, true);
        }

        public void SetTranslateState(bool isLogin, bool isValidSession)
        {
            HpdfAppModule.HpdfTranslateManagerProxy manager = FrameProxy.GetTranslateManager();
            if (manager != null)
                manager.SetSessionState(isLogin, isValidSession);
        }

        /// <summary>Logs out of the translator and of the cloud account it shares.</summary>
        public void LogoutTranslate()
        {
            NetfficeUtilProxy utilNetffice = new NetfficeUtilProxy();
            // The cloud logout runs only when its protocol module starts; the translator logout
            // and SetLogin(false) run regardless.
            if (utilNetffice.InitProtocolModule())
                utilNetffice.NetfficeLogout();
            new TalretecTranslatorSessionUIProxy().Logout();

            HpdfAppModule.HpdfTranslateManagerProxy manager = FrameProxy.GetTranslateManager();
            if (manager != null)
                manager.SetLogin(false);
        }
    }
}
