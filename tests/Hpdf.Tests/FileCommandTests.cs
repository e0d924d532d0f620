/*
 * Exercises file-menu actors through small subclasses that expose their protected hooks. These
 * cover dropping stale recent-file entries, turning page indexes into print ranges, validating
 * typed ranges, and mapping print, security and document-info settings between engine and dialog
 * parameter sets. Each converter test builds an engine set, converts it to a dialog set and checks
 * which items appear. It then converts back to see what the engine would receive. The security
 * test instead sets the dialog's static Config and lets the actor fill an engine set from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Hpdf.Actor;
using Hpdf.Define;
using Hpdf.Dialogs;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hpdf.Tests
{
    public class FileCommandTests
    {
        #region Recent files
        /// <summary>
        /// Calls OnRun with only an engine; the other two RunEventArgs arguments are null.
        /// </summary>
        private class DeleteNonFile : DeleteNonFileActor
        {
            public bool Run(Engine engine)
            {
                return OnRun(new RunEventArgs(engine, null, null));
            }
        }

        [Fact]
        public void DeleteNonFile_KeepsExistingAndOtherAppsFiles_DropsMissingAndUnreachableCloudFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "hpdf-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Pointing both config-home variables at the temp folder makes whatever the Engine
            // stores through either of them land there, and the finally block removes it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Environment.SetEnvironmentVariable("APPDATA", folder);
            try
            {
                Engine engine = new Engine("hoffice", "110", "Hpdf");
                string existing = Path.Combine(folder, "a.pdf");
                File.WriteAllText(existing, "%PDF-1.4");
                RecentManager recent = engine.RecentManager;
                // Four entries: another program's missing file, this program's missing file, a
                // remote address and an existing pinned file. Only the existing file and the other
                // program's entry survive, with the last-added entry listed first.
                recent.AddRecentFileList(new RecentFileData(Path.Combine(folder, "other.hwp"), "Hwp", false));
                recent.AddRecentFileList(new RecentFileData(Path.Combine(folder, "gone.pdf"), "Hpdf", false));
                recent.AddRecentFileList(new RecentFileData("http://localhost/netffice/docs/b.pdf", "Hpdf", false));
                recent.AddRecentFileList(new RecentFileData(existing, "Hpdf", true));

                Assert.True(new DeleteNonFile().Run(engine));

                // Reading through a new Engine checks the list as stored, not just the instance
                // the actor changed.
                List<RecentFileData> kept = new Engine("hoffice", "110", "Hpdf").RecentManager.GetRecentFileListInfos();
                Assert.Equal(new[] { existing, Path.Combine(folder, "other.hwp") }, kept.ConvertAll(info => info.PathName));
                // The pinned flag, the last constructor argument, survives the clean-up.
                Assert.True(kept[0].IsFixed);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
        #endregion

        #region Print
        private class Print : PrintDlgActor
        {
            /// <summary>
            /// Wraps the protected PageIndexesToString. It takes 0-based indexes and writes 1-based
            /// pages joined by ", ", collapsing consecutive runs to a-b.
            /// </summary>
            public string ToRanges(params int[] pageIndexes)
            {
                return PageIndexesToString(new List<int>(pageIndexes));
            }

            public bool IsValidRange(string range, int totalPageCount)
            {
                // Looked up by name as a non-public instance method. After a rename GetMethod
                // returns null, and after a change of parameter types Invoke throws.
                MethodInfo check = typeof(PrintDlgActor).GetMethod("IsValidCheckPageNumber", BindingFlags.Instance | BindingFlags.NonPublic);
                return (bool)check.Invoke(this, new object[] { range, totalPageCount });
            }

            public IParameterSetConverter Converter()
            {
                return OnCreateParameterSetConverter();
            }
        }

        /// <summary>
        /// For example, indexes 0,1,2,4,6,7 form the runs 0-2, 4 and 6-7, written one higher as
        /// 1-3, 5, 7-8.
        /// </summary>
        [Theory]
        [InlineData("1, 3, 5", 0, 2, 4)]
        [InlineData("1-3, 5, 7-8", 0, 1, 2, 4, 6, 7)]
        [InlineData("4", 3)]
        public void PrintSelected_PageIndexesBecomeRanges(string expected, params int[] pageIndexes)
        {
            Assert.Equal(expected, new Print().ToRanges(pageIndexes));
        }

        /// <summary>
        /// With five pages, spaces around numbers and dashes are allowed and order is free. A page
        /// above 5, page 0, an open-ended dash, a semicolon separator and an empty string are each
        /// rejected.
        /// </summary>
        [Theory]
        [InlineData("1-3, 5", true)]
        [InlineData(" 2 - 4 ,1", true)]
        [InlineData("6", false)]
        [InlineData("0", false)]
        [InlineData("2-", false)]
        [InlineData("1;3", false)]
        [InlineData("", false)]
        public void PrintDlg_ChecksPageRangeAgainstPageCount(string range, bool valid)
        {
            Assert.Equal(valid, new Print().IsValidRange(range, 5));
        }

        [Fact]
        public void PrintDlg_ConvertsPrintInfoToDialogAndBack()
        {
            // Range mode, custom range and copies sit in a PRINTINFO subset nested inside the
            // print engine set, which is where the converter reads them.
            TalretecParameterSet printInfo = new TalretecParameterSet((int)ASCPROPERTY_ID.PRINTINFO);
            printInfo.SetUInt((int)ASCPROPERTY_ID.PRINT_PAGE_RANGE_MODE, (int)ASC_TYPE.UINT32, 2);
            printInfo.SetString((int)ASCPROPERTY_ID.PRINT_CUSTOM_RANGE, "2-3");
            printInfo.SetUInt((int)ASCPROPERTY_ID.PRINT_COPIES, (int)ASC_TYPE.UINT32, 3);
            TalretecParameterSet engineSet = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_PRINT);
            engineSet.SetItemSet((int)ASCPROPERTY_ID.PRINTINFO, printInfo);
            IParameterSetConverter converter = new Print().Converter();

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal(2, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_RANGE));
            Assert.Equal("2-3", dlgSet.GetString((int)ASCPropertyDialog.PRINT_DLG_STRING_RANGE));
            Assert.Equal(3, dlgSet.GetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_COPIES));
            // Collate is absent from the engine subset, so no dialog item is created for it.
            // Setting it on the dialog side then shows it is written back into PRINTINFO.
            Assert.False(dlgSet.ItemExist((int)ASCPropertyDialog.PRINT_DLG_UINT32_COLLATE));

            dlgSet.SetUInt((int)ASCPropertyDialog.PRINT_DLG_UINT32_COLLATE, (int)ASC_TYPE.UINT32, 1);
            TalretecParameterSet back = converter.ToEngineSet(dlgSet).GetItemSet((int)ASCPROPERTY_ID.PRINTINFO);
            Assert.Equal("2-3", back.GetString((int)ASCPROPERTY_ID.PRINT_CUSTOM_RANGE));
            Assert.Equal(3, back.GetUInt((int)ASCPROPERTY_ID.PRINT_COPIES));
            Assert.Equal(1, back.GetUInt((int)ASCPROPERTY_ID.PRINT_COLLATE));
        }
        #endregion

        #region Security settings
        private class SecurityConfig : SaveProtectedConfigDlgActor
        {
            /// <summary>
            /// OnUpdateEngineSet reads the static HpdfSaveProtectedConfigDlg.Config, so the test
            /// fills that static first and no dialog is shown.
            /// </summary>
            public void DialogClosedWithOk(TalretecParameterSet engineSet)
            {
                OnUpdateEngineSet(engineSet);
            }
        }

        [Theory]
        [InlineData("open", "", 1, 0)]
        [InlineData("", "owner", 0, 1)]
        public void SecurityConfigDlg_HandsTheDialogsChoiceToTheSecurityAction(string userPassword, string ownerPassword, int userEnabled, int ownerEnabled)
        {
            // Each case supplies exactly one password, and each enabled flag comes out 1 only when
            // its password is non-empty. 0x804 | 0x10 is 0x814, which must reach the engine
            // unchanged.
            HpdfSaveProtectedConfigDlg.Config = new HpdfSaveProtectedConfigDlg.ConfigProperties()
            {
                CurrentPassword = "now",
                UserPassword = userPassword,
                OwnerPassword = ownerPassword,
                Permission = 0x804 | 0x10,
                SecurityLevel = 4,
            };
            TalretecParameterSet engineSet = new TalretecParameterSet(16399);

            new SecurityConfig().DialogClosedWithOk(engineSet);

            Assert.Equal("now", engineSet.GetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_CURRENT_PASSWORD));
            Assert.Equal(new[] { userEnabled, ownerEnabled }, new[] { engineSet.GetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_USER_PASSWORD_ENABLED), engineSet.GetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_OWNER_PASSWORD_ENABLED) });
            Assert.Equal(new[] { userPassword, ownerPassword }, new[] { engineSet.GetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_USER_PASSWORD), engineSet.GetString((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_OWNER_PASSWORD) });
            Assert.Equal(0x814, engineSet.GetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_PERMISSION));
            Assert.Equal(4, engineSet.GetInt((int)HpdfSetId.HPDFSETID_SECURITY.HPDFITID_SECURITY_SECURITY_LEVEL));
        }
        #endregion

        #region Document information
        private class DocInfo : DocInfoDlgActor
        {
            public IParameterSetConverter Converter()
            {
                return OnCreateParameterSetConverter();
            }
        }

        [Fact]
        public void DocInfoDlg_ShowsEngineItemsAndWritesNothingBack()
        {
            // The dialog reads engine items into fixed positions: file path to 2, title to 7,
            // modified date to 14, security method to 15 and signing permission to 22. Position 3
            // is not created.
            TalretecParameterSet engineSet = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_DOCUMENT);
            engineSet.SetString((int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_FILEPATH, "C:\\a.pdf");
            engineSet.SetString((int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_TITLE, "Title");
            engineSet.SetString((int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PDF_MODIFIEDDATE, "2026-12-10 08:00:00");
            engineSet.SetInt((int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_SECURITY_METHOD, (int)ASC_TYPE.INT32, 4);
            engineSet.SetInt((int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_SIGNING, (int)ASC_TYPE.INT32, 1);
            IParameterSetConverter converter = new DocInfo().Converter();

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal("C:\\a.pdf", dlgSet.GetString(2));
            Assert.Equal("Title", dlgSet.GetString(7));
            Assert.Equal("2026-12-10 08:00:00", dlgSet.GetString(14));
            Assert.Equal(4, dlgSet.GetInt(15));
            Assert.Equal(1, dlgSet.GetInt(22));
            Assert.False(dlgSet.ItemExist(3));

            // ToEngineSet copies nothing back, so even the title shown in the dialog is absent
            // from the returned set.
            Assert.False(converter.ToEngineSet(dlgSet).ItemExist((int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_TITLE));
        }
        #endregion
    }
}
