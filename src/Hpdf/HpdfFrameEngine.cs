/*
 * Builds the framework engine and the objects that hang off it, then swaps in the Hpdf command
 * configuration. Init must run first. The framework and command manager are set on the engine
 * before the UX loader reads the default UX XML from the engine's resource folder, and the frame
 * manager takes both the engine and that loader. ReconfigCommandManager installs one
 * HpdfCommandManager as both the DRM manager and the command configuration, and Exit closes every
 * frame.
 */
using System.IO;
using Hpdf.Actor;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;

namespace Hpdf
{
    /// <summary>
    /// 프레임워크 엔진(컨트롤 엔진, 명령, UX 로더, 프레임 관리자)을 만들고 Hpdf 명령 관리자를 설정한다.
    /// </summary>
    sealed class HpdfFrameEngine
    {
        #region Properties
        public Engine ControlEngine { get; private set; }
        public CommandManager CommandManager { get; private set; }
        public UxXmlLoader UxXmlLoader { get; private set; }
        public FrameManager FrameManager { get; private set; }
        #endregion

        #region Public Methods
        public void Init(string productName, string versionName, string appName)
        {
            ControlEngine = new Engine(productName, versionName, appName);
            ControlEngine.Framework = new HpdfOfficeFramework(ControlEngine);

            CommandManager = new CommandManager(new HpdfCommandFactory());
            ControlEngine.CommandManager = CommandManager;

            UxXmlLoader = new UxXmlLoader(Path.Combine(ControlEngine.PathManager.ResourceDir, PathManager.DefaultUxXmlName));
            FrameManager = new FrameManager(ControlEngine, UxXmlLoader);
        }

        /// <summary>
        /// Hpdf 명령 관리자(명령 속성과 DRM 검사)를 설치한다.
        /// </summary>
        public void ReconfigCommandManager()
        {
            HpdfCommandManager commandManager = new HpdfCommandManager();
            ControlEngine.DRMManager = commandManager;
            CommandManager.Reconfig(commandManager);
        }

        public void Exit()
        {
            FrameManager.CloseAll();
        }
        #endregion
    }
}
