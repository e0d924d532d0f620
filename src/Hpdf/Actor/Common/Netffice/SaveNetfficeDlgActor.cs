/*
 * Saves the current document to Netffice, using the same session check and login flow as the load
 * actor. It shows a save dialog that proposes a default file name and offers only the PDF filter.
 */
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Hpdf.Dialogs;
using TalretecOfficeModule;

namespace Hpdf.Actor
{
    class SaveNetfficeDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var netfficeProxy = new NetfficeUtilProxy();
            if (!netfficeProxy.InitProtocolModule())
                return false;

            // Without a session, the save dialog appears only after a successful login, which also
            // refreshes the frame.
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
                    HpdfApp.Instance.Current.Update(-1);
                }
            }
            return true;
        }


        private void OpenNetfficeFileDialog()
        {
            var engine = HpdfApp.ControlEngine;
            var frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;
 
            string filePath = frame.DocumentProxy.GetFilePath();
            string fileName = string.Empty;
            // The proposed name is the file part of the document's path, so a path ending in
            // "report.pdf" gives "report.pdf"; a null or empty path falls back to the document
            // title.
            if (filePath != null && filePath != string.Empty)
            {
                fileName = Path.GetFileName(filePath);
            }
            else
            {
                fileName = frame.DocumentProxy.GetTitle();
            }

            var fileDialog = new NetfficeFileDlg(engine, CommonNetfficeFileDlg.NetfficeDlgType.Save);
            string strFilter = engine.StringManager.GetString("IDS_Filter_PDF", false);
            fileDialog.AddFilter(strFilter);
            fileDialog.SetDefaultFileName(fileName);
            if (fileDialog.ShowDialog() == true)
            {
                string path = fileDialog.GetPathName();
                if (!string.IsNullOrEmpty(path))
                {
                    // A confirmed non-empty path is saved with SaveAs, and the dialog is disposed
                    // on both confirm and cancel.
                    HpdfApp.Instance.Current.SaveAs(path);
                }
            }
            fileDialog.Dispose();
        }
    }
}
