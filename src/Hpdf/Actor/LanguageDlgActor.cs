/*
 * Shows the language settings dialog modally on the engine from the run arguments. The using block
 * disposes the dialog once it closes, and the method then returns true.
 */
using Talretec.Controls;
using Talretec.Frame.Dlg;
using Talretec.Office.Dlg.Other_Dlg;

namespace Hpdf.Actor
{
    /// <summary>
    /// this actor is used to open language dialog.
    /// </summary>
    class LanguageDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            using (var dlg = new LanguageSettingsDlg(args.Engine))
            {
                if(dlg == null)
                {
                    return false;
                }

                dlg.ShowDialog();
            }
            return true;
        }
    }
}
