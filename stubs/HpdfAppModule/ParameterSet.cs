// Stand-in for the native parameter-set module (TalretecParameterSetModule) and the engine action
// wrapper (Talretec.Controls.TalretecAction): plain managed objects that keep the values set on them.
using System;
using System.Collections.Generic;
using HpdfAppModule;

namespace TalretecParameterSetModule
{
    /// <summary>A set of items keyed by item id; an item is a value or a nested set.</summary>
    public class TalretecParameterSet : IDisposable
    {
        public TalretecParameterSet(int setId)
        {
            SetId = setId;
        }

        /// <summary>The kinds of item values.</summary>
        public enum ItemType
        {
            String = 1,
            Int = 5,
        }

        public int SetId { get; private set; }

        public bool ItemExist(int itemId)
        {
            return items.ContainsKey(itemId);
        }

        public void SetInt(int itemId, int type, int value)
        {
            items[itemId] = value;
        }

        public void SetUInt(int itemId, int type, uint value)
        {
            items[itemId] = value;
        }

        public void SetUInt(int itemId, int type, int value)
        {
            items[itemId] = unchecked((uint)value);
        }

        public void SetString(int itemId, string value)
        {
            items[itemId] = value;
        }

        public void SetFloat(int itemId, int type, float value)
        {
            items[itemId] = value;
        }

        /// <summary>The item as a float; 0 when it is missing or not a float.</summary>
        public float GetFloat(int itemId)
        {
            object value;
            return items.TryGetValue(itemId, out value) && value is float ? (float)value : 0;
        }

        public void SetItemSet(int itemId, TalretecParameterSet set)
        {
            items[itemId] = set;
        }

        /// <summary>The item as a number; 0 when it is missing or not a number.</summary>
        public int GetInt(int itemId)
        {
            object value;
            if (!items.TryGetValue(itemId, out value))
                return 0;
            return value is uint ? unchecked((int)(uint)value) : value is int ? (int)value : 0;
        }

        public int GetUInt(int itemId)
        {
            return GetInt(itemId);
        }

        public string GetString(int itemId)
        {
            object value;
            return items.TryGetValue(itemId, out value) ? value as string : null;
        }

        public TalretecParameterSet GetItemSet(int itemId)
        {
            object value;
            return items.TryGetValue(itemId, out value) ? value as TalretecParameterSet : null;
        }

        /// <summary>Copies every item of this set into the target set.</summary>
        public void Clone(TalretecParameterSet target)
        {
            foreach (KeyValuePair<int, object> item in items)
                target.items[item.Key] = item.Value;
        }

        public void Dispose()
        {
        }

        private Dictionary<int, object> items = new Dictionary<int, object>();
    }

    public enum ASC_TYPE
    {
        INT32 = 5,
        UINT32 = 6,
    }

    /// <summary>Item ids of the engine's sets. The PDF security items are those of the security set.</summary>
    public enum ASCPROPERTY_ID
    {
        PDF_INPUT_PASSWORD = 514,
        PDF_USER_PASSWORD = 516,
        PDF_OWNER_PASSWORD = 518,
        PDF_AUTHENTICATION_MODE = 519,
        PDF_PERMISSIONS = 520,
        PDF_ENCRYPTION_ALGORITHM = 525,

        PRINTINFO = 0x2000,
        PRINTERNAME,
        PRINT_PAGE_RANGE_MODE,
        PRINT_CUSTOM_RANGE,
        PRINT_ANNOTATION,
        PRINT_HIGH_QUALITY,
        PRINT_FIT_PAPER,
        PRINT_COPIES,
        PRINT_FILE,
        PRINT_COLLATE,
        PRINT_REVERSE,
        PRINT_MODE,
        PRINT_FORM_RANGE_MODE,
        PrINT_PRERANGE,
        PAPER_LANDSCAPE_FOR_PRINTPREVIEW,
        PAPER_WIDTH_FOR_PRINTPREVIEW,
        PAPER_HEIGHT_FOR_PRINTPREVIEW,
    }

    /// <summary>Set and item ids of the framework's dialogs.</summary>
    public enum ASCPropertyDialog
    {
        PDF_SECURITY_CONFIGURE_DLG_BASIC_SET = 16399,

        PRINT_DLG_UINT32_RANGE = 0x3000,
        PRINT_DLG_STRING_RANGE,
        PRINT_DLG_UINT32_ANNOTATION,
        PRINT_DLG_UINT32_SMOOTH_PRINT,
        PRINT_DLG_UINT32_FIT_TO_PAPER,
        PRINT_DLG_UINT32_COPIES,
        PRINT_DLG_UINT32_PRINT_TO_FILE,
        PRINT_DLG_UINT32_COLLATE,
        PRINT_DLG_UINT32_REVERSE,
        PRINT_DLG_UINT32_MODE,
        PRINT_DLG_UINT32_FORM_RANGE_MODE,
        PrINT_DLG_STRING_FORM_RANGE_PRINT,
    }

    public enum ASCPropertyPrintPreview
    {
        PRINT_PREVIEW_INT32_ROWS = 0x3100,
    }

    /// <summary>Items of the PDF-to-Office set, by the engine's own names (the items of the program's HPDFSETID_PDF_TO_OFFICE).</summary>
    public enum eParameterID
    {
        Office_Type = 512,
        Office_InputFilePath = 513,
        Office_OutputFilePath = 514,
        Office_Page = 515,
        Office_ReconstructionMode = 516,
        Office_SupportRTL = 517,
        Office_SheetSepMode = 518,
        Office_ExtractedTable = 519,
        Image_ConversionType = 520,
        Image_DPI = 521,
        Office_LanguageCode = 522,
        Office_LanguageCode_String = 523,
        Office_ResultCode = 524,
    }
}

namespace Talretec.Controls
{
    using TalretecParameterSetModule;

    /// <summary>One engine action of a frame; executing it hands the action id on to the frame's engine.</summary>
    public class TalretecAction : IDisposable
    {
        internal TalretecAction(HpdfFrameProxy frame, int actionId)
        {
            this.frame = frame;
            this.actionId = actionId;
        }

        public int GetSetId()
        {
            return HpdfActionManager.GetInstance().GetSetId(actionId);
        }

        /// <summary>Fills the set with the action's current values.</summary>
        public bool GetDefault(TalretecParameterSet set)
        {
            return frame.GetDefault(actionId, set);
        }

        public bool Execute(TalretecParameterSet set)
        {
            return frame.ExecuteSetAction(actionId, set);
        }

        public void Dispose()
        {
            frame = null;
        }

        private HpdfFrameProxy frame;
        private int actionId;
    }
}

namespace Talretec.Controls
{
    /// <summary>Engine actions by their public names: PDF to Office conversion and its cancelling.</summary>
    public enum ePublicAction
    {
        HPDF_PDFToPDENC = 53771,
        HPDF_CancelPDFToPDENC = 53772,
    }

    /// <summary>The engine's result codes.</summary>
    public static class Err
    {
        public static class eResultCode
        {
            public const int RC_OK = 0;
        }
    }
}

namespace Talretec.Frame
{
    /// <summary>The framework side that the engine is initialised with.</summary>
    public interface IOfficeFrameworkSiteCli
    {
    }
}
namespace TalretecOfficeModule { internal class Placeholder { } }
namespace TalretecUIModule { internal class Placeholder { } }
namespace TalretecBaseModule { internal class Placeholder { } }
namespace TalretecModule { internal class Placeholder { } }
namespace TalretecWrap { internal class Placeholder { } }
namespace TalretecCoreModule { internal class Placeholder { } }
namespace TalretecZoneModule { internal class Placeholder { } }
namespace PdfToX { internal class Placeholder { } }
namespace HnframeModule { internal class Placeholder { } }
namespace HnmsgModule { internal class Placeholder { } }
namespace HnmarkModule { internal class Placeholder { } }
namespace Hncnfw { internal class Placeholder { } }
namespace HncnfwModule { internal class Placeholder { } }
namespace HncmsgModule { internal class Placeholder { } }
namespace HpdfMergerModule { internal class Placeholder { } }
namespace HpdfMergerModule.Objects { internal class Placeholder { } }
namespace HpdfAppModule.Office { internal class Placeholder { } }
