/*
 * Runs an engine action chosen by the selection in a select-editable widget, which is the sender
 * itself or, when called from a menu, the second added data item. Execute works out a group index
 * and an item index and lets subclasses adjust them. It then asks for a parameter set and an
 * action id and runs the action with or without that set. OnRun calls Execute at once, or queues
 * it on the dispatcher when OnIsAsync returns true.
 */
using System.Windows;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using HpdfAppModule;
using TalretecParameterSetModule;
using TIPMessage = Talretec.Controls.Manager.TIPMessage;

namespace Hpdf.Actor
{
    abstract class HpdfSelectEditableActor : HpdfFrameActor
    {
        #region Properties
        /// <summary>
        /// OnGetParameterSet passes this to the frame's UI helper to pick which kind of parameter
        /// set to fetch.
        /// </summary>
        protected ParameterType ParameterType { get; set; }
        protected Data DataItem { get; set; }
        #endregion

        #region OnRun
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            // In the async case Execute is queued at Background priority and OnRun reports true at
            // once, so Execute's own result is discarded.
            if (OnIsAsync() == true)
            {
                Application.Current.Dispatcher.BeginInvoke((System.Action)(() => this.Execute(args)), DispatcherPriority.Background);
            }
            else
            {
                return this.Execute(args);
            }

            return true;
        }
        #endregion

        #region Method
        /// <summary>
        /// Returning -1 makes Execute stop and return false before any action runs.
        /// </summary>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        /// <summary>
        /// Called with the widget (null if the selectable is not a Widget) and both indices by
        /// reference, before the parameter set and the action id are looked up.
        /// </summary>
        protected virtual void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
        }

        protected virtual void OnUpdateDataItem(ISelectEditable selectEditable, int itemIndex)
        {
        }

        protected virtual TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            var frame = HpdfApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            return helper.GetParameterSet(ParameterType, groupIndex, itemIndex);
        }

        protected virtual int OnGetActionId(int groupIndex, int itemIndex)
        {
            // An item index of -1 yields action id -1 instead of this actor's ActionId.
            if (itemIndex == -1)
                return -1;

            return this.ActionId;
        }

        protected virtual bool OnIsMenuItem(RunEventArgs args)
        {
            // More than one added data item counts as a menu call, so Execute takes its target
            // from index 1 of AddedDatas.
            if (args.AddedDatas.Count > 1)
                return true;

            return false;
        }

        protected virtual bool OnIsAsync()
        {
            return false;
        }

        private bool Execute(RunEventArgs args)
        {
            var frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            ISelectEditable selectEditable = null;
            bool isMenu = OnIsMenuItem(args);
            if (isMenu)
                selectEditable = args.AddedDatas[1] as ISelectEditable;
            else
                selectEditable = args.Sender as ISelectEditable;

            if (selectEditable == null)
                return false;

            int groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
                return false;
            int itemIndex = selectEditable.SelectedIndex;

            // From a menu, a multi-select widget supplies ExecuteIndex in place of SelectedIndex,
            // while single-select widgets keep SelectedIndex.
            if (isMenu)
            {
                var multiSelectEditable = selectEditable as IMultiSelectEditable;
                if (multiSelectEditable != null)
                {
                    itemIndex = multiSelectEditable.ExecuteIndex;
                }
            }

            OnModifyIndex(selectEditable as Widget, selectEditable.Id, ref groupIndex, ref itemIndex);

            OnUpdateDataItem(selectEditable, itemIndex);

            TalretecParameterSet parameterSet = OnGetParameterSet(groupIndex, itemIndex);
            int actionId = OnGetActionId(groupIndex, itemIndex);

            bool result = true;
            // With no parameter set, the action runs only when the action manager reports that it
            // takes no parameters; otherwise nothing runs and the result stays true.
            if (parameterSet == null)
            {
                if (HpdfActionManager.GetInstance().HasParam(actionId) == false)
                    result = frame.ExecuteAction(actionId);
            }
            else
            {
                result = frame.ExecuteSetAction(actionId, parameterSet);

                // The set is disposed right after use, so subclasses must not keep the instance
                // returned by OnGetParameterSet.
                parameterSet.Dispose();
                parameterSet = null;
            }
            return result;
        }
        #endregion
    }
}
