/*
 * Starts the process. Main handles the reboot check and the prefetch mode; otherwise it runs
 * HpdfFrameWrapper, whose OnStartup builds the application in a fixed order. The frame engine
 * comes first because the splash, the core proxy and every HpdfApp accessor go through it. Next
 * the core proxy is created, and the license state is either computed (first instance) or read
 * from the command fetcher (later instances); startup stops if either step fails. Only then are
 * DRM registered, a frame created, the launcher shown and the command line executed. OnExit tears
 * down in the opposite direction, saving app data while the core proxy still exists.
 */
using System;
using System.Windows;
using Talretec.Static;
using Hpdf.ProcessManager;
using Talretec.Controls.Manager;
using Talretec.Controls;
using Talretec.Office.Controls;
using Talretec.Controls.Framework;
using Hpdf.Manager;
using Hpdf.Handler;

namespace Hpdf
{
	sealed class HpdfStarter
	{
		/// <summary>
		/// Application Entry Point.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
            // A pending reboot ends the process before anything, including the command fetcher, is
            // touched.
            if (CommonUtil.IsRequiredReboot())
                return;

            // With the constants below the key is "Hpdf\110". It is set before parsing so that the
            // fetcher is configured for either branch.
            string serverkey = string.Format("{0}\\{1}", HpdfFrameWrapper.kAppName, HpdfFrameWrapper.kVersionName);
            CommandFetcher.GetInstance().SetServerKey(serverkey);            
            CommandLine cmdLine = CommandLine.Parse(Environment.GetCommandLineArgs());

            // Prefetch mode never reaches the frame wrapper. If the fetcher opens, a bare
            // Application runs its dispatcher until it is shut down; if not, the process returns.
            if (cmdLine.GetNeedPrefetch())
            {
                if (CommandFetcher.GetInstance().Open(cmdLine))
                {
                    Application app = new Application();
                    app.Run();
                }
                return;
            }

			HpdfFrameWrapper appWrapper = new HpdfFrameWrapper();
			// Set before Run because OnStartup reads this static field to decide on the splash and
			// the certification path.
			HpdfFrameWrapper.IsFirstApp = cmdLine.GetIsFirstApp();
			try
			{
				appWrapper.Run();
			}
			catch (Exception e)
			{
				// Only exceptions escaping Run land here; the fetcher is still told that the
				// process closed.
				MessageBox.Show(e.Message, HpdfFrameWrapper.kAppName, MessageBoxButton.OK, MessageBoxImage.Hand);
                CommandFetcher.GetInstance().NotifyClosed();
			}
            
		}
	}

    sealed class HpdfFrameWrapper : Application
	{
		#region Static Fields

        public const string kProductName = "hoffice";
        public const string kVersionName = "110";
        public const string kAppName = "Hpdf";

		/// <summary>
		/// Static so that the static UpdateSplashProgress can reach it. It is null when no splash
		/// is open, which turns the splash helpers into no-ops.
		/// </summary>
		static Talretec.SplashScreen.SplashScreen splash = null;

		public static bool IsFirstApp = false;
		#endregion

		#region Protected Methods
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);

			// Subscribed first so that failures later in startup go through the handler below.
			this.DispatcherUnhandledException += this_DispatcherUnhandledException;

            HpdfApp.Instance.IsFirstApp = IsFirstApp;

			// Must come before ShowSplash and InitAppEngine, which both reach HpdfApp.Framework
			// through the frame engine.
			InitFrameEngine();

			if (IsFirstApp)
				ShowSplash(1);

			// The result is checked only after certification, so a failed core still goes through
			// the license step before shutdown.
			bool preloadState = InitAppEngine();
                        
			ReconfigCommandManager();
            // Ignored unless this is the first instance and a splash is open.
            UpdateSplashProgress(20);

            ProductCertificate productCert = null;

            // The first instance computes the license and publishes it through the fetcher. Later
            // instances read that flag back and push only the certified state into their core.
            if (IsFirstApp)
            {
                bool isNetffice = false;
                bool isNetfficeExpired = false;
                bool isNetfficeInRenewal = false;
                bool isNetfficeDueToExpire = false;
                bool isLicenseValid = HpdfApp.Instance.CoreApp.CheckCertification(ref isNetffice, ref isNetfficeExpired, ref isNetfficeInRenewal, ref isNetfficeDueToExpire);

                productCert = new ProductCertificate(isLicenseValid, false, false, isNetffice, isNetfficeExpired);
                CommandFetcher.GetInstance().NotifyCertiFlag(productCert);
            }
            else
            {
                int flag = CommandFetcher.GetInstance().QueryCertiFlag();
                productCert = new ProductCertificate((ProductCertificate.CertiFlag)flag);
                HpdfApp.Instance.CoreApp.SetLicenseValid(productCert.IsCertified());
            }
            UpdateSplashProgress(40);

            // Shuts down when the core failed to initialise, or when the product is Netffice and
            // is either uncertified or expired. Example: a loaded core with Netffice certified but
            // expired stops here, while a non-Netffice product with an invalid license continues.
            if (!preloadState || (productCert != null && productCert.IsNetffice() && (!productCert.IsCertified() || productCert.IsNetfficeExpired())))
            {
                this.Shutdown();
                return;
            }

            // Runs only after the shutdown check, so a refused start never registers DRM.
            HpdfApp.Instance.RegisterDRMModule();

            CommandParser cmdParser = ParseCmdLine(e.Args);

            // The launcher is wanted only when no source path is given. e.Args excludes the
            // executable name, unlike Environment.GetCommandLineArgs in Main.
            HpdfApp.Instance.EnableLauncherOnCreateFrame = string.IsNullOrEmpty(cmdParser.SourcePath);

            HpdfApp.Instance.CreateFrame();

            if (HpdfApp.Instance.EnableLauncherOnCreateFrame)
            {
                HpdfApp.Instance.ShowLauncher();
                // Cleared so that frames created later do not show the launcher again.
                HpdfApp.Instance.EnableLauncherOnCreateFrame = false;
            }

            // Current must resolve to the frame just added; if it is null these lines throw
            // NullReferenceException.
            HpdfApp.Instance.Current.CmdLineHandler = cmdParser;
            HpdfApp.Instance.Current.ExecCmdLine();
            HpdfApp.FrameManager.CurrentFrame.Launcher.Update(-1);
		}

		/// <summary>
		/// SaveAppDataOnBeforeTerminate must come before ExitAppEngine, which disposes and nulls
		/// the core proxy that call uses.
		/// </summary>
		protected override void OnExit(ExitEventArgs e)
		{
            Talretec.Office.Util.TalretecWebBrowserUtil.Shutdown();
            HpdfApp.Instance.SaveAppDataOnBeforeTerminate();
            ExitAppEngine();
            HpdfApp.Instance.FrameEngine.Exit();
            CommandFetcher.GetInstance().NotifyClosed();
            base.OnExit(e);
		}
		#endregion

		#region private Methods
		private void this_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
            // Before the engine and framework exist, the exception is left unhandled, so WPF's
            // default termination applies.
            if (HpdfApp.ControlEngine == null || HpdfApp.Framework == null)
                return;

            // log processing
            if (HpdfApp.Framework.IsOption("EnableExceptionLog"))
            {
                HpdfApp.ControlEngine.LogManager.SaveExceptionLog(e);
            }

			// InsufficientMemoryException derives from OutOfMemoryException, so it is tested first
			// and swallowed without the forced collection.
			if(e.Exception is System.InsufficientMemoryException)
			{
				e.Handled = true;
			}
            else if (e.Exception is System.Runtime.InteropServices.COMException)
            {
                e.Handled = true;
            }
			else if(e.Exception is System.OutOfMemoryException)
			{
                // Forces a full garbage collection; the exception is then marked handled and the
                // dispatcher keeps running.
                System.GC.Collect();
				e.Handled = true;
			}
			else
			{
				// Yes leaves Handled false, so the exception ends the application; any other
				// answer marks it handled and execution continues.
				MessageBoxResult res = MessageBox.Show(unhandledExceptionMessage + "\n\n" + e.Exception.Message, HpdfApp.PathManager.AppName, MessageBoxButton.YesNo, MessageBoxImage.Hand);
				if(res != MessageBoxResult.Yes)
					e.Handled = true;
			}
		}

		private bool InitAppEngine()
		{
            return HpdfApp.Instance.InitCoreInstance();
		}

		private void ExitAppEngine()
		{
            HpdfApp.Instance.ExitCoreInstance();
		}

		/// <summary>
		/// InitializeFrameEngineComponents must run before Init. The message can be read only after
		/// Init makes StringManager reachable, and FirstFrameLoaded closes the splash.
		/// </summary>
		private void InitFrameEngine()
		{
            HpdfApp.Instance.InitializeFrameEngineComponents();
            HpdfApp.Instance.FrameEngine.Init(kProductName, kVersionName, kAppName);

			// Replaces the built-in English default in unhandledExceptionMessage with the
			// IDS_UnhandledException resource string.
			unhandledExceptionMessage = HpdfApp.StringManager.GetString("IDS_UnhandledException");
			HpdfApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += FrameManager_FirstFrameLoaded;
			HpdfApp.Instance.FrameEngine.FrameManager.AllFrameClosed += FrameManager_AllFrameClosed;

			HpdfApp.UxXmlLoader.RegisterWorkspaceItemFactory(new HpdfWorkspaceItemFactory());
			LoaderRegister.Register(HpdfApp.Instance.FrameEngine);
            HpdfEventHandlers.RegisterHandlers();
		}

		private void ReconfigCommandManager()
		{
            HpdfApp.Instance.FrameEngine.ReconfigCommandManager();
		}

		private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
		{
			CloseSplash();
		}

		private void FrameManager_AllFrameClosed(object sender, EventArgs e)
		{
		}

		private CommandParser ParseCmdLine(string[] args)
		{
			CommandParser cmdLine = new CommandParser();
			cmdLine.ExecuteParsing(args);
            return cmdLine;
		}
		#endregion

        #region SplashScreen
        /// <summary>
        /// Registers hide and restore callbacks with the framework, then places the splash within
        /// the working area around the last saved frame position. With no saved position, an empty
        /// Rect goes to GetWorkingRect. A null theme UxXmlName falls back to the default.
        /// </summary>
        public void ShowSplash(double progress = 0)
        {
            HpdfApp.Framework.SettingAppSplashDelegate(HideSplash, RestoreSplash);  

            Size splashSize = new Size();
            Point splashLocation = new Point();
            Rect rectPosition = new Rect();

            if (RecentManager.GetFramePositionInfo(kAppName, kVersionName, ref splashLocation, ref splashSize))
            {
                rectPosition = new System.Windows.Rect(splashLocation, splashSize);
            }

            Rect workingRect = CoordinateUtil.GetWorkingRect(rectPosition);
            ThemeInfo themeInfo = ThemeInfo.CreateThemeInfo(HpdfFrameWrapper.kAppName, HpdfFrameWrapper.kVersionName);

            string culture = PathManager.GetRealCultureName(null, themeInfo, kAppName, kVersionName);

            splash = new Talretec.SplashScreen.SplashScreen(HpdfFrameWrapper.kAppName, themeInfo.UxXmlName == null ? PathManager.DefaultUxXmlName : themeInfo.UxXmlName,
                PathManager.DefaultUxXmlName, culture, PathManager.IsRtlCulture(culture), PathManager.ExeDir, workingRect);
          
            splash.Show(progress);
        }

        /// <summary>
        /// Writes only while a first-instance splash is open and below 100. DoEvents pumps pending
        /// Windows messages so the splash can repaint while startup blocks the UI thread.
        /// </summary>
        public static void UpdateSplashProgress(double value)
        {
            if (splash != null && splash.Progress < 100 && IsFirstApp)
            {
                splash.Progress = value;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Nulling splash makes later progress, hide and restore calls no-ops. The framework
        /// callbacks are removed even when no splash was shown.
        /// </summary>
        public void CloseSplash()
        {
            if (splash != null)
            {
                splash.Close();
                splash = null;
            }

            HpdfApp.Framework.RemoveAppSplashDelegate();
        }

        void HideSplash()
        {
            if (splash != null)
                splash.Hide();
        }

        void RestoreSplash()
        {
            if (splash != null)
                splash.Show();
        }

        #endregion

        #region Fields
        /// <summary>
        /// Used only until InitFrameEngine overwrites it with the resource string.
        /// </summary>
        private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";
        

        #endregion
    }
}
