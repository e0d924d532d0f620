// Stand-in for the native PDF engine wrapper (HpdfAppModule): the application object, its DRM
// manager and product profile, and the action registry. The licence server is not reachable:
// CheckCertification always refuses.
using System.Collections.Generic;
using Talretec.Frame;

namespace HpdfAppModule
{
    public class HpdfAppProxy
    {
        public bool InitInstance(IOfficeFrameworkSiteCli site)
        {
            this.site = site;
            return site != null;
        }

        public void ExitInstance()
        {
            site = null;
        }

        public void Dispose()
        {
            drmManager = null;
        }

        public HpdfDrmManagerProxy GetDrmManager()
        {
            return drmManager;
        }

        public HpdfPrinterManagerProxy GetPrinterManager()
        {
            return printerManager;
        }

        public HpdfTransitionManagerProxy GetTransitionManager()
        {
            return HpdfTransitionManagerProxy.GetInstance();
        }

        public HpdfDictionaryServiceManagerProxy GetDictionaryServiceManager()
        {
            return dictionaryServiceManager;
        }

        /// <summary>Asks the licence server; it is not reachable, so the product is never certified.</summary>
        public bool CheckCertification(ref bool isNetffice, ref bool isNetfficeExpired, ref bool isNetfficeInRenewal, ref bool isNetfficeDueToExpire)
        {
            isNetffice = false;
            isNetfficeExpired = false;
            isNetfficeInRenewal = false;
            isNetfficeDueToExpire = false;
            licenseValid = false;
            return false;
        }

        public void SetLicenseValid(bool isValid)
        {
            licenseValid = isValid;
        }

        public bool IsLicenseValid()
        {
            return licenseValid;
        }

        /// <summary>The stand-in keeps no application data between runs.</summary>
        public void SaveAppDataOnBeforeTerminate()
        {
        }

        private IOfficeFrameworkSiteCli site;
        private bool licenseValid;
        private HpdfDrmManagerProxy drmManager = new HpdfDrmManagerProxy();
        private HpdfPrinterManagerProxy printerManager = new HpdfPrinterManagerProxy();
        private HpdfDictionaryServiceManagerProxy dictionaryServiceManager = new HpdfDictionaryServiceManagerProxy();
    }

    /// <summary>The dictionary service's settings: whether selecting text looks it up (off until switched on).</summary>
    public class HpdfDictionaryServiceManagerProxy
    {
        public bool GetSmartDictionarySearchesForSelectText()
        {
            return smartDictionarySearchesForSelectText;
        }

        /// <summary>Switches the look-up of selected text on or off (one setting for the whole program).</summary>
        internal static void ToggleSmartDictionarySearchesForSelectText()
        {
            smartDictionarySearchesForSelectText = !smartDictionarySearchesForSelectText;
        }

        private static bool smartDictionarySearchesForSelectText;
    }

    /// <summary>The printers the engine knows, one proxy each, kept by name.</summary>
    public class HpdfPrinterManagerProxy
    {
        public HpdfPrinterProxy FindPrinter(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            HpdfPrinterProxy printer;
            if (!printers.TryGetValue(name, out printer))
                printers.Add(name, printer = new HpdfPrinterProxy());
            return printer;
        }

        private Dictionary<string, HpdfPrinterProxy> printers = new Dictionary<string, HpdfPrinterProxy>();
    }

    /// <summary>A printer is a device: this stand-in drives none. It keeps the orientation set on it
    /// and has an A4 sheet (sizes in 0.1 mm).</summary>
    public class HpdfPrinterProxy
    {
        private const int kPaperWidth = 2100, kPaperHeight = 2970;

        public int GetStatus()
        {
            return 0;
        }

        public void SetLandscape(bool isLandscape)
        {
            landscape = isLandscape;
        }

        public bool IsLandscape()
        {
            return landscape;
        }

        public int GetCurPaperWidth()
        {
            return landscape ? kPaperHeight : kPaperWidth;
        }

        public int GetCurPaperHeight()
        {
            return landscape ? kPaperWidth : kPaperHeight;
        }

        public int GetMaxCopies()
        {
            return 999;
        }

        /// <summary>The driver's own settings dialog belongs to the device; there is none to show.</summary>
        public void DoPrinterPropertyDlg(System.IntPtr hwnd)
        {
        }

        private bool landscape;
    }

    /// <summary>No DRM module is installed: nothing restricts an action beyond the document itself.</summary>
    public class HpdfDrmManagerProxy
    {
        public void RegisterDRMModule()
        {
        }

        public void NotifyInitApp()
        {
        }

        public int CheckActionExecute(uint actionId)
        {
            return 1;
        }

        public int CheckActionEnable(uint actionId)
        {
            return 1;
        }

        /// <summary>A DRM module tracks files made from a protected document; without one there is nothing to track.</summary>
        public void NotifyTempFileCreate(string sourcePath, string tempPath)
        {
        }
    }

    /// <summary>The features of the installed edition: this build is the full edition.</summary>
    public class HpdfProductProfileManagerProxy
    {
        public bool NeedNetffice()
        {
            return true;
        }

        public bool NeedLanguageConfig()
        {
            return true;
        }

        public bool NeedPdfToOffice()
        {
            return true;
        }

        public bool NeedViewLayoutTool()
        {
            return true;
        }

        public bool NeedDictionary()
        {
            return true;
        }

        public bool NeedBugBoard()
        {
            return true;
        }

        public bool NeedUserConfig()
        {
            return true;
        }

        public bool NeedTranslation()
        {
            return true;
        }
    }

    /// <summary>The engine's action registry: which actions take a parameter set, and which one.</summary>
    public class HpdfActionManager
    {
        public static HpdfActionManager GetInstance()
        {
            return instance;
        }

        public bool HasParam(int actionId)
        {
            return setIds.ContainsKey(actionId);
        }

        /// <summary>The frame of this process (one process runs one window).</summary>
        public HpdfFrameProxy Frame { get; internal set; }

        /// <summary>The state of an action for its widgets: it can run (enabled), and so it is on (checked).</summary>
        public void UpdateAction(int actionId, ref bool isCheck, ref bool isEnable)
        {
            isEnable = Frame != null && Frame.IsEnabledAction(actionId);
            isCheck = isEnable;
        }

        public int GetSetId(int actionId)
        {
            int setId;
            return setIds.TryGetValue(actionId, out setId) ? setId : 0;
        }

        private static HpdfActionManager instance = new HpdfActionManager();

        private Dictionary<int, int> setIds = new Dictionary<int, int>
        {
            { 53508, 16399 },   // security settings
            { 53509, 0 },       // document password (document set)
            { 53510, 0 },       // document information (document set)
            { 53511, 3 },       // print
            { 53763, 5 },       // find
            { 54028, 4 },       // zoom
            { 54042, 11 },      // view layout
            { 54785, 12 },      // slide show and its transition (presentation set)
            { 54786, 12 },
            { 54787, 12 },
            { 54788, 12 },
            { 55044, 12 },
            { 54273, 7 },       // about
            { 54555, HpdfParameterSetId.PSID_TRANSLATE_INSERT },      // translate copy
            { 55816, 14 },      // edit annotation text
        };
    }
}
