// Stand-in for the framework's online links and its own small dialogs (Talretec.Office.Util.OfficeUtil,
// Talretec.Office.Dlg, Talretec.Frame.Dlg) and for the licence server's certification proxy
// (TalretecOfficeModule). Online pages (help, homepage, purchase, feedback, Q&A) are opened in the browser
// at the address the setting HPDF_ONLINE_URL names, by default http://localhost/hpdf (this machine); a
// purchase made there is not known to the program, so the licence stays invalid. The framework's about
// dialog shows its layout; its settings, language, Q&A and document-authentication dialogs are plain:
// they answer as a user who presses OK. The licence server always refuses.
using System;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Office.Dlg;

namespace Talretec.Office.Util
{
    public static class OfficeUtil
    {
        public static void DoHelp(Engine engine)
        {
            Open(PathManager.OnlineUrl + "/help");
        }

        public static void DoOnline(Engine engine)
        {
            Open(PathManager.OnlineUrl + "/online");
        }

        public static void DoHomepage(Engine engine)
        {
            Open(PathManager.OnlineUrl);
        }

        public static void DoBugBoard(Engine engine, string url)
        {
            Open(url);
        }

        /// <summary>The purchase page; billing is not part of this stand-in, so nothing is ever paid.</summary>
        public static void DoBuyProduct(Engine engine)
        {
            Open(PathManager.OnlineUrl + "/buy");
        }

        public static void DoUserFeedback(Engine engine, string productVersion)
        {
            Open(PathManager.OnlineUrl + "/feedback?version=" + Uri.EscapeDataString(productVersion ?? string.Empty));
        }

        private static void Open(string url)
        {
            NativeMethods.ShellExecute(IntPtr.Zero, "open", url, null, null, NativeMethods.ShowCommands.SW_SHOWNORMAL);
        }
    }
}

namespace Talretec.Office.Dlg
{
    /// <summary>The framework's about dialog, built from its layout: it shows the items the program fills (logo 0,
    /// product facts 1-4, folders 5-9) read-only; OK closes it.</summary>
    public class AboutDlg : ParameterSetDlg
    {
        public AboutDlg(Engine engine)
            : base(engine, "AboutDlg.xml")
        {
            Caption = engine.StringManager.GetString("IDS_About", true);
        }

        public override bool? ShowDialog()
        {
            ShowItems(0, 9);
            return base.ShowDialog();
        }
    }

    /// <summary>The framework's web questions-and-answers view.</summary>
    public class WebQnADlg : ParameterSetDlg
    {
        public WebQnADlg(Engine engine)
            : base(engine, "WebQnADlg.xml")
        {
        }

        public override bool? ShowDialog()
        {
            return true;
        }
    }
}

namespace Talretec.Frame.Dlg
{
    /// <summary>The framework's settings dialog.</summary>
    public class UserConfigDlg : ParameterSetDlg
    {
        public UserConfigDlg(Engine engine, object frameEngine)
            : base(engine, "UserConfigDlg.xml")
        {
        }

        public override bool? ShowDialog()
        {
            return true;
        }
    }

    /// <summary>The framework's language settings dialog.</summary>
    public class LanguageSettingsDlg : ParameterSetDlg
    {
        public LanguageSettingsDlg(Engine engine)
            : base(engine, "LanguageSettingsDlg.xml")
        {
        }

        public override bool? ShowDialog()
        {
            return true;
        }
    }
}

namespace TalretecOfficeModule
{
    /// <summary>The licence server's product-ID service: not reachable, so it always refuses.</summary>
    public class TalretecCertificationProxy : IDisposable
    {
        public bool InvalidateProductID()
        {
            return false;
        }

        public bool ValidateProductID()
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}

namespace Talretec.Office.Dlg
{
    /// <summary>The framework's document-authentication dialogs (register, update, history): plain.</summary>
    public class DocAuthRegisterDlg : ParameterSetDlg
    {
        public DocAuthRegisterDlg(Engine engine)
            : base(engine, "DocAuthRegisterDlg.xml")
        {
        }

        public override bool? ShowDialog()
        {
            return true;
        }
    }

    public class DocAuthUpdateDlg : DocAuthRegisterDlg
    {
        public DocAuthUpdateDlg(Engine engine)
            : base(engine)
        {
        }
    }

    public class DocAuthHistoryDlg : DocAuthRegisterDlg
    {
        public DocAuthHistoryDlg(Engine engine)
            : base(engine)
        {
        }
    }
}
