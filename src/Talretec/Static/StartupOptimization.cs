/*
 * Turns on multi-core JIT profiling when the runtime provides System.Runtime.ProfileOptimization,
 * reaching it by reflection so the code still runs where the type is absent. Profiles are kept in
 * the user's roaming application data folder under Talretec\ProfileOptimization, one file per
 * application name in the form "Startup.<appName>.profile". SetProfileRoot is invoked before
 * StartProfile, so the profile file is placed in that folder. Any exception from creating the
 * folder or from the invoked calls is swallowed, and startup goes on without profiling.
 */
namespace Talretec.Static
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    public static class StartupOptimization
    {
        public static void ActivateMultiCoreJit(string appName)
        {
            // Passing false makes GetType return null instead of throwing when the type is
            // missing.
            Type profileOptimization = Type.GetType("System.Runtime.ProfileOptimization", false);
            if (profileOptimization == null)
            {
                return;
            }

            // Both lookups require public static overloads that take a single string. If either is
            // missing, nothing is created or started.
            MethodInfo setProfileRoot = profileOptimization.GetMethod("SetProfileRoot", BindingFlags.Static | BindingFlags.Public, null, new Type[] { typeof(string) }, null);
            MethodInfo startProfile = profileOptimization.GetMethod("StartProfile", BindingFlags.Static | BindingFlags.Public, null, new Type[] { typeof(string) }, null);
            if (setProfileRoot == null || startProfile == null)
            {
                return;
            }

            try
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string companyFolder = Path.Combine(appData, "Talretec");
                string profileRoot = Path.Combine(companyFolder, "ProfileOptimization");
                if (!Directory.Exists(profileRoot))
                {
                    Directory.CreateDirectory(profileRoot);
                }

                setProfileRoot.Invoke(null, new object[] { profileRoot });

                StringBuilder profileName = new StringBuilder();
                profileName.AppendFormat("Startup.{0}.profile", appName);
                startProfile.Invoke(null, new object[] { profileName.ToString() });
            }
            catch (Exception)
            {
            }
        }
    }
}
