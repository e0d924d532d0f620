using System;
using System.Diagnostics;
using Talretec.Controls;
using Talretec.Controls.Command;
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
}
