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
    }

    public class HpdfProductProfileManagerProxy
    {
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
            return GetSetId(actionId) > 0;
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
            { 53511, 3 },       // print
            { 53763, 5 },       // find
            { 54028, 4 },       // zoom
            { 54273, 7 },       // about
            { 54555, 13 },      // translate copy
            { 55816, 14 },      // edit annotation text
        };
    }
}
