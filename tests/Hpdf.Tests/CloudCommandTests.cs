/*
 * Checks that the command which prunes recent files keeps cloud entries whose files exist on the
 * signed-in drive and drops the others. The test points the configuration and cloud-drive
 * environment variables at a fresh temporary folder and signs in through the login dialog. It then
 * adds three recent URLs, one of them for a file that is not on the drive, and runs the command. A
 * second Engine reads the list back from storage, which shows the result was persisted. The
 * finally block signs out, clears the drive variables and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Hpdf.Actor;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Xunit;

// The tests set the process environment (application data folder, cloud drive and account).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hpdf.Tests
{
    public class CloudCommandTests
    {
        /// <summary>
        /// Exposes the protected OnRun so the test can run the command directly with a bare
        /// RunEventArgs.
        /// </summary>
        private class DeleteNonFile : DeleteNonFileActor
        {
            public bool Run(Engine engine)
            {
                return OnRun(new RunEventArgs(engine, null, null));
            }
        }

        [Fact]
        public void DeleteNonFile_KeepsCloudFilesOnTheSignedInDrive_InAFolderOrAtItsRoot_DropsMissingOnes()
        {
            // A unique folder name keeps runs from sharing configuration or drive files.
            string folder = Path.Combine(Path.GetTempPath(), "hpdf-tests-" + Guid.NewGuid().ToString("N"));
            string drive = Path.Combine(folder, "drive");
            Directory.CreateDirectory(Path.Combine(drive, "docs"));
            File.WriteAllText(Path.Combine(drive, "docs", "b.pdf"), "%PDF-1.4");
            File.WriteAllText(Path.Combine(drive, "c.pdf"), "%PDF-1.4");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Environment.SetEnvironmentVariable("APPDATA", folder);
            Environment.SetEnvironmentVariable("HPDF_NETFFICE_DRIVE", drive);
            Environment.SetEnvironmentVariable("HPDF_NETFFICE_ACCOUNT", "reader");
            try
            {
                Engine engine = new Engine("hoffice", "110", "Hpdf");
                Assert.True(new NetfficeLoginWebViewDlg(engine).ShowDialog());
                RecentManager recent = engine.RecentManager;
                // Only docs/gone.pdf has no file under the drive folder, so it is the one entry
                // the command should remove.
                recent.AddRecentFileList(new RecentFileData("http://localhost/netffice/docs/gone.pdf", "Hpdf", false));
                recent.AddRecentFileList(new RecentFileData("http://localhost/netffice/c.pdf", "Hpdf", false));
                recent.AddRecentFileList(new RecentFileData("http://localhost/netffice/docs/b.pdf", "Hpdf", true));

                Assert.True(new DeleteNonFile().Run(engine));

                // The expected order, b.pdf before c.pdf, is the reverse of the order in which
                // they were added.
                List<RecentFileData> kept = new Engine("hoffice", "110", "Hpdf").RecentManager.GetRecentFileListInfos();
                Assert.Equal(new[] { "http://localhost/netffice/docs/b.pdf", "http://localhost/netffice/c.pdf" }, kept.ConvertAll(info => info.PathName));
            }
            finally
            {
                // Signing out and clearing the variables happens even when an assertion fails, so
                // the state does not leak into later tests.
                new TalretecOfficeModule.NetfficeUtilProxy().NetfficeLogout();
                Environment.SetEnvironmentVariable("HPDF_NETFFICE_DRIVE", null);
                Environment.SetEnvironmentVariable("HPDF_NETFFICE_ACCOUNT", null);
                Directory.Delete(folder, true);
            }
        }
    }
}
