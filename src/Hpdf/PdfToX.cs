using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using static Hpdf.HpdfApp;

namespace Hpdf
{
    /// <summary>
    /// Constants for PDF conversion, and the mapping from conversion results to localized messages.
    /// </summary>
    public static class PdfToX
    {
        public const string HWP_CONVERTER_FILE_NAME = "HpdfHwpConverter.exe";
        public const string HWP_FILE_NAME = "Hwp.exe";


        public static bool CanConvertToHwp()
        {
            // Both executables must sit in the base directory. Plain concatenation relies on
            // BaseDirectory ending in a separator.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + HWP_CONVERTER_FILE_NAME) &&
                File.Exists(AppDomain.CurrentDomain.BaseDirectory + HWP_FILE_NAME))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Success has no case of its own and falls to the default conversion-error text, so call
        /// this only for failures.
        /// </summary>
        public static string GetErrorMessage(ConversionResultStatus resultCode)
        {
            string errorMsg = "";

            switch (resultCode)
            {
                //FAIL
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_CANCELED:
                // Cancellations and an invalid license share the generic failure message.
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_FAIL:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_OCRCANCELED:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_CANCELEDEXISTS:		///< Cancel operation
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_INVALIDLICENSE:
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_CONVERSION_FAIL", false);
                    break;

                //PASSWORD PROTECT	
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_FILEHASCOPYPROTECTION:			///< File has copy protections
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_UNSUPPORTEDENCRYPTIONHANDLER:	///< Unsupported encryption filter or handler
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_MISSINGCERTIFICATE:				///< Missing encryption certificate to decrypt document
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_WRONGPASSWORD:		///< Provide password is not compatible with user or owner
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_NOUSERNOOWNER:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_NOUSEROWNER:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_USERNOOWNER:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_USEROWNER:
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_PASSWORD_PROTECT", false);
                    break;

                //UNSUPPORT FORMAT    
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_PDFAERROR:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_PDFAFATALERROR:
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_UNSUPPORT_FORMAT", false);
                    break;

                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_BADDATA:					///< General file format or content error
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_BAD_FILE", false);
                    break;

                //CONVERT ERROR	
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_INTERNALERROR:						///< Unexpected or unhandled error in underlying library
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_UNAVAILABLEACTION:  ///< Use the method call for an action that is not allowed i.e. SetPageSettings()
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_INVALIDPAGESRANGE:				///< Trying to get a range that isn't in PDF document
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_NOTABLESTOEXTRACT:						///< Tables is not exist in PDF document
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_NOIMAGESTOEXTRACT:						///< Images is not exist in PDF document
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_NOBPPCONVERSION:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_NOGRAYSCALE:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_PSDUNSUPPORTEDMODE:
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_UNKNOWN:
                // Any value not listed, including integers cast from outside the enum, lands here.
                // Case sections after default still match, since order does not matter in a C#
                // switch.
                default:
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_CONVERSION_ERROR", false);
                    break;

                //SAVE FAIL	
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_IOERROR:				///< General Input/Output error
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_FILE_IO_ERROR", false);
                    break;

                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_IOFILELOCKED:		///< IO Input/Output file is locked
                // A file already loaded is reported the same way as a locked file.
                case ConversionResultStatus.TALRETEC_PDFSDK_CRS_ALREADYLOADED:			///< File has been loaded
                    errorMsg = StringManager.GetString("IDS_TALRETEC_PDFSDK_MSG_FILE_LOCKED", false);
                    break;
            }

            return errorMsg;
        }

        /// <summary>
        /// Text and Image share 300, so they are the same enum value, and ToString of 300 may
        /// return either name.
        /// </summary>
        public enum MaxProgressValue
        {
            Text = 300,
            Image = 300,
            MSOffice = 400,
            TalretecOffice = 500
        }

        /// <summary>
        /// These numbers differ from Image.DocumentType, where bmp is 1 while here it is 10, so
        /// values cannot be cast between the two enums.
        /// </summary>
        public enum Format
        {
            ///hwp
            hwp = 0,
            hwpx = 1,
            /// Show Format
            show = 2,
            /// Cell Format
            cell = 3,

            /// docx
            docx = 4,
            /// pptx
            pptx = 5,
            /// xlsx
            xlsx = 6,

            /// txt
            txt = 7,
            /// rtf
            rtf = 8,
            /// html
            html = 9,

            // image
            bmp = 10,
            jpeg = 11,
            png = 12,
            tiff = 13,
            gif = 14,
        }

        /// <summary>
        /// The numbering has gaps: 9, 17–19, 22–29 and 37–149 are unused.
        /// </summary>
        public enum ConversionResultStatus
        {
            TALRETEC_PDFSDK_CRS_SUCCESS = 0,					///< Success
            TALRETEC_PDFSDK_CRS_CANCELED = 1,				///< Cancel operation
            TALRETEC_PDFSDK_CRS_INTERNALERROR = 2,			///< Unexpected or unhandled error in underlying library
            TALRETEC_PDFSDK_CRS_FAIL = 3,					///< An unspecified failure occurred
            TALRETEC_PDFSDK_CRS_UNAVAILABLEACTION = 4,      ///< Use the method call for an action that is not allowed i.e. SetPageSettings()
            TALRETEC_PDFSDK_CRS_BADDATA = 5,                 ///< General file format or content error
            TALRETEC_PDFSDK_CRS_IOERROR = 6,                 ///< General Input/Output error
            TALRETEC_PDFSDK_CRS_IOFILELOCKED = 7,            ///< IO Input/Output file is locked
            TALRETEC_PDFSDK_CRS_INVALIDPAGESRANGE = 8,		///< Trying to get a range that isn't in PDF document

            // Security Handler Errors
            TALRETEC_PDFSDK_CRS_FILEHASCOPYPROTECTION = 10,			///< File has copy protections
            TALRETEC_PDFSDK_CRS_UNSUPPORTEDENCRYPTIONHANDLER = 11,	///< Unsupported encryption filter or handler
            TALRETEC_PDFSDK_CRS_MISSINGCERTIFICATE = 12,				///< Missing encryption certificate to decrypt document

            // OCR
            TALRETEC_PDFSDK_CRS_OCRCANCELED = 13,					///< OCR is canceled

            // OPERATION CANCELEDEXIST
            TALRETEC_PDFSDK_CRS_CANCELEDEXISTS = 14,				///< Cancel operation exist

            // TABLE
            TALRETEC_PDFSDK_CRS_NOTABLESTOEXTRACT = 15,						///< Tables is not exist in PDF document

            // IMAGE
            TALRETEC_PDFSDK_CRS_NOIMAGESTOEXTRACT = 16,						///< Images is not exist in PDF document

            // PDF A
            TALRETEC_PDFSDK_CRS_PDFAERROR = 20,						///< PDF/A convert error
            TALRETEC_PDFSDK_CRS_PDFAFATALERROR = 21,					///< PDF/A convert fatal error

            TALRETEC_PDFSDK_CRS_ALREADYLOADED = 30,					///< File has been loaded
            TALRETEC_PDFSDK_CRS_WRONGPASSWORD = 31,		///< Provide password is not compatible with user or owner
            TALRETEC_PDFSDK_CRS_NOUSERNOOWNER = 32,
            TALRETEC_PDFSDK_CRS_NOUSEROWNER = 33,
            TALRETEC_PDFSDK_CRS_USERNOOWNER = 34,
            TALRETEC_PDFSDK_CRS_USEROWNER = 35,

            // License
            TALRETEC_PDFSDK_CRS_INVALIDLICENSE = 36,

            // IMAGE CONVERT INFO
            TALRETEC_PDFSDK_CRS_NOBPPCONVERSION = 150,     ///< No BPP Conversion
            TALRETEC_PDFSDK_CRS_NOGRAYSCALE = 151,         ///< No Gray Scale
            TALRETEC_PDFSDK_CRS_PSDUNSUPPORTEDMODE = 152,  ///< PSD Unsupported Mode
            // UNKNOWN
            TALRETEC_PDFSDK_CRS_UNKNOWN = 200,					///< None

            /// <summary>
            /// Aliases share values with the names above: Success and ResultSuccess are 0,
            /// Failure_Unknown and ResultDefault are 200. A switch may label each value only once,
            /// so an alias cannot be a case beside its original.
            /// </summary>
            Success = TALRETEC_PDFSDK_CRS_SUCCESS,
            Failure_Unknown = TALRETEC_PDFSDK_CRS_UNKNOWN,
            ResultSuccess = TALRETEC_PDFSDK_CRS_SUCCESS,
            ResultDefault = TALRETEC_PDFSDK_CRS_UNKNOWN
        }

        public class Docx
        {
            public enum DocumentType
            {
                WordML = 0,
                rtf = 1,
                txt = 2,
                doc = 3,
                docx = 4,
            }

            public enum ReconstructionMode
            {
                Flowing = 0,
                Exact = 1,
                Continuous = 2,
            }

            public enum SupportRTL
            {
                disable = 0,
                enable = 1,
            }
        }

        public class Pptx
        {
            public enum DocumentType
            {
                pptx = 0
            }
        }

        public class Xlsx
        {
            public enum DocumentType
            {
                xls = 0,
                xlsx = 1,
            }

            public enum ExcelTablesOnSheet
            {
                PlaceEachTableOnOwnSheet = 0,
                PlaceAllTablesOnSingleSheet = 1,
                PlaceTablesForEachPageOnSingleSheet = 2
            }

            public enum TablesFromContent
            {
                disable = 0,
                enable = 1,
            }
        }

        public class Image
        {
            public enum DocumentType
            {
                /// <summary>
                /// Default takes 0, so each format here is numbered from 1.
                /// </summary>
                Default = 0,
                bmp = 1,
                jpeg = 2,
                png = 3,
                tiff = 4,
                gif = 5,
            }

            public enum ConversionType
            {
                ExtractImages = 0,
                ExtractPages = 1
            }
        }

        public class Html
        {
            public enum DocumentType
            {
                html = 0,
            }
        }

        /// <summary>
        /// Implicit values run from jpg = 0 to jfif = 3, four spellings of one format.
        /// </summary>
        public enum JpecExtension
        {
            jpg,
            jpeg,
            jpe,
            jfif,
        }

        /// <summary>
        /// Only none is explicit. The rest follow from it, en = 1 through tr = 15, so inserting a
        /// name shifts every later value.
        /// </summary>
        public enum OCRLanguageCode
        {
            none = 0,
            en,
            ca,
            da,
            de,
            es,
            fi,
            fr,
            it,
            no,
            nl,
            pl,
            pt,
            ru,
            sv,
            tr,
        }
    }
}
