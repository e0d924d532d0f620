/*
 * Gives each named command its engine action id, parameter-set id, dialog name and update flag,
 * and answers action lookups and DRM checks for those commands. InitCommands and InitDelayCommands
 * are lists of Set calls. Set changes only commands already present in HpdfApp.CommandManager, so
 * a name it cannot find is skipped silently. GetCommand maps an action id back to a command, and
 * CheckExecute and CheckEnable ask the DRM manager about a command's action id.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Server;
using Talretec.Controls.Views;
using Talretec.Frame;
using IFrameContentControl = Talretec.Controls.IContentControl;
using IServerAPIData = Talretec.Controls.IServerAPIData;
using IPersistData = Talretec.Controls.IPersistData;
using ActorManager = Talretec.Controls.Manager.ActorManager;
using Hpdf.Define;

namespace Hpdf.Actor
{
    sealed class HpdfCommandManager : IAppCommandManager, IAppDRMManager
    {
        #region Command
        /// <summary>
        /// Every Set call overwrites all four fields, so omitted arguments fall back to action -1,
        /// parameter set 0, no dialog and update flag -1.
        /// </summary>
        public void InitCommands()
        {
            // Only a name is given, so this command keeps action id -1, and HpdfCommand.IsEnabled
            // reports it enabled without asking the frame.
            Set("TalretecSpaceTitlebarButton");

            // File
            Set("LauncherRecentFileListPanel", (int)HpdfActionID.HPDFAID_LAUNCHER_RECENT_FILE_LIST);
            Set("LauncherNetfficeOpen", (int)HpdfActionID.HPDFAID_LAUNCHER_NETFFICE_OPEN);
            Set("LauncherNetfficeSave", (int)HpdfActionID.HPDFAID_LAUNCHER_NETFFICE_SAVE);
            // Passing -1 explicitly gives the same result as leaving out the action id.
            Set("DeleteNonFile", -1);
            Set("IsStartLauncher", (int)HpdfActionID.HPDFAID_FILE_IS_START_LAUNCHER);
            Set("OpenDlg", (int)HpdfActionID.HPDFAID_FILE_OPEN);
            Set("Save", (int)HpdfActionID.HPDFAID_FILE_SAVE);
            Set("SaveAsDlg", (int)HpdfActionID.HPDFAID_FILE_SAVEAS);
            // Dialog commands give the dialog name as the fourth argument, which Set stores in
            // DlgName.
            Set("DocInfoDlg", (int)HpdfActionID.HPDFAID_FILE_DOCUMENT_INFO, 0, "DocInfoDlg_Hpdf");
            Set("PrintDlg", (int)HpdfActionID.HPDFAID_FILE_PRINT, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRINT, "PrintDlg_Hpdf");
            Set("CloseDocument", (int)HpdfActionID.HPDFAID_FILE_CLOSE);
            Set("Exit", (int)HpdfActionID.HPDFAID_FILE_QUIT);
            Set("DocPasswordDlg", (int)HpdfActionID.HPDFAID_FILE_DOCUMENT_PASSWORD, 0, "HpdfDocPasswordDlg");
            // The parameter-set id here is a literal number rather than an HpdfSetId member, and
            // Set stores it unchanged in ParameterSetId.
            Set("SaveProtectedConfigDlg", (int)HpdfActionID.HPDFAID_FILE_SAVE_PROTECTED_CONFIG_DLG, 16399, "HpdfSaveProtectedConfigDlg");
            // PrintSelectedDlg repeats the action id, set id and dialog name of PrintDlg, so
            // GetCommand for that action returns whichever of the two the command table enumerates
            // first.
            Set("PrintSelectedDlg", (int)HpdfActionID.HPDFAID_FILE_PRINT, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRINT, "PrintDlg_Hpdf");

            // View
            // Scroll
            Set("ScrollPrev", (int)HpdfActionID.HPDFAID_VIEW_SCROLL_PREV);
            // The scroll commands map one to one onto scroll action ids, with no parameter set,
            // dialog or update flag.
            Set("ScrollNext", (int)HpdfActionID.HPDFAID_VIEW_SCROLL_NEXT);
            Set("ScrollDown", (int)HpdfActionID.HPDFAID_VIEW_SCROLL_DOWN);
            Set("ScrollUp", (int)HpdfActionID.HPDFAID_VIEW_SCROLL_UP);
            Set("ScrollRight", (int)HpdfActionID.HPDFAID_VIEW_SCROLL_RIGHT);
            Set("ScrollLeft", (int)HpdfActionID.HPDFAID_VIEW_SCROLL_LEFT);
            // Frame
            Set("GotoFirstPage", (int)HpdfActionID.HPDFAID_EDIT_GOTO_FIRST_PAGE);
            // These page-navigation commands take their ids from the HPDFAID_EDIT_GOTO group.
            Set("GotoEndPage", (int)HpdfActionID.HPDFAID_EDIT_GOTO_END_PAGE);
            Set("GotoNextPage", (int)HpdfActionID.HPDFAID_EDIT_GOTO_NEXT_PAGE);
            Set("GotoPrevPage", (int)HpdfActionID.HPDFAID_EDIT_GOTO_PREV_PAGE);
            // Rotate
            Set("Rotate");
            // RotateLeft and RotateRight carry their own ids, while Rotate above keeps all
            // defaults.
            Set("RotateLeft", (int)HpdfActionID.HPDFAID_VIEW_ROTATE_LEFT);
            Set("RotateRight", (int)HpdfActionID.HPDFAID_VIEW_ROTATE_RIGHT);
            // Zoom
            Set("ZoomDlg", (int)HpdfActionID.HPDFAID_VIEW_ZOOM, (int)HpdfSetId.HPDFSETID.HPDFSETID_VIEW_ZOOM, "ZoomDlg_Hpdf");
            Set("ZoomDec", (int)HpdfActionID.HPDFAID_VIEW_ZOOM_DEC);
            Set("ZoomInc", (int)HpdfActionID.HPDFAID_VIEW_ZOOM_INC);
            Set("Zoom100", (int)HpdfActionID.HPDFAID_VIEW_ZOOM_100);
            Set("ZoomFit", (int)HpdfActionID.HPDFAID_VIEW_ZOOM_FIT_PAGE);
            Set("ZoomWidth", (int)HpdfActionID.HPDFAID_VIEW_ZOOM_FIT_WIDTH);
            // Layout
            Set("ViewLayoutOnePageView", (int)HpdfActionID.HPDFAID_VIEW_VIEW_LAYOUT);
            // The four layout commands share one action id; each remains its own command by name,
            // but a lookup by that id returns only one of them.
            Set("ViewLayoutOnePageScrolling", (int)HpdfActionID.HPDFAID_VIEW_VIEW_LAYOUT);
            Set("ViewLayoutTwoPageView", (int)HpdfActionID.HPDFAID_VIEW_VIEW_LAYOUT);
            Set("ViewLayoutTwoPageScrolling", (int)HpdfActionID.HPDFAID_VIEW_VIEW_LAYOUT);
            // Annotation
            Set("ToggleAnnotation", (int)HpdfActionID.HPDFAID_VIEW_TOGGLE_ANNOTATION);

            // Edit
            Set("Copy", (int)HpdfActionID.HPDFAID_EDIT_COPY);
            Set("SelectAll", (int)HpdfActionID.HPDFAID_EDIT_SELECTALL);
            Set("FindDlg", (int)HpdfActionID.HPDFAID_EDIT_FIND, (int)HpdfSetId.HPDFSETID.HPDFSETID_FINDREPLACE, "FindDlg_Hpdf");
            Set("OpenLink", (int)HpdfActionID.HPDFAID_EDIT_OPEN_LINK);
            Set("CopyLink", (int)HpdfActionID.HPDFAID_EDIT_COPY_LINK);

            // Annotation
            Set("ExitAnnotToolMode", (int)HpdfActionID.HPDFAID_EXIT_ANNOTATION_TOOL_MODE);
            // Each annotation tool command has its own action id; of these, only EditAnnotText
            // also names a parameter set and a dialog.
            Set("CreateAnnotLine", (int)HpdfActionID.HPDFAID_ANNOTATION_CREATE_LINE);
            Set("CreateAnnotArrow", (int)HpdfActionID.HPDFAID_ANNOTATION_CREATE_ARROW);
            Set("CreateAnnotRectangle", (int)HpdfActionID.HPDFAID_ANNOTATION_CREATE_RECTANGLE);
            Set("CreateAnnotCircle", (int)HpdfActionID.HPDFAID_ANNOTATION_CREATE_CIRCLE);
            Set("CreateAnnotInk", (int)HpdfActionID.HPDFAID_ANNOTATION_CREATE_INK);
            Set("CreateAnnotText", (int)HpdfActionID.HPDFAID_ANNOTATION_CREATE_TEXT);
            Set("EditAnnotText", (int)HpdfActionID.HPDFAID_ANNOTATION_EDIT_TEXT, (int)HpdfSetId.HPDFSETID.HPDFSETID_ANNOTATION_PROPERTY, "HpdfEditAnnotTextDialog");
            Set("RemoveAnnot", (int)HpdfActionID.HPDFAID_ANNOTATION_REMOVE);
            Set("AnnotUndo", (int)HpdfActionID.HPDFAID_ANNOTATION_UNDO);
            Set("AnnotRedo", (int)HpdfActionID.HPDFAID_ANNOTATION_REDO);
            // FullScreenMode
            Set("StartFullScreenMode", (int)HpdfActionID.HPDFAID_VIEW_FULLSCREEN_MODE_START);
            // The full-screen commands each have their own action id, separate from the normal
            // page-navigation ids above.
            Set("EndFullScreenMode", (int)HpdfActionID.HPDFAID_VIEW_FULLSCREEN_MODE_END);
            Set("GotoPrevPageFullScreenMode", (int)HpdfActionID.HPDFAID_VIEW_GOTO_PREV_PAGE_FULLSCREEN_MODE);
            Set("GotoNextPageFullScreenMode", (int)HpdfActionID.HPDFAID_VIEW_GOTO_NEXT_PAGE_FULLSCREEN_MODE);
            Set("GotoFirstPageFullScreenMode", (int)HpdfActionID.HPDFAID_VIEW_GOTO_FIRST_PAGE_FULLSCREEN_MODE);
            Set("GotoEndPageFullScreenMode", (int)HpdfActionID.HPDFAID_VIEW_GOTO_END_PAGE_FULLSCREEN_MODE);
            // Slide
            Set("ShowFirstPage", (int)HpdfActionID.HPDFAID_PRESENTATION_START, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM);
            // ShowCurrentPage shares both the action id and the parameter set of ShowFirstPage, so
            // only their command names tell them apart.
            Set("ShowCurrentPage", (int)HpdfActionID.HPDFAID_PRESENTATION_START, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM);
            Set("TransitionList", (int)HpdfActionID.HPDFAID_PRESENTATION_TRANSITION_TYPE, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM);
            Set("TransitionSpeedSpin", (int)HpdfActionID.HPDFAID_PRESENTATION_TRANSITION_DURATION, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM);
            Set("TransitionMonitor", (int)HpdfActionID.HPDFAID_PRESENTATION_TRANSITION_MONITOR, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM);
            Set("TransitionOptionList", (int)HpdfActionID.HPDFAID_PRESENTATION_TRANSITION_OPTION, (int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM);
            // The transition option widgets below get no action id, so HpdfCommand reports them
            // enabled and their parameter-set id stays 0.
            Set("TransitionOptionListLinear");
            Set("TransitionOptionColorButtonLinear");
            Set("TransitionOptionClockLinear");
            Set("TransitionOptionVTypeList");
            Set("TransitionOptionClockwiseList");
            Set("TransitionOptionCounterClockwiseList");
            Set("TransitionFillColorList");
            // Tools
            Set("SelectTool", (int)HpdfActionID.HPDFAID_VIEW_TOOL_SELECT);
            Set("HandTool", (int)HpdfActionID.HPDFAID_VIEW_TOOL_HAND);
            Set("SnapShotTool", (int)HpdfActionID.HPDFAID_VIEW_TOOL_SNAPSHOT);
            Set("ExportSelectedAreaTool", (int)HpdfActionID.HPDFAID_VIEW_TOOL_EXPORT_SELECTED_AREA);
            // Search
            Set("DictionaryExecuteDlg", (int)HpdfActionID.HPDFAID_DICTIONARY_EXECUTE_DLG);
            Set("SmartDictionarySetupDlg", (int)HpdfActionID.HPDFAID_SMART_DICTIONARY_SETUP_DLG);
            Set("SmartDictionarySearchesForSelectText", (int)HpdfActionID.HPDFAID_SMART_DICTIONARY_SEARCHES_FOR_SELECT_TEXT);
            // Tools
            Set("ExtractPages", (int)HpdfActionID.HPDFAID_TOOLS_EXTRACT_PAGES);
            // The extract and merge tools each have a plain action and a separate dialog action,
            // and only the dialog commands name a dialog.
            Set("ExtractPagesDlg", (int)HpdfActionID.HPDFAID_TOOLS_EXTRACT_PAGES_DLG, 0, "HpdfExtractPagesDialog");
            Set("MergePdf", (int)HpdfActionID.HPDFAID_TOOLS_MERGE_PDF);
            Set("MergePdfDlg", (int)HpdfActionID.HPDFAID_TOOLS_MERGE_PDF_DLG, 0, "HpdfMergeDialog");
            Set("MergePdfDlgAddFile", (int)HpdfActionID.HPDFAID_TOOLS_MERGE_PDF_DLG_ADD_FILE);
            Set("PdfToFile", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE);
            // All the PDF-to-file dialog commands share one parameter-set id and one dialog name,
            // and differ only in action id.
            Set("PdfToFileDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfToFileDlgAdd", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_FILE_DLG_ADD);
            Set("PdfToHwpDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_HWP_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfToDocxDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_DOCX_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfToPptxDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_PPTX_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfToXlsxDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_XLSX_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfToImageDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_TO_IMAGE_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfCurPageToFileDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_CUR_PAGE_TO_FILE_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfCurPageToImageDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_CUR_PAGE_TO_IMAGE_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfSelPageToFileDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_SEL_PAGE_TO_FILE_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("PdfSelPageToImageDlg", (int)HpdfActionID.HPDFAID_TOOLS_PDF_SEL_PAGE_TO_IMAGE_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_PDF_TO_OFFICE, "HpdfPdfToFileDlg");
            Set("SaveImageAsDlg", (int)HpdfActionID.HPDFAID_TOOLS_SAVE_IMAGE_AS);

            // DocLoc
            Set("DocAuthBlockchain", (int)HpdfActionID.HPDFAID_TOOLS_DOC_AUTH);
            // The document-authentication dialogs use the same literal parameter-set id as
            // SaveProtectedConfigDlg.
            Set("DocAuthRegisterDlg", (int)HpdfActionID.HPDFAID_TOOLS_DOC_AUTH_REGISTER_DLG, 16399, "DocAuthRegisterDlg");
            Set("DocAuthUpdateDlg", (int)HpdfActionID.HPDFAID_TOOLS_DOC_AUTH_UPDATE_DLG, 16399, "DocAuthUpdateDlg");
            Set("DocAuthHistoryDlg", (int)HpdfActionID.HPDFAID_TOOLS_DOC_AUTH_HISTORY_DLG, 16399, "DocAuthHistoryDlg");

            // statusbar
            Set("CurrentPageEdit", (int)HpdfActionID.HPDFAID_STATUSBAR_CURRENT_PAGE);
            // TotalPageButton has no action, so its enabled state never depends on the frame.
            Set("TotalPageButton");
            Set("StatusBarZoomSlider", (int)HpdfActionID.HPDFAID_STATUSBAR_ZOOM_SLIDER);
            Set("StatusBarZoomDlg", (int)HpdfActionID.HPDFAID_STATUSBAR_ZOOM_DLG);

            // Thumbnail, OutlineTree, SearchResultList
            Set("HpdfThumbnailList", (int)HpdfActionID.HPDFAID_WORK_PDF_THUMBNAIL, (int)HpdfSetId.HPDFSETID.HPDFSETID_UIINDEX, null, 24);
            // HpdfThumbnailList above passes update flag 24 after a null dialog name; the outline
            // tree and the search list keep the defaults apart from their action ids.
            Set("PDFOutlineTree", (int)HpdfActionID.HPDFAID_WORK_PDF_OUTLINE);
            Set("SearchResultList", (int)HpdfActionID.HPDFAID_WORK_SEARCH_LIST);

            // Attachment
            Set("AttatchmentOpenFile", (int)HpdfActionID.HPDFAID_WORK_ATTACHMENT_OEPN_FILE);
            Set("AttatchmentSaveFile", (int)HpdfActionID.HPDFAID_WORK_ATTACHMENT_SAVE_FILE);

            // Security
            Set("OleSecurityViewerAllow", (int)HpdfActionID.HPDFAID_VIEW_OLE_SECURITY_VIEWER_ALLOW);
            Set("OleSecurityViewerDeny", (int)HpdfActionID.HPDFAID_VIEW_OLE_SECURITY_VIEWER_DENY);

            // annot property
            Set("AnnotPropertyWorkspace", (int)HpdfActionID.HPDFAID_WORK_ANNOT_PROPERTY, 0, null, 11);
            // AnnotPropertyTab has no action id but sets update flag 3, while every other
            // annotation-property entry uses 11.
            Set("AnnotPropertyTab", -1, 0, null, 3);
            // The fill, stroke, border and line entries pass literal parameter-set ids; entries
            // with the same literal, such as the fill and stroke color entries with 32772, store
            // the same ParameterSetId.
            Set("FillZoneHeaderColor", (int)HpdfActionID.HPDFAID_WORK_ANNOT_FILL_COLOR, 32772, null, 11);
            Set("NoFillColor", (int)HpdfActionID.HPDFAID_WORK_ANNOT_NO_FILL_COLOR, 32772, null, 11);
            Set("FillColorList", (int)HpdfActionID.HPDFAID_WORK_ANNOT_FILL_COLOR_LIST, 32772, null, 11);
            Set("StrokeZoneHeaderColor", (int)HpdfActionID.HPDFAID_WORK_ANNOT_STROKE_COLOR, 32772, null, 11);
            Set("StrokeColorList", (int)HpdfActionID.HPDFAID_WORK_ANNOT_STROKE_COLOR_LIST, 32772, null, 11);
            Set("StrokeTab", (int)HpdfActionID.HPDFAID_WORK_ANNOT_STROKE_TAB, 40962, null, 11);
            Set("ShapeTransparency", (int)HpdfActionID.HPDFAID_WORK_ANNOT_SHAPE_TRANSPARENCY, 40961, null, 11);
            Set("BorderStyle", (int)HpdfActionID.HPDFAID_WORK_ANNOT_BORDER_STYLE, 40963, null, 11);
            Set("StrokeWidth", (int)HpdfActionID.HPDFAID_WORK_ANNOT_STROKE_WIDTH, 40961, null, 11);
            Set("LineEndingStyle", (int)HpdfActionID.HPDFAID_WORK_ANNOT_LINE_ENDING_STYLE, 40967, null, 11);
            Set("LineStartEnding", (int)HpdfActionID.HPDFAID_WORK_ANNOT_LINE_START_ENDING, 40967, null, 11);
            Set("LineEndEnding", (int)HpdfActionID.HPDFAID_WORK_ANNOT_LINE_END_ENDING, 40969, null, 11);
            Set("AnnotOwner", (int)HpdfActionID.HPDFAID_WORK_ANNOT_OWNER, 520, null, 11);
            Set("AnnotSubject", (int)HpdfActionID.HPDFAID_WORK_ANNOT_SUBJECT, 521, null, 11);
        }

        /// <summary>
        /// Assigns the remaining commands: file options, Netffice services, translation and help.
        /// </summary>
        public void InitDelayCommands()
        {
            // File
            Set("UserConfigDlg", (int)HpdfActionID.HPDFAID_FILE_USER_CONFIG_DLG);   // 옵션 설정
            Set("LanguageDlg", (int)HpdfActionID.HPDFAID_FILE_LANGUAGE_DLG);   // 언어 설정
            // RecentFileList uses the same action id as OpenDlg, so both commands get the same
            // answer from the frame's enabled check.
            Set("RecentFileList", (int)HpdfActionID.HPDFAID_FILE_OPEN);
            Set("SaveNetfficeDlg", (int)HpdfActionID.HPDFAID_SERVICE_NETFFICE_SAVE);
            Set("LoadNetfficeDlg", (int)HpdfActionID.HPDFAID_SERVICE_NETFFICE_LOAD);
            Set("LogInNetffice", (int)HpdfActionID.HPDFAID_SERVICE_NETFFICE_LOGIN);
            Set("NetfficeAccountDlg", (int)HpdfActionID.HPDFAID_SERVICE_NETFFICE_ACCOUNT);
            // MellevanConnectDlg gets no action id, so HpdfCommand.IsDRMCheckExecute passes it
            // whenever a frame exists.
            Set("MellevanConnectDlg");

            // translate
            Set("TranslateText", (int)HpdfActionID.HPDFAID_WORK_TRANSLATE_TEXT, 0, null, 524288);
            // SelectTranslationLanguage shares the action id and the update flag of TranslateText,
            // with no parameter set or dialog.
            Set("SelectTranslationLanguage", (int)HpdfActionID.HPDFAID_WORK_TRANSLATE_TEXT, 0, null, 524288);
            // Most translation workspace commands have no action id and differ only in update
            // flag, given as literals such as 524296 and 524299 that Set stores unchanged.
            Set("TranslateWSDocLangChange", -1, 0, null, 524296);
            Set("TranslateWSTranslateLangChange", -1, 0, null, 524296);
            Set("TranslateWSStart", -1, 0, null, 524811);
            Set("TranslateWSReset", -1, 0, null, 524296);
            Set("TranslateWSResult", -1, 0, null, 524299);
            Set("TranslateWSHelp", -1, 0, null, 524296);
            Set("TranslateWSRemain", -1, 0, null, 524296);
            Set("TranslateWSPaidRemain", -1, 0, null, 524296);
            // TranslateWSCopy is the only translation command with both an action id and a named
            // parameter set.
            Set("TranslateWSCopy", (int)HpdfActionID.HPDFAID_WORK_TRANSLATE_COPY, (int)HpdfSetId.HPDFSETID.HPDFSETID_TRANSLATE, null, 524296);
            Set("TranslateButton", -1, 0, null, 524299);
            Set("TranslateLogIn", -1, 0, null, 524296);
            Set("TranslateUserAccount", -1, 0, null, 524296);
            Set("TranslateUserInfo", -1, 0, null, 524296);
            Set("TranslateAccountManagement", -1, 0, null, 524296);
            Set("TranslateRefresh", -1, 0, null, 524296);
            Set("TranslateExpert", -1, 0, null, 524296);
            Set("TranslateLogOut", -1, 0, null, 524296);
            Set("TranslateWSAdditionalPayment", -1, 0, null, 524296);
            Set("TranslateWSExchangeLanguage", -1, 0, null, 524296);
            Set("TranslateWSPreviousHistory", -1, 0, null, 524296);

            // Help
            Set("AboutDlg", (int)HpdfActionID.HPDFAID_HELP_ABOUT_DLG, (int)HpdfSetId.HPDFSETID.HPDFSETID_HELP, "AboutDlg");
            // Unlike AboutDlg above, which has an action, a parameter set and a dialog, the
            // remaining help commands keep every default.
            Set("HelpDlg");
            Set("BuyProduct");
            Set("Online");
            Set("Homepage");
            Set("BugBoard");
            Set("WebQnADlg");
            Set("UserFeedbackDlg");
            Set("OfficeHoneyPot");
        }

        /// <summary>
        /// Scans every registered command and returns the first whose ActionId matches, or null
        /// when none does; the foreach casts each value to HpdfCommand.
        /// </summary>
        public Command GetCommand(int actionID)
        {
            foreach (HpdfCommand command in HpdfApp.CommandManager.Commands.Values)
            {
                if (command != null && command.ActionId == actionID)
                    return command;
            }
            return null;
        }

        public bool CheckExecute(Command command, FrameWindow currentFrame)
        {
            // A missing command or frame fails the check before the DRM manager is asked.
            if (command == null || currentFrame == null)
                return false;

            var hpdfCommand = command as HpdfCommand;
            if (hpdfCommand == null)
                return false;

            // Unlike HpdfCommand.IsDRMCheckExecute, this does not treat -1 as a special case: the
            // cast turns it into 4294967295 and the DRM manager's answer decides, with only 1
            // counting as allowed.
            return HpdfApp.Instance.CoreApp.GetDrmManager().CheckActionExecute((uint)hpdfCommand.ActionId) == 1 ? true : false;
        }

        public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
        {
            if (command == null || currentFrame == null)
                return false;

            var hpdfCommand = command as HpdfCommand;
            if (hpdfCommand == null)
                return false;

            // Makes the same null and type checks as CheckExecute, but asks whether the action is
            // enabled rather than whether it may execute.
            return HpdfApp.Instance.CoreApp.GetDrmManager().CheckActionEnable((uint)hpdfCommand.ActionId) == 1 ? true : false;
        }
        public bool CheckInsertEnabled(string filename)
        {
            // Accepts any file name.
            return true;
        }

        static void Set(string commandName, int actionId = -1, int parameterSetId = 0, string dlgName = null, int updateFlag = -1)
        {
            // Only a command that already exists and is an HpdfCommand is updated; otherwise the
            // call does nothing and no command is created.
            HpdfCommand command = HpdfApp.CommandManager.GetCommand(commandName) as HpdfCommand;
            if (command != null)
            {
                command.ActionId = actionId;
                command.ParameterSetId = parameterSetId;
                command.DlgName = dlgName;
                // UpdateFlag is the one field set here that HpdfCommand does not declare itself.
                command.UpdateFlag = updateFlag;
            }
        }
        #endregion
    }
}
