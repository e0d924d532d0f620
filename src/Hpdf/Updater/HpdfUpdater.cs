using Hpdf.Actor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
    /// <summary>
    /// Hpdf 업데이터의 기본 클래스: 위젯 명령의 액션 ID와 갱신 플래그에 따라 보이기, 사용 가능 상태, 내용을 갱신한다.
    /// </summary>
    public class HpdfUpdater : IUpdater
    {
        protected int ActionId { get; private set; }

        /// <summary>
        /// A command UpdateFlag of -1, or a flag of -1, always updates. Otherwise the update is
        /// skipped unless the two share a bit; 0x2 with 0x4 is skipped.
        /// </summary>
        public virtual void Update(Widget widget, int flag)
        {
            command = widget.CommandRef as HpdfCommand;
            // ActionId is -1 when the widget has no HpdfCommand.
            ActionId = command == null ? -1 : command.ActionId;

            if (command != null && command.UpdateFlag != -1 && flag != -1 && (command.UpdateFlag & flag) == 0)
                return;

            // The order is visibility, then the command's enabled state, then OnUpdate, which may
            // override that enabled state.
            OnVisible(widget);
            if (!IsDisableUpdate())
                widget.IsEnabled = OnIsEnabled();
            OnUpdate(widget, flag);
        }

        protected virtual void OnVisible(Widget widget)
        {
        }

        protected virtual bool OnIsEnabled()
        {
            return command == null || command.IsEnabled;
        }

        protected virtual bool IsDisableUpdate()
        {
            return false;
        }

        protected virtual void OnUpdate(Widget widget, int flag)
        {
        }

        private HpdfCommand command;
    }
}
