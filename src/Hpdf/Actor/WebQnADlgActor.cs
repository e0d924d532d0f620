/*
 * Shows the Q&A web dialog modally over the control engine and reports success whatever the dialog
 * returns.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hpdf.Actor
{
    class WebQnADlgActor :HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            WebQnADlg dlg = new WebQnADlg(HpdfApp.ControlEngine);
            dlg.ShowDialog();

            return true;
        }
    }
}
