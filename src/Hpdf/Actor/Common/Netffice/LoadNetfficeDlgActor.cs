/*
 * Opens a PDF from Netffice once the protocol module initializes. An existing session goes
 * straight to the Netffice open dialog. Without a session the login web view is shown first, and
 * the dialog opens only after a successful login.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Hpdf.Dialogs;
using TalretecOfficeModule;

namespace Hpdf.Actor
{
    class LoadNetfficeDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var netfficeProxy = new NetfficeUtilProxy();
            // A failed protocol initialization is the only path that returns false; a cancelled
            // login still returns true.
            if (!netfficeProxy.InitProtocolModule())
                return false;

            if (netfficeProxy.FindSessionByNetfficeDriveUrl())
            {
                OpenNetfficeFileDialog();
            }
            else
            {
                var commLoginWeb = new NetfficeLoginWebViewDlg(HpdfApp.ControlEngine);
                if (commLoginWeb.ShowDialog() == true)
                {
                    OpenNetfficeFileDialog();
                    // The frame is refreshed only after a login, not when a session already
                    // existed.
                    HpdfApp.Instance.Current.Update(-1);
                }
            }
            return true;
        }

        private void OpenNetfficeFileDialog()
        {
            var engine = HpdfApp.ControlEngine;
            var fileDialog = new NetfficeFileDlg(engine, CommonNetfficeFileDlg.NetfficeDlgType.Open);
            string strFilter = engine.StringManager.GetString("IDS_Filter_All", false);
            fileDialog.AddFilter(strFilter);
            strFilter = engine.StringManager.GetString("IDS_Filter_PDF", false);
            fileDialog.AddFilter(strFilter);
            fileDialog.SetDefaultExt(".pdf");
            if (fileDialog.ShowDialog() == true)
            {
                string path = fileDialog.GetPathName();
                if (!string.IsNullOrEmpty(path))
                {
                    // A chosen non-empty path is opened in the current frame, and the dialog is
                    // disposed whether or not the user confirmed.
                    HpdfApp.Instance.Current.OpenDocument(path, "");
                }
            }
            fileDialog.Dispose();
        }
    }
}
