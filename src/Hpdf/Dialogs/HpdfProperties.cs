/*
 * Snapshots the open document of the current frame as a plain property bag and derives display
 * strings from it. GetCurrentDocProperties fills the path, local path, password, page count, range
 * and optional conversion settings. The UserFile properties compute their text on each read from
 * FilePath, LocalPath and FileSize.
 */
using System;
using Talretec.Util;
using Hpdf.Util;

namespace Hpdf.Dialogs
{
    public class HpdfProperties
    {
        public string FilePath;
        public string LocalPath;
        public string Password;
        public string FileType;
        public String UserFileName
        {
            get
            {
                // A document with no file path yet is shown under the localized IDS_New string.
                if (string.IsNullOrEmpty(FilePath))
                {
                    return HpdfApp.StringManager.GetString("IDS_New", false);
                }

                // Both branches take the name from LocalPath, not from FilePath.
                if (PathUtil.IsWebPath(FilePath))
                {
                    return System.IO.Path.GetFileName(LocalPath);
                }

                return System.IO.Path.GetFileName(LocalPath);
            }
        }
        public String UserFileDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    return HpdfApp.StringManager.GetString("IDS_New", false);
                }

                // Web paths keep everything up to and including the last '/', so "a/b/c.pdf" gives
                // "a/b/". With no '/' the index is -1 and the result is empty.
                if (PathUtil.IsWebPath(FilePath))
                {
                    String webFilePath = FilePath;
                    int lastIndexOfSlash = webFilePath.LastIndexOf('/');
                    return webFilePath.Substring(0, lastIndexOfSlash + 1);
                }

                // Unlike UserFileName, the directory comes from FilePath rather than LocalPath.
                return System.IO.Path.GetDirectoryName(FilePath);
            }
        }
        public String UserFileSize
        {
            get
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    return string.Empty;
                }

                return HpdfPathUtil.ByteToString(FileSize);
            }
        }
        public long FileSize;
        public int TotalPagesCount;
        public string Range;
        public PdfToXProperties PdfToXProp;

        /// <summary>
        /// Returns null when there is no current frame or its document is not open. FileSize and
        /// FileType keep their defaults here, and PdfToXProp stays null unless a format is given.
        /// </summary>
        public static HpdfProperties GetCurrentDocProperties(string range = "", PdfToX.Format? format = null)
        {
            var frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            if (frame.DocumentProxy.IsOpened() == false)
            {
                return null;
            }

            var returnProperties = new HpdfProperties();
            returnProperties.FilePath = frame.DocumentProxy.GetFilePath();
            returnProperties.LocalPath = frame.DocumentProxy.GetLocalPath();
            returnProperties.Password = frame.DocumentProxy.GetPassword();
            returnProperties.TotalPagesCount = frame.DocumentProxy.GetTotalPageCount();
            returnProperties.Range = range;
            if (format.HasValue)
            {
                returnProperties.PdfToXProp = new PdfToXProperties(format.Value);
            }
            return returnProperties;
        }
    }
}
