// Stand-in for the protocol module of the Netffice cloud service (TalretecOfficeModule): the cloud
// drive is a local folder named by the environment variable HPDF_NETFFICE_DRIVE, and its files have
// web paths under http://localhost/netffice (this machine). The engine reads and writes the drive's
// files through it.
using System;
using System.IO;

namespace TalretecOfficeModule
{
    public static class NetfficeDrive
    {
        public const string Url = "http://localhost/netffice";

        /// <summary>The local folder that holds the cloud drive, or null.</summary>
        public static string Folder
        {
            get { return Environment.GetEnvironmentVariable("HPDF_NETFFICE_DRIVE"); }
        }

        /// <summary>The local file of the drive that a web path under the drive's URL names; any other path (or one
        /// that leads out of the drive) as it is.</summary>
        public static string ToLocalPath(string path)
        {
            if (path == null || string.IsNullOrEmpty(Folder) || !path.StartsWith(Url + "/", StringComparison.OrdinalIgnoreCase))
                return path;
            string root = Path.GetFullPath(Folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string local = Path.GetFullPath(Path.Combine(root, path.Substring(Url.Length + 1).Replace('/', Path.DirectorySeparatorChar)));
            return local.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? local : path;
        }
    }
}
