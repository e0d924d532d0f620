/*
 * Provides the base pipeline for engine-backed commands. Run casts the command, initialises once
 * (binding an engine action when the command names one), checks DRM and the enabled flag, fills a
 * parameter set with defaults, lets OnModify edit or cancel it, executes, disposes the set and
 * refreshes the current frame's view. Subclasses change the behaviour through the virtual On*
 * hooks. The public wrappers refuse to work until IsInit is true.
 */
using System;
using Talretec.Controls;
using HpdfAppModule;
using TalretecParameterSetModule;

namespace Hpdf.Actor
{
    class HpdfActor : IHpdfActor
    {
        public HpdfActor()
        {
            IsInit = false;
            ActionId = -1;
            SetId = -1;
            Action = null;
        }

        #region IDisposable Members

        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Once the object is disposed, further calls do nothing, and Action is released only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                if (null != Action)
                {
                    Action.Dispose();
                    Action = null;
                }
            }

            disposed = true;
        }

        #endregion

        #region IHpdfActor Members

        /// <summary>
        /// Every check returns false to stop the run, and once the set exists it is disposed on
        /// each way out.
        /// </summary>
        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            HpdfCommand command = args.Command as HpdfCommand;
            if (null == command)
            {
                return false;
            }

            if (false == Init(command))
            {
                return false;
            }

            if (false == command.IsDRMCheckExecute())
            {
                return false;
            }

            if (false == IsEnabled(command))
            {
                return false;
            }

            TalretecParameterSet set = null;
            // A set is built only when an engine action exists and the action manager says the
            // action takes parameters. Otherwise set stays null and reaches Modify and Execute as
            // null.
            if ((null != Action) && HpdfActionManager.GetInstance().HasParam(ActionId))
            {
                set = new TalretecParameterSet(Action.GetSetId());
                OnPreGetDefault(ref set, args);

                if (false == GetDefault(ref set))
                {
                    if (null != set)
                    {
                        set.Dispose();
                    }

                    return false;
                }
            }

            // Modify receives the set by reference, so a dialog subclass can swap in another set.
            // A result of 0 means cancel, and nothing executes.
            if (0 == Modify(ref set))
            {
                if (null != set)
                {
                    set.Dispose();
                }

                return false;
            }

            bool ret = Execute(set);
            if (null != set)
            {
                set.Dispose();
            }

            // The frame is looked up only after execution, so with no frame the result is false
            // even though the action already ran.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            frame.UpdateView(1024);
            frame.ExecuteUpdateView();

            return ret;
        }

        public bool Init(HpdfCommand command)
        {
            if (null == command)
            {
                return false;
            }

            return OnInit(command);
        }

        public bool GetDefault(ref TalretecParameterSet set)
        {
            if (false == IsInit)
            {
                return false;
            }

            return OnGetDefault(ref set);
        }

        public int Modify(ref TalretecParameterSet set)
        {
            if (false == IsInit)
            {
                return 0;
            }

            return OnModify(ref set);
        }

        public bool Execute(TalretecParameterSet set)
        {
            if (false == IsInit)
            {
                return false;
            }

            return OnExecute(set);
        }
        #endregion

        /// <summary>
        /// After the first success this returns true without reading the command again, so ActionId
        /// and SetId stay those of the first command.
        /// </summary>
        protected virtual bool OnInit(HpdfCommand command)
        {
            if (null == command)
            {
                return false;
            }

            if (true == IsInit)
            {
                return true;
            }

            ActionId = OnGetActionId(command);
            SetId = command.ParameterSetId;

            // An action id of -1 binds no engine action; Action stays null and Run skips the
            // default-value step.
            if (-1 != ActionId)
            {
                HpdfFrame frame = HpdfApp.Instance.Current;
                if (null == frame)
                {
                    return false;
                }

                TalretecAction action = frame.CreateAction(ActionId);
                if (null == action)
                {
                    return false;
                }
                Action = action;
            }

            // IsInit is set only at the end, so a missing frame or a failed CreateAction leaves
            // the actor uninitialised and the next run tries again.
            IsInit = true;

            return true;
        }

        protected virtual int OnGetActionId(HpdfCommand command)
        {
            return command.ActionId;
        }

        protected virtual bool OnGetDefault(ref TalretecParameterSet set)
        {
            return Action.GetDefault(set);
        }

        protected virtual int OnModify(ref TalretecParameterSet set)
        {
            return 1;
        }

        /// <summary>
        /// The updater manager receives the 1024 update request whether the action succeeded or
        /// not.
        /// </summary>
        protected virtual bool OnExecute(TalretecParameterSet set)
        {
            bool ret = Action.Execute(set);
            HpdfApp.ControlEngine.UpdaterManager.Update(1024);
            return ret;
        }

        private bool IsEnabled(HpdfCommand command)
        {
            if (null == command)
            {
                return true;
            }

            return command.IsEnabled;
        }

        protected virtual void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args) { }

        protected bool IsInit { get; set; }
        protected int ActionId { get; set; }
        protected int SetId { get; set; }
        protected TalretecAction Action { get; set; }
    }
}
