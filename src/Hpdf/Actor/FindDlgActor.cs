/*
 * Runs the find dialog modelessly and performs searches from its ExecuteFind event rather than
 * through HpdfActor.Run. Invoking the command again only shows the registered dialog once more.
 * Each search reads the dialog's controls into a find set and asks the current frame to run the
 * find action, with a warning when nothing is found.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    class FindDlgActor : HpdfDlgActor
    {
        #region overriden from HpdfDlgActor
        protected override bool OnInit(HpdfCommand command)
        {
            // Read before base.OnInit sets it, so the modeless setup and the event subscription
            // below run only on the first successful init.
            bool isInit =  IsInit;

            Dialog modeless = HpdfApp.ControlEngine.DlgManager.GetModeless(command.DlgName);
            if(null != modeless)
            {
                modeless.Show();
                // Returning false ends Run, so nothing is initialised again or executed while the
                // dialog is already registered.
                return false;
            }

            bool ret = base.OnInit(command);
            if (false == ret)
            {
                return false;
            }

            if (false == isInit)
            {
                // Once the dialog is modeless, OnPopup shows it and returns 0, so Run never
                // executes; the ExecuteFind handler does the searching.
                IsModeless = true;
                ((FindDlg_Hpdf)Dlg).ExecuteFind += new System.Windows.RoutedEventHandler(FindDlgActor_ExecuteFind);
            }

            return true;
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Maps dialog slots 0, 1 and 3 to the find text, option and direction items.
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(
                0, 1,
                (int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_FIND_TEXT, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);
            converter.Add(
                1, 6,
                (int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_OPTION, 6,
                false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);
            converter.Add(
                3, 6,
                (int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_DIRECTION, 6,
                false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            return converter;
        }

        void FindDlgActor_ExecuteFind(object sender, System.Windows.RoutedEventArgs e)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            FindDlg_Hpdf dlg = sender as FindDlg_Hpdf;
            if (null == dlg)
            {
                return;
            }

            using (TalretecParameterSet set = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_FINDREPLACE))
            {
                set.SetString((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_FIND_TEXT, dlg.findString.Text);

                // An unchecked and an indeterminate checkbox both give 0. For example, with match
                // case and direction up both ticked, the set carries 1 and 1.
                set.SetInt((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_OPTION, 
                           5,
                           dlg.matchCase.IsChecked == true?1:0);

                set.SetInt((int)HpdfSetId.HPDFSETID_FINDREPLACE.HPDFITID_FINDREPLACE_DIRECTION,
                           5,
                           dlg.findDirectionUp.IsChecked == true ? 1 : 0);

                bool ret = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_EDIT_FIND, set);
                // A false result from the find action is shown to the user as "not found".
                if (false == ret)
                {
                    HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_FNR_NOTFOUND"));
                }
            }
        }
        #endregion
    }
}
