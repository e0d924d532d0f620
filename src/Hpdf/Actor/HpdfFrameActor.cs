/*
 * Base actor that gates every command run and passes the real work to OnRun. Run requires a
 * current frame and an HpdfCommand. It then fills ActionId and SetId from the command, applies the
 * DRM and enabled checks, closes the current frame's launcher unless OnIsShowLauncher keeps it,
 * and refreshes the view only when OnRun reports success. Subclasses override OnRun and, if
 * needed, the OnInit, OnIsEnabled and OnIsShowLauncher hooks.
 */
using Talretec.Controls;
using System;

namespace Hpdf.Actor
{
    internal class HpdfFrameActor : IActor, IDisposable
    {
        #region Properties

        /// <summary>
        /// Set by OnInit on the first run. After that, ActionId and SetId keep the first command's
        /// values even if a later command carries different ones.
        /// </summary>
        protected bool IsInit { get; set; }

        /// <summary>
        /// -1 until the first successful initialization.
        /// </summary>
        protected int ActionId { get; set; }

        protected int SetId { get; set; }

        #endregion

        #region Constructors

        public HpdfFrameActor()
        {
            IsInit = false;
            ActionId = -1;
            SetId = -1;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs in this order: frame, command, init, DRM, enabled. The first check that fails
        /// returns false before the launcher is touched or OnRun is called.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HpdfCommand command = args.Command as HpdfCommand;
            if (command == null)
            {
                return false;
            }

            if (!Init(command))
            {
                return false;
            }

            if (!command.IsDRMCheckExecute())
            {
                return false;
            }

            if (!OnIsEnabled(command))
            {
                return false;
            }
            // *.vwto 파일을 실행 할 때에는 다른 파일의 View 에서 작업을 해서 Launcher가 닫히지 않음. 과하지만 Lancher 체크를 Frame 타입 까지 검사해야 함.
            if (HpdfApp.FrameManager.CurrentFrame.Launcher != null && !OnIsShowLauncher())
            {
                // 런처창 닫아줌.
                HpdfApp.FrameManager.CurrentFrame.Launcher.Close();
            }
            // After a successful OnRun the frame is asked to update and then redraw its view. A
            // false result leaves the view as it was.
            bool executed = OnRun(args);
            if (executed)
            {
                frame.UpdateView(1024);
                frame.ExecuteUpdateView();
            }
            return executed;
        }

        public void Dispose()
        {
        }

        private bool Init(HpdfCommand command)
        {
            if (command == null)
            {
                return false;
            }

            return OnInit(command);
        }

        /// <summary>
        /// Copies ActionId and SetId from the command only once. Later calls return true without
        /// reading the command.
        /// </summary>
        protected virtual bool OnInit(HpdfCommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (IsInit)
            {
                return true;
            }

            ActionId = command.ActionId;
            SetId = command.ParameterSetId;
            IsInit = true;

            return true;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            return false;
        }

        protected virtual bool OnIsEnabled(HpdfCommand command)
        {
            // A null command counts as enabled, although Run never passes one, because it returns
            // earlier.
            return command == null || command.IsEnabled;
        }

        /// <summary>
        /// Defaults to false, so an open launcher is closed before each run. Override it to return
        /// true to keep the launcher open.
        /// </summary>
        protected virtual bool OnIsShowLauncher()
        {
            return false;
        }

        #endregion
    }
}
