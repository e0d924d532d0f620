/*
 * Holds the single application object, created lazily through Instance, which owns the native core
 * proxy and the list of open frames. The static accessors all reach through Instance.FrameEngine,
 * so FrameEngine must be set before any of them is read, and the starter does that first. Core
 * calls need InitCoreInstance to have run: RegisterDRMModule and SaveAppDataOnBeforeTerminate use
 * coreApp without a null check, and ExitCoreInstance disposes and nulls it. Frames enter the list
 * only through CreateFrame, and Current maps the frame manager's current window back to one of
 * them.
 */
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Controls.Manager;
using Talretec.Office.Util;
using Talretec.Controls;
using System.Collections.Generic;
using Talretec.Controls.Views;
using HpdfAppModule;
using TalretecOfficeModule;

namespace Hpdf
{
	sealed partial class HpdfApp
	{
        /// <summary>
        /// The starter sets this true only when the command line has no source path, reads it after
        /// CreateFrame to decide whether to show the launcher, and then clears it.
        /// </summary>
        public bool EnableLauncherOnCreateFrame = true;
		#region Static Fields
		private static HpdfApp s_Instance;
        /// <summary>
        /// Created on the first read of ProductProfile and then kept; nothing here resets it.
        /// </summary>
        private static HpdfProductProfileManagerProxy s_ProductProfile = null;
		#endregion

		#region Static Properties

		/// <summary>
		/// The constructor is private, so this lazy getter is the only way to obtain the instance.
		/// </summary>
		public static HpdfApp Instance
		{
			get
			{
				if (s_Instance == null)
					s_Instance = new HpdfApp();

				return s_Instance;
			}
		}


        public static HpdfProductProfileManagerProxy ProductProfile
        {
            get
            {
                if (s_ProductProfile == null)
                    s_ProductProfile = new HpdfProductProfileManagerProxy();

                return s_ProductProfile;
            }
        }
		#endregion

        #region Properties

        public HpdfAppProxy CoreApp
        {
            get { return coreApp; }
        }

        /// <summary>
        /// Null when no registered frame has the frame manager's current window, for example before
        /// CreateFrame has added one.
        /// </summary>
        public HpdfFrame Current
        {
            get { return this.Get(FrameManager.CurrentFrame); }
        }

      
		/// <summary>
		/// The starter calls InitializeFrameEngineComponents before Init, so this is non-null
		/// before the static accessors below are read.
		/// </summary>
		public HpdfFrameEngine FrameEngine
		{
			get;
			private set;
		}
		#endregion

		#region Static Properties

        public static CommandManager CommandManager
        {
            get { return Instance.FrameEngine.CommandManager; }
        }

        public static UxXmlLoader UxXmlLoader
        {
            get { return Instance.FrameEngine.UxXmlLoader; }
        }

        public static FrameManager FrameManager
        {
            get { return Instance.FrameEngine.FrameManager; }
        }

        public static Talretec.Controls.Engine ControlEngine
        {
            get { return Instance.FrameEngine.ControlEngine; }
        }

		/// <summary>
		/// Null when the engine's framework is not an HpdfOfficeFramework, because of the as cast;
		/// the starter's exception handler checks for that.
		/// </summary>
		public static HpdfOfficeFramework Framework
		{
            get { return Instance.FrameEngine.ControlEngine.Framework as HpdfOfficeFramework; }
		}

		public static HpdfContextMenuManager ContextMenuManager
		{
            get { return Instance.FrameEngine.ControlEngine.ContextMenuManager as HpdfContextMenuManager; }
		}

		public static ActorManager ActorManager
		{
            get { return Instance.FrameEngine.ControlEngine.ActorManager; }
		}

		public static UpdaterManager UpdaterManager
		{
            get { return Instance.FrameEngine.ControlEngine.UpdaterManager; }
		}

		public static StringManager StringManager
		{
            get { return Instance.FrameEngine.ControlEngine.StringManager; }
		}

		public static PathManager PathManager
		{
            get { return Instance.FrameEngine.ControlEngine.PathManager; }
		}

        public static ImageManager ImageManager
		{
            get { return Instance.FrameEngine.ControlEngine.ImageManager; }
		}

		public static SkinManager SkinManager
		{
            get { return Instance.FrameEngine.ControlEngine.SkinManager; }
		}

		/// <summary>
		/// Goes through the ControlEngine property; null if the recent manager is not an
		/// OfficeRecentManager.
		/// </summary>
		public static OfficeRecentManager RecentManager
		{
			get { return ControlEngine.RecentManager as OfficeRecentManager; }
		}
        #endregion

        #region Constructors
        HpdfApp()
        {
            hpdfFrames = new List<HpdfFrame>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The proxy is created only once, so repeated calls reuse it and run InitInstance again.
        /// Because of the as cast, a framework that does not implement IOfficeFrameworkSiteCli is
        /// passed as null. The starter treats the result as its preload state and shuts down on
        /// false.
        /// </summary>
        public bool InitCoreInstance()
        {
            if (coreApp == null)
                coreApp = new HpdfAppProxy();
            return coreApp.InitInstance((FrameEngine.ControlEngine.Framework as IOfficeFrameworkSiteCli));
        }

        /// <summary>
        /// Nulling coreApp after Dispose makes a second call do nothing and lets InitCoreInstance
        /// build a fresh proxy.
        /// </summary>
        public void ExitCoreInstance()
        {
            if (coreApp != null)
            {
                coreApp.ExitInstance();
                coreApp.Dispose();
                coreApp = null;
            }
        }

        /// <summary>
        /// Registration comes before the init notification; coreApp must already exist.
        /// </summary>
        public void RegisterDRMModule()
        {
            coreApp.GetDrmManager().RegisterDRMModule();
            coreApp.GetDrmManager().NotifyInitApp();
        }

        /// <summary>
        /// The frame is built before it is added, so Current can find it only after Add.
        /// </summary>
        public void CreateFrame()
        {
            HpdfFrame ahFrame = new HpdfFrame();
            ahFrame.CreateNewFrame();

            this.Add(ahFrame);
        }

        /// <summary>
        /// The panel is shown only when the current frame has a launcher and the don't-show-again
        /// flag stored under the application name is not set.
        /// </summary>
        public void ShowLauncher()
        {
            bool isLauncherDontShowAgain = RecentManager.GetLauncherDontShowAgain(PathManager.AppName);
            if (FrameManager.CurrentFrame.Launcher != null && !isLauncherDontShowAgain)
                FrameManager.CurrentFrame.Launcher.Show("IDC_LauncherRecentFileListPanel", true);
        }

        public void SaveAppDataOnBeforeTerminate()
        {
            coreApp.SaveAppDataOnBeforeTerminate();
        }
        #endregion

        #region private Methods
        private void RemoveFrame(HpdfFrame hpdfFrame)
        {
            hpdfFrames.Remove(hpdfFrame);
        }

        private void ClearFrame()
        {
            hpdfFrames.Clear();
        }

        /// <summary>
        /// Linear search returning the first registered frame whose FrameWindow equals the
        /// argument, or null on no match.
        /// </summary>
        private HpdfFrame Get(FrameWindow frameWindow)
        {
            foreach (HpdfFrame item in hpdfFrames)
            {
                if (item.FrameWindow == frameWindow)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Uses the List indexer, which throws ArgumentOutOfRangeException outside 0 to Count-1.
        /// </summary>
        private HpdfFrame GetAt(int index)
        {
            return hpdfFrames[index];
        }

        private void Add(HpdfFrame hpdfFrame)
        {
            hpdfFrames.Add(hpdfFrame);

        }
        #endregion

        #region Fields
        /// <summary>
        /// Registered frames in the order they were added; allocated in the constructor, so never
        /// null.
        /// </summary>
        private List<HpdfFrame> hpdfFrames;
        public bool IsFirstApp = false;
        private HpdfAppProxy coreApp = null;
        #endregion
    }
}
