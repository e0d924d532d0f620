using System.Windows.Media;
using HpdfAppModule;
using Hpdf.Define;
using Hpdf.View;
using Talretec.Controls;
using Talretec.Static;

namespace Hpdf
{
    /// <summary>
    /// 프레임 윈도우 하나: 프레임 창, 문서 뷰, 엔진 프록시를 가지고 문서를 열고 액션을 실행한다.
    /// </summary>
    public sealed class HpdfFrame
    {
        #region Properties
        public FrameWindow FrameWindow { get; private set; }
        public HpdfMainViewLayout MainViewLayout { get; private set; }
        public CommandParser CmdLineHandler { get; set; }

        public HpdfDocumentProxy DocumentProxy
        {
            get { return frameProxy.DocumentProxy; }
        }

        public Color ViewBackgroundColor
        {
            get { return Color.FromRgb(0xE6, 0xE6, 0xE6); }
        }

        public Color ViewBorderColor
        {
            get { return Color.FromRgb(0xC8, 0xC8, 0xC8); }
        }
        #endregion

        #region Public Methods
        public void CreateNewFrame()
        {
            frameProxy = new HpdfFrameProxy();
            FrameWindow = HpdfApp.FrameManager.CreateFrame();

            MainViewLayout = new HpdfMainViewLayout(this);
            MainViewLayout.DocumentViewLayout.InitializeViewHost();
            FrameWindow.DocumentSpace = MainViewLayout;
        }

        /// <summary>
        /// 명령줄(CmdLineHandler)에 따라 문서를 열거나 인쇄한다.
        /// </summary>
        public void ExecCmdLine()
        {
            if (CmdLineHandler == null)
                return;

            switch (CmdLineHandler.ShellCommand)
            {
                case CommandParser.ShellCommandType.FileOpen:
                case CommandParser.ShellCommandType.FileVfs:
                case CommandParser.ShellCommandType.FileTempleteOpen:
                    HpdfFrame frame = this;
                    foreach (string path in CmdLineHandler.SourcePaths)
                    {
                        if (string.IsNullOrEmpty(path))
                            continue;

                        if (frame.DocumentProxy.IsOpened())
                        {
                            HpdfApp.Instance.CreateFrame();
                            frame = HpdfApp.Instance.Current;
                        }
                        frame.OpenDocument(path);
                    }
                    break;

                case CommandParser.ShellCommandType.FilePrint:
                case CommandParser.ShellCommandType.FilePrintTo:
                case CommandParser.ShellCommandType.FilePrintFootNote:
                case CommandParser.ShellCommandType.FilePrintFootNoteTo:
                    OpenDocument(CmdLineHandler.SourcePath);
                    if (DocumentProxy.IsOpened())
                        ExecuteAction((int)HpdfActionID.HPDFAID_FILE_PRINT);
                    break;
            }
        }

        public void OpenDocument(string path, string password = "")
        {
            if (!DocumentProxy.Open(path, password))
            {
                HpdfApp.Framework.WarningMessage(string.Format(HpdfApp.StringManager.GetString("IDS_MSG_FileOpenFail"), path));
                return;
            }

            if (FrameWindow.Launcher != null)
                FrameWindow.Launcher.Close();

            frameProxy.GoToWhatNumber(1, (int)PDV_GOTO.kPageNumber);
            Update(-1);
        }

        public TalretecAction CreateAction(int actionId)
        {
            return frameProxy.CreateAction(actionId);
        }

        public bool ExecuteAction(int actionId)
        {
            return frameProxy.ExecuteSetAction(actionId, null);
        }

        public bool IsEnabledAction(int actionId)
        {
            return frameProxy.IsEnabledAction(actionId);
        }

        public void GoToWhatNumber(int target, int number, int gotoKind, bool isSelect)
        {
            frameProxy.GoToWhatNumber(number, gotoKind);
            Update(8);
        }

        /// <summary>
        /// 위젯(업데이터)과 왼쪽 뷰를 갱신한다.
        /// </summary>
        public void Update(int flag)
        {
            HpdfApp.UpdaterManager.Update(flag);
            MainViewLayout.UpdateLeftView(flag);
        }

        /// <summary>
        /// 갱신할 플래그를 모아 두고 ExecuteUpdateView에서 한 번에 갱신한다.
        /// </summary>
        public void UpdateView(int flag)
        {
            pendingUpdateFlag |= flag;
        }

        public void ExecuteUpdateView()
        {
            int flag = pendingUpdateFlag;
            pendingUpdateFlag = 0;
            if (flag != 0)
                Update(flag);
        }
        #endregion

        #region Fields
        private HpdfFrameProxy frameProxy;
        private int pendingUpdateFlag = 0;
        #endregion
    }
}
