/*
 * A command that carries an engine action id, a parameter-set id and a dialog name. Its enabled
 * state and its DRM check both come from the action id, where -1 means no action.
 */
using Talretec.Controls;

namespace Hpdf.Actor
{
    sealed class HpdfCommand : Command
    {
        #region Properties
        public int ActionId { get; set; }
        public int ParameterSetId { get; set; }
        public string DlgName { get; set; }

        // Command 프로퍼티
        public override bool IsEnabled
        {
            get
            {
                // Action id -1 is always enabled, even when there is no current frame.
                if (ActionId == -1)
                    return true;

                var frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                return frame.IsEnabledAction(ActionId);
            }
            set { base.IsEnabled = value; }
        }
        #endregion

        #region Constructor
        public HpdfCommand(string commandName)
            : base(commandName)
        {
            ActionId = -1;
        }
        #endregion

        #region Method
        public bool IsDRMCheckExecute()
        {
            var frame = HpdfApp.Instance.Current;
            // The frame check comes first, so with no frame even action id -1 returns false.
            if (frame == null)
                return false;

            if (ActionId == -1)
                return true;

            // The DRM manager must return exactly 1 for the action to count as executable.
            return HpdfApp.Instance.CoreApp.GetDrmManager().CheckActionExecute((uint)ActionId) == 1 ? true : false;
        }
        #endregion
    }
}
