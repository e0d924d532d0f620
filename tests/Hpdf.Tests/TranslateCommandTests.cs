using System;
using System.IO;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using Xunit;

namespace Hpdf.Tests
{
    // The translate actors and updaters reach the frame (HpdfFrame holds WPF views) before any rule, so the language-pair
    // checks, the exchange of languages and the start/cancel/reset state machine do not load under Mono (nor does the
    // registry's search of the program's types). What loads is the translator session check the frame runs after a log
    // in or out: the rule the start, log-in and payment commands rest on.
    [Collection("Netffice session")]
    public class TranslateCommandTests
    {
        [Fact]
        public void SessionCheck_NoLogin_ThenSharedCloudLogin_ThenExpiredSession()
        {
            // A fresh GUID-named folder per run keeps runs from sharing session state. The two
            // variables point the session code at it.
            string drive = Path.Combine(Path.GetTempPath(), "hpdf-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(drive);
            Environment.SetEnvironmentVariable("HPDF_NETFFICE_DRIVE", drive);
            Environment.SetEnvironmentVariable("HPDF_NETFFICE_ACCOUNT", "reader");
            try
            {
                // Logging out first keeps a login left by an earlier test from passing the first
                // check.
                new NetfficeUtilProxy().NetfficeLogout();
                HpdfTranslateCheckSession check = new HpdfTranslateCheckSession();
                check.Run();
                Assert.False(check.IsLogin);
                Assert.False(check.IsValidSession);

                // The login dialog must report success. The next check then sees both a login and
                // a valid session.
                Assert.True(new NetfficeLoginWebViewDlg(null).ShowDialog());
                check.Run();
                Assert.True(check.IsLogin);
                Assert.True(check.IsValidSession);

                // Deleting the folder keeps the login but must make the session invalid, so the
                // check has to tell the two apart.
                Directory.Delete(drive);
                check.Run();
                Assert.True(check.IsLogin);
                Assert.False(check.IsValidSession);
            }
            finally
            {
                // Logging out and clearing both variables leaves the next test in the "Netffice
                // session" collection logged out.
                new NetfficeUtilProxy().NetfficeLogout();
                Environment.SetEnvironmentVariable("HPDF_NETFFICE_DRIVE", null);
                Environment.SetEnvironmentVariable("HPDF_NETFFICE_ACCOUNT", null);
                // The folder is usually already deleted by then, so it is removed only if it still
                // exists.
                if (Directory.Exists(drive))
                    Directory.Delete(drive);
            }
        }
    }
}
