// Stand-in for the native PDF engine wrapper (HpdfAppModule): PdfToPdfUtil, which reads the
// protection of a PDF file (authentication mode, encryption algorithm, permissions, passwords).
// The file is read through PDFsharp; what PDFsharp does not tell (whether an owner password is
// also the user password) is worked out from the file's /Encrypt dictionary as the PDF standard
// describes it.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;

namespace HpdfAppModule
{
    /// <summary>Reads the protection of one PDF file at a time.</summary>
    public static class PdfToPdfUtil
    {
        /// <summary>Reads the file with the password; nothing is loaded when the password does not open it.</summary>
        public static void Open(string path, string password)
        {
            Close();
            document = HpdfDocumentProxy.Read(path, password, PdfDocumentOpenMode.ReadOnly);
            if (document == null)
                return;
            filePath = path;
            if (GetEncryptionAlgorithm(document.SecurityHandler) == 0)
                authenticationMode = 0;
            else
                authenticationMode = CheckOwnerPassword(password) ? 2 : 1;
        }

        public static bool IsLoaded()
        {
            return document != null;
        }

        /// <summary>0 the file is not encrypted, 1 the password gives user rights only, 2 it gives owner rights.</summary>
        public static int GetAuthenticationMode()
        {
            return authenticationMode;
        }

        /// <summary>0 none, 2 RC4 40-bit, 3 RC4 128-bit, 4 AES 128-bit, 5 AES 256-bit.</summary>
        public static int GetEncryptionAlgorithm()
        {
            return document == null ? 0 : GetEncryptionAlgorithm(document.SecurityHandler);
        }

        /// <summary>The file's permission flags (PdfAccessPermissions); all of them when it is not encrypted.</summary>
        public static int GetPermissions()
        {
            return document == null ? 0 : (int)GetPermissions(document.SecurityHandler);
        }

        /// <summary>Whether the password is the file's user (open) password; "" is when the file opens without one.</summary>
        public static bool CheckUserPassword(string password)
        {
            if (document == null || HpdfDocumentProxy.Read(filePath, password, PdfDocumentOpenMode.ReadOnly) == null)
                return false;
            // A password that gives user rights only is the user password; an owner password may be it too.
            return !CheckOwnerPassword(password) || FindUserPassword(document.SecurityHandler, password ?? "") == (password ?? "");
        }

        /// <summary>Whether the password gives owner rights (the file opens for editing with it).</summary>
        public static bool CheckOwnerPassword(string password)
        {
            return document != null && HpdfDocumentProxy.Read(filePath, password, PdfDocumentOpenMode.Modify) != null;
        }

        public static void Close()
        {
            if (document != null)
                document.Close();
            document = null;
            filePath = null;
            authenticationMode = 0;
        }

        /// <summary>Every permission flag that Hpdf's PdfAccessPermissions knows.</summary>
        internal const uint AllPermissions = 0x4 | 0x800 | 0x8 | 0x20 | 0x100 | 0x400 | 0x10 | 0x200;

        /// <summary>The encryption algorithm code of the /Encrypt dictionary PDFsharp read into the handler.</summary>
        internal static int GetEncryptionAlgorithm(PdfStandardSecurityHandler handler)
        {
            if (!handler.Elements.ContainsKey("/Filter"))
                return 0;
            switch (handler.Elements.GetInteger("/V"))
            {
                case 1:
                    return 2;
                case 2:
                    return handler.Elements.GetInteger("/Length") > 40 ? 3 : 2;
                case 4:
                    PdfDictionary filters = handler.Elements.GetDictionary("/CF");
                    PdfDictionary filter = filters == null ? null : filters.Elements.GetDictionary(handler.Elements.GetName("/StmF"));
                    return filter != null && filter.Elements.GetName("/CFM") == "/AESV2" ? 4 : 3;
                case 5:
                    return 5;
                default:
                    return 0;
            }
        }

        internal static uint GetPermissions(PdfStandardSecurityHandler handler)
        {
            if (!handler.Elements.ContainsKey("/Filter"))
                return AllPermissions;
            return handler.Elements.GetUnsignedInteger("/P") & AllPermissions;
        }

        /// <summary>
        /// The user password of the file, known from its owner password; null when it cannot be known.
        /// Revisions 2 to 4 keep the user password encrypted with the owner password in /O (PDF 32000-1,
        /// algorithm 7); revisions 5 and 6 keep only hashes, so there only the owner password itself and
        /// "" can be tried against /U (ISO 32000-2, algorithm 11).
        /// </summary>
        internal static string FindUserPassword(PdfStandardSecurityHandler handler, string ownerPassword)
        {
            if (!handler.Elements.ContainsKey("/Filter"))
                return "";
            int revision = handler.Elements.GetInteger("/R");
            if (revision >= 5)
            {
                byte[] u = Bytes(handler.Elements.GetString("/U"));
                if (IsUserPassword(revision, ownerPassword, u))
                    return ownerPassword;
                return IsUserPassword(revision, "", u) ? "" : null;
            }

            int version = handler.Elements.GetInteger("/V");
            int keyLength = revision == 2 || version == 1 ? 5 : version == 2 ? Math.Max(40, handler.Elements.GetInteger("/Length")) / 8 : 16;
            byte[] key;
            using (MD5 md5 = MD5.Create())
            {
                key = md5.ComputeHash(Pad(ownerPassword));
                if (revision >= 3)
                {
                    for (int i = 0; i < 50; i++)
                        key = md5.ComputeHash(key, 0, keyLength);
                }
            }
            byte[] user = Bytes(handler.Elements.GetString("/O")).Take(32).ToArray();
            for (int i = revision >= 3 ? 19 : 0; i >= 0; i--)
                Rc4(key.Take(keyLength).Select(b => (byte)(b ^ i)).ToArray(), user);

            // The padded user password: the password, then the start of the padding.
            int length = 0;
            while (length < 32 && !user.Skip(length).SequenceEqual(Padding.Take(32 - length)))
                length++;
            return new string(user.Take(length).Select(b => (char)b).ToArray());
        }

        /// <summary>Checks a password against the /U entry of revision 5 or 6.</summary>
        private static bool IsUserPassword(int revision, string password, byte[] u)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(password).Take(127).ToArray();
            return Hash(revision, bytes, u.Skip(32).Take(8).ToArray()).SequenceEqual(u.Take(32));
        }

        /// <summary>The password hash of revision 5 (SHA-256) and 6 (ISO 32000-2, algorithm 2.B) for the user password.</summary>
        private static byte[] Hash(int revision, byte[] password, byte[] salt)
        {
            byte[] k;
            using (SHA256 sha256 = SHA256.Create())
                k = sha256.ComputeHash(password.Concat(salt).ToArray());
            if (revision < 6)
                return k;

            byte[] e = null;
            for (int round = 0; round < 64 || e[e.Length - 1] > round - 32; round++)
            {
                byte[] k1 = Enumerable.Repeat(password.Concat(k), 64).SelectMany(block => block).ToArray();
                using (Aes aes = Aes.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.None;
                    using (ICryptoTransform encryptor = aes.CreateEncryptor(k.Take(16).ToArray(), k.Skip(16).Take(16).ToArray()))
                        e = encryptor.TransformFinalBlock(k1, 0, k1.Length);
                }
                int remainder = e.Take(16).Sum(b => b) % 3;
                using (HashAlgorithm next = remainder == 0 ? (HashAlgorithm)SHA256.Create() : remainder == 1 ? (HashAlgorithm)SHA384.Create() : SHA512.Create())
                    k = next.ComputeHash(e);
            }
            return k.Take(32).ToArray();
        }

        private static void Rc4(byte[] key, byte[] data)
        {
            byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 255;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
            }
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
                data[n] ^= s[(s[i] + s[j]) & 255];
            }
        }

        /// <summary>A password padded to 32 bytes, as revisions 2 to 4 use it.</summary>
        private static byte[] Pad(string password)
        {
            return Bytes(password).Concat(Padding).Take(32).ToArray();
        }

        /// <summary>The bytes of a PDF string as PDFsharp holds them, one character a byte.</summary>
        private static byte[] Bytes(string value)
        {
            return value.Select(c => (byte)c).ToArray();
        }

        private static readonly byte[] Padding =
        {
            0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
            0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A,
        };

        private static PdfDocument document;
        private static string filePath;
        private static int authenticationMode;
    }
}
