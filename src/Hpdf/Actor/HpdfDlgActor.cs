/*
 * Turns HpdfActor's Modify step into a dialog round trip. On first init it builds the dialog named
 * by the command and an optional converter. OnPopup puts the engine set into the dialog, either
 * directly or through the converter, lets subclasses adjust it, shows the dialog and, on OK, hands
 * an engine set back through the ref parameter. Modal dialogs are closed and disposed after each
 * round, while modeless ones stay open.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hpdf.Actor
{
    abstract class HpdfDlgActor : HpdfActor
    {
        protected HpdfDlgActor(){
            ActionId = -1;
            SetId = -1;
            IsModeless = false;
        }

        /// <summary>
        /// When defaults cannot be read the run stops, so a modal dialog is closed here; a modeless
        /// one is left open.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            bool ret = base.OnGetDefault(ref set);
            if (false == ret && (null != Dlg) && (false == Dlg.IsDisposed) && (false == Dlg.IsModeless))
            {
                Dlg.Close();
                Dlg.Dispose();
            }

            return ret;
        }

        protected override int OnModify(ref TalretecParameterSet set)
        {
            int ret = OnPopup(ref set);

            if ((null != Dlg) && (false == Dlg.IsDisposed) && (false == Dlg.IsModeless))
            {
                Dlg.Close();
                Dlg.Dispose();
            }


            return ret;
        }

        /// <summary>
        /// Returns 1 only when a modal dialog ends with OK. A missing dialog, a cancel or a
        /// modeless show all give 0, which stops HpdfActor.Run before Execute.
        /// </summary>
        protected virtual int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (null == Dlg)
            {
                return 0;
            }

            bool validEngineSet = true;
            if (null == engineSet)
            {
                validEngineSet = false;
            }

            EngineSet = engineSet;
            if (true == validEngineSet)
            {
                if (null == ParameterSetConverter)
                {
                    Dlg.Set = engineSet;
                }
                else
                {
                    // With a converter the dialog works on a converted set and the engine set is
                    // disposed. Because the set is passed by ref, the caller's variable is null
                    // from here until OK rebuilds it.
                    Dlg.Set = ParameterSetConverter.ToDlgSet(engineSet);

                    if (null != engineSet)
                    {
                        engineSet.Dispose();
                        engineSet = null;
                    }
                }
            }
            else
            {
                // Without an engine set the dialog still gets an empty set, so OnUpdateDlgSet is
                // never handed null.
                Dlg.Set = new TalretecParameterSet(0);
            }

            OnUpdateDlgSet(Dlg.Set);

            int modified = 0;
            if (true == IsModeless)
            {
                Dlg.Show();
            }
            else
            {
                bool? dlgRet = Dlg.ShowDialog();
                if (null != dlgRet && true == dlgRet)
                {
                    modified = 1;

                    if (true == validEngineSet)
                    {
                        if (null == ParameterSetConverter)
                        {
                            // Without a converter the dialog's own set is passed back to the
                            // caller, and Dlg.Set is cleared so the dialog no longer refers to it.
                            engineSet = Dlg.Set;
                            Dlg.Set = null;
                        }
                        else
                        {
                            engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);
                        }

                        OnUpdateEngineSet(engineSet);
                    }
                }
                Dlg.Dispose();
            }

            return modified;
        }

        protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            //do nothing
        }

        protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            //do nothing
        }

        /// <summary>
        /// base.OnInit sets IsInit before the dialog is created. If the factory returns null, a
        /// later call returns true at the top and OnPopup then returns 0.
        /// </summary>
        protected override bool OnInit(HpdfCommand command)
        {
            if (true == IsInit)
            {
                return true;
            }

            bool ret = base.OnInit(command);
            if (false == ret)
            {
                return false;
            }

            DlgFactory factory = new DlgFactory(HpdfApp.ControlEngine);
            Dlg = factory.Create(command.DlgName);
            ParameterSetConverter = OnCreateParameterSetConverter();
            if (null == Dlg)
            {
                return false;
            }

            return true;
        }

        protected virtual IParameterSetConverter OnCreateParameterSetConverter()
        {
            return null;
        }

        /// <summary>
        /// Setting this to true registers the dialog with the engine's modeless manager and keeps
        /// the object that comes back, cast to ParameterSetDlg. FindDlgActor looks the dialog up
        /// there by name.
        /// </summary>
        protected bool IsModeless 
        {
            get 
            {
                return isModeless;
            }
            set
            {
                isModeless = value;
                if(true == value)
                {
                    Dlg = HpdfApp.ControlEngine.DlgManager.RegisterModeless(Dlg) as ParameterSetDlg;
                }
            }
        }

        protected ParameterSetDlg Dlg { get; set; }
        protected TalretecParameterSet EngineSet { get; set; }
        protected IParameterSetConverter ParameterSetConverter { get; set; }

        private bool isModeless = false;
    }
}
