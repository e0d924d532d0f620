// Stand-in for the native PDF engine wrapper (HpdfAppModule): the open document of a frame. PDF
// file work (open, save, document information, passwords and permissions) is handed on to PDFsharp.
// A file of the cloud drive (a web path) is read and written in the drive's local folder.
using System;
using System.Globalization;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using TalretecParameterSetModule;

namespace HpdfAppModule
{
    public enum HPDF_DOC_STATUS
    {
        HPDF_STATUS_NORMAL = 0,
        HPDF_STATUS_MODIFIED = 1,
        HPDF_STATUS_AUTOSAVED = 2,
        HPDF_STATUS_NEW = 3,
    }

    /// <summary>The open PDF document, read through PDFsharp.</summary>
    /// <remarks>PDFsharp drops a file's encryption when it reads it, so the protection to write back
    /// (algorithm, permissions, passwords) is kept here and applied again on save.</remarks>
    public class HpdfDocumentProxy
    {
        /// <summary>Opens the file for editing with the owner password, else read-only with the user password;
        /// HpdfPasswordException when the file needs a password that was not given, or not the right one.</summary>
        public bool Open(string path, string password)
        {
            Close();
            PdfDocument opened = Read(path, password, PdfDocumentOpenMode.Modify);
            try
            {
                opened = opened ?? PdfReader.Open(TalretecOfficeModule.NetfficeDrive.ToLocalPath(path), password, PdfDocumentOpenMode.ReadOnly);
            }
            catch (PdfReaderException)
            {
                throw new HpdfPasswordException(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException)
            {
                return false;
            }
            Load(opened, path, password);
            return true;
        }

        internal static PdfDocument Read(string path, string password, PdfDocumentOpenMode mode)
        {
            try
            {
                return PdfReader.Open(TalretecOfficeModule.NetfficeDrive.ToLocalPath(path), password, mode);
            }
            catch (Exception e) when (e is IOException || e is PdfReaderException || e is UnauthorizedAccessException || e is InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>Takes the read document as the open one, with the protection its file has.</summary>
        private void Load(PdfDocument opened, string path, string password)
        {
            document = opened;
            filePath = path;
            this.password = password ?? "";
            status = HPDF_DOC_STATUS.HPDF_STATUS_NORMAL;
            PdfStandardSecurityHandler handler = document.SecurityHandler;
            encryption = PdfToPdfUtil.GetEncryptionAlgorithm(handler);
            permissions = PdfToPdfUtil.GetPermissions(handler);
            if (encryption == 0)
            {
                userPassword = "";
                ownerPassword = "";
            }
            else
            {
                userPassword = document.IsReadOnly ? this.password : PdfToPdfUtil.FindUserPassword(handler, this.password);
                ownerPassword = document.IsReadOnly ? null : this.password;
            }
        }

        public void Close()
        {
            if (document != null)
                document.Close();
            document = null;
            filePath = null;
            password = "";
            status = HPDF_DOC_STATUS.HPDF_STATUS_NORMAL;
            encryption = 0;
            permissions = 0;
            userPassword = null;
            ownerPassword = null;
        }

        public bool IsOpened()
        {
            return document != null;
        }

        /// <summary>The document's title: its file name without the extension.</summary>
        public string GetTitle()
        {
            return Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>The URI of the link annotation that holds the point (points from the page's lower-left corner), or null.</summary>
        internal string GetLinkAt(int pageIndex, double x, double y)
        {
            if (document == null || pageIndex < 0 || pageIndex >= document.PageCount)
                return null;
            PdfArray annots = document.Pages[pageIndex].Elements.GetArray("/Annots");
            if (annots == null)
                return null;
            foreach (PdfItem item in annots.Elements)
            {
                PdfDictionary annot = (item is PdfSharp.Pdf.Advanced.PdfReference ? ((PdfSharp.Pdf.Advanced.PdfReference)item).Value : item) as PdfDictionary;
                PdfDictionary action = annot == null ? null : annot.Elements.GetDictionary("/A");
                if (annot.Elements.GetName("/Subtype") != "/Link" || action == null || !action.Elements.ContainsKey("/URI"))
                    continue;
                PdfRectangle rect = annot.Elements.GetRectangle("/Rect");
                if (x >= rect.X1 && x <= rect.X2 && y >= rect.Y1 && y <= rect.Y2)
                    return action.Elements.GetString("/URI");
            }
            return null;
        }

        /// <summary>Writes an area of a page (x1, y1, x2, y2 in points) as a one-page PDF: the page cropped to the area.</summary>
        internal bool ExportArea(int pageIndex, double[] area, string path)
        {
            try
            {
                PdfDocument source = ImportCopy();
                PdfDocument target = new PdfDocument();
                PdfPage page = target.AddPage(source.Pages[pageIndex]);
                PdfRectangle box = new PdfRectangle(new PdfSharp.Drawing.XPoint(area[0], area[1]), new PdfSharp.Drawing.XPoint(area[2], area[3]));
                page.MediaBox = box;
                page.CropBox = box;
                target.Save(path);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// The document as it is now, as the bytes of a PDF file. PDFsharp saves a document only once: a document
        /// that is unchanged or read-only is its file; a changed one is saved into memory and the open document is
        /// read again from there, so that it can still be changed and saved.
        /// </summary>
        internal byte[] GetContent()
        {
            if (document.IsReadOnly || status == HPDF_DOC_STATUS.HPDF_STATUS_NORMAL)
                return File.ReadAllBytes(TalretecOfficeModule.NetfficeDrive.ToLocalPath(filePath));
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream, false);
                document = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Modify);
                return stream.ToArray();
            }
        }

        /// <summary>The document as it is now, opened for importing its pages.</summary>
        internal PdfDocument ImportCopy()
        {
            return PdfReader.Open(new MemoryStream(GetContent()), password, PdfDocumentOpenMode.Import);
        }

        /// <summary>The engine's other parts changed the document.</summary>
        internal void SetModified()
        {
            status = HPDF_DOC_STATUS.HPDF_STATUS_MODIFIED;
        }

        /// <summary>The open document, for the engine's other parts.</summary>
        internal PdfDocument Document
        {
            get { return document; }
        }

        public string GetFilePath()
        {
            return filePath;
        }

        /// <summary>Data an application keeps in the document (such as its document-authentication id), in the
        /// catalog's application data (/PieceInfo /app /Private /label); empty when there is none.</summary>
        public string GetAppData(string appName, string label)
        {
            PdfDictionary data = AppData(appName, false);
            return data == null ? string.Empty : data.Elements.GetString("/" + label);
        }

        /// <summary>Keeps the value in the document's application data; the document is then modified.</summary>
        internal bool SetAppData(string appName, string label, string value)
        {
            PdfDictionary data = AppData(appName, true);
            if (data == null)
                return false;
            data.Elements.SetString("/" + label, value);
            status = HPDF_DOC_STATUS.HPDF_STATUS_MODIFIED;
            return true;
        }

        private PdfDictionary AppData(string appName, bool create)
        {
            if (document == null || (create && document.IsReadOnly))
                return null;
            PdfDictionary parent = document.Internals.Catalog;
            foreach (string key in new[] { "/PieceInfo", "/" + appName, "/Private" })
            {
                PdfDictionary child = parent.Elements.GetDictionary(key);
                if (child == null)
                {
                    if (!create)
                        return null;
                    child = new PdfDictionary(document);
                    parent.Elements[key] = child;
                }
                parent = child;
            }
            return parent;
        }

        public int GetTotalPageCount()
        {
            return document == null ? 0 : document.PageCount;
        }

        /// <summary>What the user may do with the document (view 1, edit 2, print 4, extract 8): no DRM module is
        /// installed, so it is what the document's own permissions allow.</summary>
        public uint GetDrmAuthority()
        {
            if (document == null)
                return 0;
            return 1u | (HasOwnerPermission() ? 2u : 0) | (GetUserAccessPermission(0) ? 4u : 0) | (GetUserAccessPermission(2) ? 8u : 0);
        }

        /// <summary>The page is wider than high (false when there is no such page).</summary>
        public bool IsPageLandscape(int pageIndex)
        {
            double width, height;
            return GetPageSize(pageIndex, out width, out height) && width > height;
        }

        /// <summary>The size of the page as shown, in points (its own rotation applied); false when there is no such page.</summary>
        public bool GetPageSize(int pageIndex, out double width, out double height)
        {
            width = height = 0;
            if (document == null || pageIndex < 0 || pageIndex >= document.PageCount)
                return false;
            PdfPage page = document.Pages[pageIndex];
            bool turned = page.Rotate % 180 != 0;
            width = turned ? page.MediaBox.Height : page.MediaBox.Width;
            height = turned ? page.MediaBox.Width : page.MediaBox.Height;
            return true;
        }

        /// <summary>Turns the page clockwise by the degrees (a multiple of 90); the document is then modified.</summary>
        public bool RotatePage(int pageIndex, int degrees)
        {
            if (document == null || document.IsReadOnly || pageIndex < 0 || pageIndex >= document.PageCount)
                return false;
            PdfPage page = document.Pages[pageIndex];
            page.Rotate = (page.Rotate + degrees) % 360;
            status = HPDF_DOC_STATUS.HPDF_STATUS_MODIFIED;
            return true;
        }

        /// <summary>The password the document was opened with ("" when none).</summary>
        public string GetPassword()
        {
            return password;
        }

        /// <summary>The local file of the open document.</summary>
        public string GetLocalPath()
        {
            return filePath;
        }

        public HPDF_DOC_STATUS GetDocStatus()
        {
            return status;
        }

        /// <summary>Whether the user may do what the category names (0 print, 1 assembly, 2 copy contents,
        /// 3 copy for accessibility, 4 edit annotations, 5 edit forms, 6 signature).</summary>
        public bool GetUserAccessPermission(int category)
        {
            if (document == null)
                return false;
            return HasOwnerPermission() || (permissions & CategoryFlags[category]) != 0;
        }

        /// <summary>The document is open with owner rights: unencrypted or opened with the owner password.</summary>
        public bool HasOwnerPermission()
        {
            return document != null && !document.IsReadOnly;
        }

        /// <summary>Writes the open document back to its file; false when it cannot be written.</summary>
        public bool Save()
        {
            return document != null && WriteTo(filePath);
        }

        /// <summary>Writes the open document to another file, which becomes the document's file.</summary>
        public bool SaveAs(string path)
        {
            return document != null && WriteTo(path);
        }

        /// <summary>
        /// PDFsharp saves a document only once and only one opened for editing: the document is written
        /// with its protection into memory, then to the file, and read again from there.
        /// </summary>
        private bool WriteTo(string path)
        {
            if (document.IsReadOnly || (encryption != 0 && userPassword == null))
                return false;
            string reopenPassword = encryption == 0 ? "" : ownerPassword.Length > 0 ? ownerPassword : userPassword;
            try
            {
                if (encryption != 0)
                    Protect();
                using (MemoryStream stream = new MemoryStream())
                {
                    document.Save(stream, false);
                    File.WriteAllBytes(TalretecOfficeModule.NetfficeDrive.ToLocalPath(path), stream.ToArray());
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException)
            {
                document = Read(filePath, password, PdfDocumentOpenMode.Modify);
                return false;
            }
            document = Read(path, reopenPassword, PdfDocumentOpenMode.Modify);
            filePath = path;
            password = reopenPassword;
            status = HPDF_DOC_STATUS.HPDF_STATUS_NORMAL;
            return true;
        }

        /// <summary>Sets the kept protection on the document for PDFsharp to encrypt it when saving.</summary>
        private void Protect()
        {
            PdfStandardSecurityHandler handler = document.SecurityHandler;
            handler.Elements.Clear();
            switch (encryption)
            {
                case 2:
                    handler.SetEncryptionToV1();
                    break;
                case 3:
                    handler.SetEncryptionToV2With128Bits();
                    break;
                case 5:
                    handler.SetEncryptionToV5();
                    break;
                default:
                    handler.SetEncryptionToV4UsingAES();
                    break;
            }
            handler.UserPassword = userPassword;
            handler.OwnerPassword = ownerPassword;
            PdfSecuritySettings settings = document.SecuritySettings;
            settings.PermitPrint = (permissions & 0x4) != 0;
            settings.PermitFullQualityPrint = (permissions & 0x800) != 0;
            settings.PermitModifyDocument = (permissions & 0x8) != 0;
            settings.PermitAnnotations = (permissions & 0x20) != 0;
            settings.PermitFormsFill = (permissions & 0x100) != 0;
            settings.PermitAssembleDocument = (permissions & 0x400) != 0;
            settings.PermitExtractContent = (permissions & 0x10) != 0;
        }

        /// <summary>Fills the document set (file, information dictionary, protection); nothing when no document is open.</summary>
        public void GetDocumentInfo(TalretecParameterSet set)
        {
            if (document == null)
                return;
            // PDFsharp dates a document opened for editing as modified now; the file's own dates are read read-only.
            PdfDocument file = document.IsReadOnly ? document : Read(filePath, password, PdfDocumentOpenMode.ReadOnly) ?? document;
            PdfDocumentInformation info = file.Info;
            set.SetString(512, Path.GetFileNameWithoutExtension(filePath));
            set.SetString(513, "PDF");
            set.SetString(514, filePath);
            set.SetString(515, GetLocalPath());
            set.SetString(516, string.Format(CultureInfo.InvariantCulture, "{0:N0} bytes", document.FileSize));
            set.SetString(517, info.Title);
            set.SetString(518, info.Subject);
            set.SetString(519, info.Author);
            set.SetString(520, info.Keywords);
            set.SetString(521, info.Creator);
            set.SetString(522, info.Producer);
            set.SetString(523, FormatDate(info.CreationDate));
            set.SetString(524, FormatDate(info.ModificationDate));
            set.SetString(525, GetPassword());
            set.SetInt(526, (int)ASC_TYPE.INT32, encryption);
            for (int category = 0; category <= 6; category++)
                set.SetInt(527 + category, (int)ASC_TYPE.INT32, GetUserAccessPermission(category) ? 1 : 0);
        }

        private static string FormatDate(DateTime date)
        {
            return date == DateTime.MinValue ? "" : date.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Opens the current file again with the password; the document stays as it was when the password opens nothing.</summary>
        public bool Authenticate(string password)
        {
            if (document == null)
                return false;
            PdfDocument opened = Read(filePath, password, PdfDocumentOpenMode.Modify) ?? Read(filePath, password, PdfDocumentOpenMode.ReadOnly);
            if (opened == null)
                return false;
            document.Close();
            Load(opened, filePath, password);
            return true;
        }

        /// <summary>
        /// Sets the protection to write on save from the security set; removes it when neither password
        /// is enabled. A password equal to the dialog's placeholder keeps the one the document has.
        /// </summary>
        public bool SetSecurity(TalretecParameterSet set)
        {
            if (!HasOwnerPermission())
                return false;
            string user = set.GetInt(515) == 1 ? set.GetString((int)ASCPROPERTY_ID.PDF_USER_PASSWORD) ?? "" : "";
            string owner = set.GetInt(517) == 1 ? set.GetString((int)ASCPROPERTY_ID.PDF_OWNER_PASSWORD) ?? "" : "";
            if (user == UnchangedPassword)
                user = userPassword;
            if (owner == UnchangedPassword)
                owner = ownerPassword;
            if (user == null)
                return false;
            if (user.Length == 0 && owner.Length == 0)
            {
                encryption = 0;
                permissions = PdfToPdfUtil.AllPermissions;
            }
            else
            {
                int algorithm = set.GetInt((int)ASCPROPERTY_ID.PDF_ENCRYPTION_ALGORITHM);
                encryption = algorithm == 6 ? 5 : algorithm >= 2 && algorithm <= 5 ? algorithm : 4;
                permissions = unchecked((uint)set.GetUInt((int)ASCPROPERTY_ID.PDF_PERMISSIONS));
            }
            userPassword = user;
            ownerPassword = owner;
            status = HPDF_DOC_STATUS.HPDF_STATUS_MODIFIED;
            return true;
        }

        /// <summary>What the security dialog puts into a password field it did not change.</summary>
        private const string UnchangedPassword = "\0\0\0\0\0\0";

        /// <summary>The permission flag of each PermissionCategory.</summary>
        private static readonly uint[] CategoryFlags = { 0x4, 0x400, 0x10, 0x200, 0x20, 0x100, 0x100 };

        private PdfDocument document;
        private string filePath;
        private string password = "";
        private HPDF_DOC_STATUS status;
        private int encryption;
        private uint permissions;
        private string userPassword;
        private string ownerPassword;
    }

    /// <summary>The names under which document authentication keeps its id in a document.</summary>
    public static class HpdfDocAuthUtil
    {
        public static string GetAppName()
        {
            return "HpdfDocAuth";
        }

        public static string GetDocAuthIdLabel()
        {
            return "DocAuthId";
        }
    }
}
