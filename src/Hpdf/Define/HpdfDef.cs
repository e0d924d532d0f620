/*
 * Holds shared constants for the viewer: an action-ID enum grouped by menu area, small enums for
 * context menus, annotation tools, border and line-ending styles, property categories and document
 * status, and a static class of property-type codes, Win32 scroll-bar and window-message values,
 * and translation progress states. The action IDs are built as a group base plus a small offset,
 * so each area owns one 0x100-wide block starting at 0xD100. Nothing here has behaviour; other
 * code compares incoming IDs, codes and message numbers against these values.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.ProgressDlg;
using Talretec.Controls.Widgets;

namespace Hpdf.Define
{
    /// <summary>
    /// Members are consecutive offsets from a group base, not single bits, so a bitwise OR of two
    /// members can equal a third: HPDFAID_FILE_OPEN (0xD101) | HPDFAID_FILE_SAVE (0xD102) gives
    /// 0xD103, the value of HPDFAID_FILE_SAVEAS.
    /// </summary>
    [Flags]
    internal enum HpdfActionID
    {
        /// <summary>
        /// Each group base is a multiple of 0x100 from 0xD100 to 0xDA00, so a group can add offsets
        /// up to 0xFF before reaching the next base; the decimal comments are the base plus the
        /// offset.
        /// </summary>
        HPDFAID_FILE                    = 0xD100, // 0xD100
        HPDFAID_FILE_OPEN               = HPDFAID_FILE + 0x1, // 53505
        HPDFAID_FILE_SAVE               = HPDFAID_FILE + 0x2, // 53506
        HPDFAID_FILE_SAVEAS             = HPDFAID_FILE + 0x3, // 53507
        HPDFAID_FILE_SAVE_PROTECTED_CONFIG_DLG  = HPDFAID_FILE + 0x4, // 53508
        HPDFAID_FILE_DOCUMENT_PASSWORD  = HPDFAID_FILE + 0x5, // 53509
        HPDFAID_FILE_DOCUMENT_INFO      = HPDFAID_FILE + 0x6, // 53510
        HPDFAID_FILE_PRINT              = HPDFAID_FILE + 0x7, // 53511
        HPDFAID_FILE_CLOSE              = HPDFAID_FILE + 0x8, // 53512
        HPDFAID_FILE_QUIT               = HPDFAID_FILE + 0x9, // 53513
        HPDFAID_FILE_USER_CONFIG_DLG    = HPDFAID_FILE + 0xa, // 53514
        HPDFAID_FILE_USER_SKIN_DLG      = HPDFAID_FILE + 0xb, // 53515
        HPDFAID_FILE_LANGUAGE_DLG       = HPDFAID_FILE + 0xc, // 53516
        HPDFAID_FILE_IS_START_LAUNCHER  = HPDFAID_FILE + 0xd, // 53517

        /// <summary>
        /// The status-bar IDs continue the FILE block at offsets 0xE to 0x10 rather than having a
        /// base of their own.
        /// </summary>
        HPDFAID_STATUSBAR_CURRENT_PAGE  = HPDFAID_FILE + 0xe, // 53518
        HPDFAID_STATUSBAR_ZOOM_SLIDER   = HPDFAID_FILE + 0xf, // 53519
        HPDFAID_STATUSBAR_ZOOM_DLG      = HPDFAID_FILE + 0x10, // 53520
        
        HPDFAID_EDIT                    = 0xD200, // 0xD200
        HPDFAID_EDIT_COPY               = HPDFAID_EDIT + 0x1, // 53761
        HPDFAID_EDIT_SELECTALL          = HPDFAID_EDIT + 0x2, // 53762
        HPDFAID_EDIT_FIND               = HPDFAID_EDIT + 0x3, // 53763
        HPDFAID_EDIT_GOTO               = HPDFAID_EDIT + 0x4, // 53764

        HPDFAID_EDIT_GOTO_NEXT_PAGE     = HPDFAID_EDIT + 0x5, // 53765
        HPDFAID_EDIT_GOTO_PREV_PAGE     = HPDFAID_EDIT + 0x6, // 53766
        HPDFAID_EDIT_GOTO_FIRST_PAGE    = HPDFAID_EDIT + 0x7, // 53767
        HPDFAID_EDIT_GOTO_END_PAGE      = HPDFAID_EDIT + 0x8, // 53768
        HPDFAID_EDIT_OPEN_LINK          = HPDFAID_EDIT + 0x9, // 53769
        HPDFAID_EDIT_COPY_LINK          = HPDFAID_EDIT + 0xa, // 53770
        
        /// <summary>
        /// The VIEW block is the largest here, using offsets 0x1 to 0x1C, which ends at 54044.
        /// </summary>
        HPDFAID_VIEW                    = 0xD300, // 0xD300
        HPDFAID_VIEW_TOOL_SELECT        = HPDFAID_VIEW + 0x1, // 54017
        HPDFAID_VIEW_TOOL_HAND          = HPDFAID_VIEW + 0x2, // 54018
        HPDFAID_VIEW_TOOL_SNAPSHOT      = HPDFAID_VIEW + 0x3, // 54019
        HPDFAID_VIEW_TOOL_EXPORT_SELECTED_AREA = HPDFAID_VIEW + 0x4, // 54020

        HPDFAID_VIEW_FULLSCREEN_MODE_START      = HPDFAID_VIEW + 0x5, // 54021
        HPDFAID_VIEW_FULLSCREEN_MODE_END        = HPDFAID_VIEW + 0x6, // 54022
        HPDFAID_VIEW_GOTO_PREV_PAGE_FULLSCREEN_MODE = HPDFAID_VIEW + 0x7, // 54023
        HPDFAID_VIEW_GOTO_NEXT_PAGE_FULLSCREEN_MODE = HPDFAID_VIEW + 0x8, // 54024
        HPDFAID_VIEW_GOTO_FIRST_PAGE_FULLSCREEN_MODE = HPDFAID_VIEW + 0x9, // 54025
        HPDFAID_VIEW_GOTO_END_PAGE_FULLSCREEN_MODE = HPDFAID_VIEW + 0xa, // 54026
        HPDFAID_VIEW_TOGGLE_ANNOTATION  = HPDFAID_VIEW + 0xb, // 54027

        HPDFAID_VIEW_ZOOM               = HPDFAID_VIEW + 0xc, // 54028
        HPDFAID_VIEW_ZOOM_DEC           = HPDFAID_VIEW + 0xd, // 54029
        HPDFAID_VIEW_ZOOM_INC           = HPDFAID_VIEW + 0xe, // 54030
        HPDFAID_VIEW_ZOOM_100           = HPDFAID_VIEW + 0xf, // 54031
        HPDFAID_VIEW_ZOOM_FIT_PAGE      = HPDFAID_VIEW + 0x10, // 54032
        HPDFAID_VIEW_ZOOM_FIT_WIDTH     = HPDFAID_VIEW + 0x11, // 54033

        HPDFAID_VIEW_SCROLL_PREV        = HPDFAID_VIEW + 0x12, // 54034
        HPDFAID_VIEW_SCROLL_NEXT        = HPDFAID_VIEW + 0x13, // 54035
        HPDFAID_VIEW_SCROLL_DOWN        = HPDFAID_VIEW + 0x14, // 54036
        HPDFAID_VIEW_SCROLL_UP          = HPDFAID_VIEW + 0x15, // 54037
        HPDFAID_VIEW_SCROLL_RIGHT       = HPDFAID_VIEW + 0x16, // 54038
        HPDFAID_VIEW_SCROLL_LEFT        = HPDFAID_VIEW + 0x17, // 54039
        
        HPDFAID_VIEW_ROTATE_LEFT        = HPDFAID_VIEW + 0x18, // 54040
        HPDFAID_VIEW_ROTATE_RIGHT       = HPDFAID_VIEW + 0x19, // 54041
        
        HPDFAID_VIEW_VIEW_LAYOUT        = HPDFAID_VIEW + 0x1a, // 54042
        HPDFAID_VIEW_OLE_SECURITY_VIEWER_ALLOW = HPDFAID_VIEW + 0x1b, // 54043
        HPDFAID_VIEW_OLE_SECURITY_VIEWER_DENY = HPDFAID_VIEW + 0x1c, //54044

        HPDFAID_HELP                    = 0xD400, // 0xd400
        HPDFAID_HELP_ABOUT_DLG          = HPDFAID_HELP + 0x1, // 54273

        /// <summary>
        /// The WORK block uses offsets 0x1 to 0x1B, giving 54529 to 54555.
        /// </summary>
        HPDFAID_WORK                    = 0xD500, // 0xD500
        HPDFAID_WORK_PDF_OUTLINE        = HPDFAID_WORK + 0x1, // 54529
        HPDFAID_WORK_PDF_THUMBNAIL      = HPDFAID_WORK + 0x2, // 54530
        HPDFAID_WORK_SEARCH             = HPDFAID_WORK + 0x3, // 54531
        HPDFAID_WORK_SEARCH_START       = HPDFAID_WORK + 0x4, // 54532
        HPDFAID_WORK_SEARCH_LIST        = HPDFAID_WORK + 0x5, // 54533
        HPDFAID_WORK_PDF_ATTACHMENT     = HPDFAID_WORK + 0x6, // 54534
        HPDFAID_WORK_ATTACHMENT_OEPN_FILE = HPDFAID_WORK + 0x7, // 54535
        HPDFAID_WORK_ATTACHMENT_SAVE_FILE = HPDFAID_WORK + 0x8, // 54536

        HPDFAID_WORK_ANNOT_PROPERTY     = HPDFAID_WORK + 0x9, // 54537
        HPDFAID_WORK_ANNOT_PROPERTY_TAB = HPDFAID_WORK + 0xA, // 54538

        HPDFAID_WORK_ANNOT_FILL_COLOR   = HPDFAID_WORK + 0xB, // 54539
        HPDFAID_WORK_ANNOT_NO_FILL_COLOR= HPDFAID_WORK + 0xC, // 54540
        HPDFAID_WORK_ANNOT_FILL_COLOR_LIST = HPDFAID_WORK + 0xD, // 54541

        HPDFAID_WORK_ANNOT_STROKE_COLOR = HPDFAID_WORK + 0xE, // 54542
        HPDFAID_WORK_ANNOT_STROKE_COLOR_LIST = HPDFAID_WORK + 0xF, // 54543

        HPDFAID_WORK_ANNOT_STROKE_TAB   = HPDFAID_WORK + 0x10, // 54544
        HPDFAID_WORK_ANNOT_SHAPE_TRANSPARENCY = HPDFAID_WORK + 0x11, // 54545
        HPDFAID_WORK_ANNOT_BORDER_STYLE = HPDFAID_WORK + 0x12, // 54546
        HPDFAID_WORK_ANNOT_STROKE_WIDTH = HPDFAID_WORK + 0x13, // 54547
        HPDFAID_WORK_ANNOT_LINE_ENDING_STYLE = HPDFAID_WORK + 0x14, // 54548
        HPDFAID_WORK_ANNOT_LINE_START_ENDING = HPDFAID_WORK + 0x15, // 54549
        HPDFAID_WORK_ANNOT_LINE_END_ENDING = HPDFAID_WORK + 0x16, // 54550
        HPDFAID_WORK_ANNOT_OWNER        = HPDFAID_WORK + 0x17, // 54551
        HPDFAID_WORK_ANNOT_SUBJECT      = HPDFAID_WORK + 0x18, // 54552

        HPDFAID_WORK_TRANSLATE          = HPDFAID_WORK + 0x19, // 54553
        HPDFAID_WORK_TRANSLATE_TEXT     = HPDFAID_WORK + 0x1A, // 54554
        HPDFAID_WORK_TRANSLATE_COPY     = HPDFAID_WORK + 0x1B, // 54555

        HPDFAID_PRESENTATION            = 0xD600, // 0xD600
        HPDFAID_PRESENTATION_START      = HPDFAID_PRESENTATION + 0x1, // 54785
        HPDFAID_PRESENTATION_TRANSITION_TYPE = HPDFAID_PRESENTATION + 0x2, // 54786
        HPDFAID_PRESENTATION_TRANSITION_DURATION = HPDFAID_PRESENTATION + 0x3, // 54787
        HPDFAID_PRESENTATION_TRANSITION_MONITOR = HPDFAID_PRESENTATION + 0x4, // 54788

        HPDFAID_DICTIONARY              = 0xD700, // 0xD700
        HPDFAID_DICTIONARY_EXECUTE_DLG  = HPDFAID_DICTIONARY + 0x1, // 55041

        HPDFAID_SMART_DICTIONARY_SETUP_DLG = HPDFAID_DICTIONARY + 0x2, // 55042
        HPDFAID_SMART_DICTIONARY_SEARCHES_FOR_SELECT_TEXT = HPDFAID_DICTIONARY + 0x3, // 55043

        /// <summary>
        /// Built on the HPDFAID_DICTIONARY base, so this value, 55044, sits in the 0xD700 block
        /// next to the dictionary IDs.
        /// </summary>
        HPDFAID_PRESENTATION_TRANSITION_OPTION = HPDFAID_DICTIONARY + 0x4, // 55044

        /// <summary>
        /// The SERVICE block at 0xD800 also carries the three launcher-named IDs at offsets 0x6 to
        /// 0x8.
        /// </summary>
        HPDFAID_SERVICE                 = 0xD800, // 0xd800
        HPDFAID_SERVICE_NETFFICE        = HPDFAID_SERVICE + 0x1, //55297
        HPDFAID_SERVICE_NETFFICE_SAVE   = HPDFAID_SERVICE + 0x2, //55298
        HPDFAID_SERVICE_NETFFICE_LOAD   = HPDFAID_SERVICE + 0x3, //55299
        HPDFAID_SERVICE_NETFFICE_LOGIN  = HPDFAID_SERVICE + 0x4, //55300
        HPDFAID_SERVICE_NETFFICE_ACCOUNT= HPDFAID_SERVICE + 0x5, //55301
        HPDFAID_LAUNCHER_RECENT_FILE_LIST = HPDFAID_SERVICE + 0x6, //55302
        HPDFAID_LAUNCHER_NETFFICE_OPEN  = HPDFAID_SERVICE + 0x7, //55303
        HPDFAID_LAUNCHER_NETFFICE_SAVE  = HPDFAID_SERVICE + 0x8, //55304

        /// <summary>
        /// The TOOLS block uses offsets 0x1 to 0x17, giving 55553 to 55575.
        /// </summary>
        HPDFAID_TOOLS                   = 0xD900, // 0xd900
        HPDFAID_TOOLS_SAVE_IMAGE_AS     = HPDFAID_TOOLS + 0x1, // 55553

        HPDFAID_TOOLS_EXTRACT_PAGES     = HPDFAID_TOOLS + 0x2, // 55554
        HPDFAID_TOOLS_EXTRACT_PAGES_DLG = HPDFAID_TOOLS + 0x3, // 55555
        HPDFAID_TOOLS_MERGE_PDF         = HPDFAID_TOOLS + 0x4, // 55556
        HPDFAID_TOOLS_MERGE_PDF_DLG     = HPDFAID_TOOLS + 0x5, // 55557
        HPDFAID_TOOLS_MERGE_PDF_DLG_ADD_FILE = HPDFAID_TOOLS + 0x6, // 55558

        HPDFAID_TOOLS_PDF_TO_FILE       = HPDFAID_TOOLS + 0x7, // 55559
        HPDFAID_TOOLS_PDF_TO_FILE_CANCEL = HPDFAID_TOOLS + 0x8, // 55560
        HPDFAID_TOOLS_PDF_TO_FILE_DLG   = HPDFAID_TOOLS + 0x9, // 55561
        HPDFAID_TOOLS_PDF_TO_FILE_DLG_ADD = HPDFAID_TOOLS + 0xA, // 55562
        HPDFAID_TOOLS_PDF_TO_HWP_DLG    = HPDFAID_TOOLS + 0xB, // 55563
        HPDFAID_TOOLS_PDF_TO_DOCX_DLG   = HPDFAID_TOOLS + 0xC, // 55564
        HPDFAID_TOOLS_PDF_TO_PPTX_DLG   = HPDFAID_TOOLS + 0xD, // 55565
        HPDFAID_TOOLS_PDF_TO_XLSX_DLG   = HPDFAID_TOOLS + 0xE, // 55566
        HPDFAID_TOOLS_PDF_TO_IMAGE_DLG  = HPDFAID_TOOLS + 0xF, // 55567

        HPDFAID_TOOLS_PDF_CUR_PAGE_TO_FILE_DLG = HPDFAID_TOOLS + 0x10, // 55568
        HPDFAID_TOOLS_PDF_CUR_PAGE_TO_IMAGE_DLG = HPDFAID_TOOLS + 0x11, // 55569
        HPDFAID_TOOLS_PDF_SEL_PAGE_TO_FILE_DLG = HPDFAID_TOOLS + 0x12, // 55570
        HPDFAID_TOOLS_PDF_SEL_PAGE_TO_IMAGE_DLG = HPDFAID_TOOLS + 0x13, // 55571

        HPDFAID_TOOLS_DOC_AUTH          = HPDFAID_TOOLS + 0x14, // 55572
        HPDFAID_TOOLS_DOC_AUTH_REGISTER_DLG = HPDFAID_TOOLS + 0x15, // 55573
        HPDFAID_TOOLS_DOC_AUTH_UPDATE_DLG = HPDFAID_TOOLS + 0x16, // 55574
        HPDFAID_TOOLS_DOC_AUTH_HISTORY_DLG = HPDFAID_TOOLS + 0x17, // 55575

        /// <summary>
        /// The ANNOTATION block starts at 0xDA00 (55808); HPDFAID_ANNOTATION_CREATE_LINE, left
        /// without a value comment, is 0xDA02 = 55810.
        /// </summary>
        HPDFAID_ANNOTATION              = 0xDA00,
        HPDFAID_EXIT_ANNOTATION_TOOL_MODE = HPDFAID_ANNOTATION + 0x1, // 55809
        HPDFAID_ANNOTATION_CREATE_LINE  = HPDFAID_ANNOTATION + 0x2,
        HPDFAID_ANNOTATION_CREATE_ARROW = HPDFAID_ANNOTATION + 0x3, // 55811
        HPDFAID_ANNOTATION_CREATE_RECTANGLE = HPDFAID_ANNOTATION + 0x4, // 55812
        HPDFAID_ANNOTATION_CREATE_CIRCLE = HPDFAID_ANNOTATION + 0x5, // 55813
        HPDFAID_ANNOTATION_CREATE_INK   = HPDFAID_ANNOTATION + 0x6, // 55814
        HPDFAID_ANNOTATION_CREATE_TEXT  = HPDFAID_ANNOTATION + 0x7, // 55815
        HPDFAID_ANNOTATION_EDIT_TEXT    = HPDFAID_ANNOTATION + 0x8, // 55816
        HPDFAID_ANNOTATION_REMOVE       = HPDFAID_ANNOTATION + 0x9, // 55817
        HPDFAID_ANNOTATION_UNDO         = HPDFAID_ANNOTATION + 0xA, // 55818
        HPDFAID_ANNOTATION_REDO         = HPDFAID_ANNOTATION + 0xB, // 55819
    }
   
    /// <summary>
    /// Values are implicit, counting from 0 (HPDFCTX_MENU_DOCUMENT_VIEW_INSIDE_PAGE) to 10
    /// (HPDFCTX_MENU_VIEWOPTION), so inserting a member in the middle shifts every value after it.
    /// </summary>
    public enum ContextMenuType
    {
        HPDFCTX_MENU_DOCUMENT_VIEW_INSIDE_PAGE,
        HPDFCTX_MENU_DOCUMENT_VIEW_OUTSIDE_PAGE,
        HPDFCTX_MENU_HAND_TOOL_INSIDE_PAGE,
        HPDFCTX_MENU_HAND_TOOL_OUTSIDE_PAGE,
        HPDFCTX_MENU_SELECT_IMAGE,
        HPDFCTX_MENU_BLOCK_TEXT,
        HPDFCTX_MENU_HYPERLINK,
        HPDFCTX_MENU_SELECT_ANNOT,
        HPDFCTX_MENU_THUMBNAIL_VIEW,
        HPDFCTX_MENU_PRESENTATION_VIEW,
        HPDFCTX_MENU_VIEWOPTION
    };
    
    /// <summary>
    /// Category values run 0 to 9 in declaration order; only FillAllProperty is pinned to 0 and the
    /// rest follow implicitly.
    /// </summary>
    public enum AvailablePropertyCategory
    {
        FillAllProperty = 0,
        NoFillColorProperty,
        LineAllProperty,
        NoLineColorProperty,
        BorderStyleProperty,
        StorkeWidthProperty,
        LineEndingStyleProperty,
        TransparencyProperty,
        OwnerProperty,
        SubjectProperty,
    }

    /// <summary>
    /// ANNOT_TOOL_NONE is 0, so a default-initialised AnnotToolMode means no annotation tool; the
    /// tools follow as 1 to 6.
    /// </summary>
    public enum AnnotToolMode
    {
        ANNOT_TOOL_NONE,
        ANNOT_TOOL_RECT,
        ANNOT_TOOL_CIRCLE,
        ANNOT_TOOL_LINE,
        ANNOT_TOOL_ARROW,
        ANNOT_TOOL_INK,
        ANNOT_TOOL_TEXT
    }
    
    /// <summary>
    /// BORDER_SOLID is pinned to 0 and the six dash styles follow as 1 to 6 in declaration order.
    /// </summary>
    public enum AnnotBorderStyle
    {
        BORDER_SOLID = 0,
        BORDER_DASH_2_2,
        BORDER_DASH_3_3,
        BORDER_DASH_4_4,
        BORDER_DASH_4_3_2_3,
        BORDER_DASH_8_4_4_4,
        BORDER_DASH_4_3_16_3,
    }

    /// <summary>
    /// Three endings numbered 0 to 2, with LINE_ENDING_NONE as the default zero value.
    /// </summary>
    public enum AnnotLineEnding
    {
        LINE_ENDING_NONE = 0,
        LINE_ENDING_OPENARROW,
        LINE_ENDING_CLOSEDARROW,
    }

    /// <summary>
    /// Explicit values 0 to 3 keep each status's number fixed even if members are reordered.
    /// </summary>
    public enum DocStatus
    {
        NORMAL              = 0,                // : default
        MODIFIED            = 1,
        AUTOSAVED           = 2,
        NEW                 = 3,
    }

    /// <summary>
    /// Static holder for integer constants; all members are compile-time consts, so referencing
    /// assemblies embed the values when they are built.
    /// </summary>
    public static class HpdfDef
    {
        /* Property Id */
        public const int PIT_NULL = 0;
        /// <summary>
        /// Scalar codes take 1 through 11 consecutively after PIT_NULL at 0.
        /// </summary>
        public const int PIT_BSTR = 1;
        public const int PIT_I1 = 2;
        public const int PIT_I2 = 3;
        public const int PIT_I4 = 4;
        public const int PIT_I = 5;
        public const int PIT_UI1 = 6;
        public const int PIT_UI2 = 7;
        public const int PIT_UI4 = 8;
        public const int PIT_UI = 9;
        public const int PIT_F = 10;
        public const int PIT_D = 11;
        /// <summary>
        /// Composite codes start at 32768 (0x8000) and continue as 0x8001 and 0x8002, which keeps
        /// them apart from the scalar range.
        /// </summary>
        public const int PIT_SET = 32768;
        public const int PIT_ARRAY = 32769;
        public const int PIT_BINDATA = 32770;

        /* scroll bar constants */
        public const int SB_LINEUP = 0;
        /// <summary>
        /// These match the Win32 scroll-bar request codes: each vertical name shares its number
        /// with a horizontal one (SB_LINEUP and SB_LINELEFT are both 0), so the code alone does not
        /// tell the direction; the bar is told apart by SB_HORZ (0) or SB_VERT (1).
        /// </summary>
        public const int SB_LINELEFT = 0;
        public const int SB_LINEDOWN = 1;
        public const int SB_LINERIGHT = 1;
        public const int SB_PAGEUP = 2;
        public const int SB_PAGELEFT = 2;
        public const int SB_PAGEDOWN = 3;
        public const int SB_PAGERIGHT = 3;
        public const int SB_THUMBPOSITION = 4;
        public const int SB_THUMBTRACK = 5;
        public const int SB_TOP = 6;
        public const int SB_LEFT = 6;
        public const int SB_BOTTOM = 7;
        public const int SB_RIGHT = 7;
        public const int SB_ENDSCROLL = 8;
        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;

        /// <summary>
        /// Three ruler styles numbered 0 to 2; only the values are defined here.
        /// </summary>
        public const int RULER_STYLE_FIXED = 0;
        public const int RULER_STYLE_HORZ = 1;
        public const int RULER_STYLE_VERT = 2;

        /// <summary>
        /// Standard Win32 message numbers for the left mouse button press and the mouse wheel.
        /// </summary>
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_MOUSEWHEEL = 0x020A;
        
        /*
            https://docs.microsoft.com/ko-kr/windows/desktop/dataxchg/how-to-send-data-by-using-wm-copydata
            메시지를 수신하는 스레드는 이 값이 실제 주소가 포함되어 있지 않은 지 확인해야 합니다. 
            포함되어 있다고 생각되는 경우 그러한 데이터를 수신하기 위해 WM_COPYDATA를 사용해서는 안 됩니다. 
            수신 스레드가 lpData의 포인터를 큰 정수 값으로 변환하고 해당 포인터 주소에서 데이터를 참조하려고 
            시도할 경우 ACCESS_VIOLATION 예외가 발생할 것입니다.
         */
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// WM_USER (0x0400) is the first number Win32 leaves for private window messages; the three
        /// app messages take 0x0401, 0x0402 and 0x0403.
        /// </summary>
        public const int WM_USER = 0x0400;
        public const int WM_USER_CLOSE_APP = WM_USER + 1;
        public const int WM_USER_FOCUS_WINDOW = WM_USER + 2;
        public const int WM_USER_QUERY_MODAL_STATE = WM_USER + 3;

        /// <summary>
        /// Three-valued state: Modal is 0, NoneModal is 1 and Unknown is 2.
        /// </summary>
        public enum MainWindowThreadModalState
        {
            Modal,
            NoneModal,
            Unknown
        }

        /// <summary>
        /// Win32 SendMessageTimeout flag that makes the call return without waiting out the timeout
        /// when the receiving thread appears hung.
        /// </summary>
        public const int SMTO_ABORTIFHUNG = 0x0002;

        public const int MAX_TRY_COUNT = 5;

        /// <summary>
        /// States run 0 to 7 in declaration order, with TRANSLATE_STATE_NONE as the zero default
        /// and two error states, LANG_ERROR at 1 and TRANSLATE_ERROR at 7.
        /// </summary>
        public enum TranslateProgressState
        {
            TRANSLATE_STATE_NONE = 0,
            TRANSLATE_STATE_LANG_ERROR,
            TRANSLATE_STATE_READY,
            TRANSLATE_STATE_DOING,
            TRANSLATE_STATE_STOP,
            TRANSLATE_STATE_COMPLETE,
            TRANSLATE_STATE_RESET,
            TRANSLATE_STATE_TRANSLATE_ERROR
        };
    }
}
