using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Server;
using Talretec.Controls.Views;
using Talretec.Frame;
using IFrameContentControl = Talretec.Controls.IContentControl;
using IServerAPIData = Talretec.Controls.IServerAPIData;
using IPersistData = Talretec.Controls.IPersistData;
using ActorManager = Talretec.Controls.Manager.ActorManager;

namespace Hpdf.Actor
{
    sealed class HpdfCommandManager : IAppCommandManager, IAppDRMManager
    {
        #region Command
        public void InitCommands()
        {
            Set("TalretecSpaceTitlebarButton");

            // File
            Set("LauncherRecentFileListPanel", 55302);
            Set("LauncherNetfficeOpen", 55303);
            Set("LauncherNetfficeSave", 55304);
            Set("DeleteNonFile", -1);
            Set("IsStartLauncher", 53517);
            Set("OpenDlg", 53505);
            Set("Save", 53506);
            Set("SaveAsDlg", 53507);
            Set("DocInfoDlg", 53510, 0, "DocInfoDlg_Hpdf");
            Set("PrintDlg", 53511, 3, "PrintDlg_Hpdf");
            Set("CloseDocument", 53512);
            Set("Exit", 53513);
            Set("DocPasswordDlg", 53509, 0, "HpdfDocPasswordDlg");
            Set("SaveProtectedConfigDlg", 53508, 16399, "HpdfSaveProtectedConfigDlg");
            Set("PrintSelectedDlg", 53511, 3, "PrintDlg_Hpdf");

            // View
            // Scroll
            Set("ScrollPrev", 54034);
            Set("ScrollNext", 54035);
            Set("ScrollDown", 54036);
            Set("ScrollUp", 54037);
            Set("ScrollRight", 54038);
            Set("ScrollLeft", 54039);
            // Frame
            Set("GotoFirstPage", 53767);
            Set("GotoEndPage", 53768);
            Set("GotoNextPage", 53765);
            Set("GotoPrevPage", 53766);
            // Rotate
            Set("Rotate");
            Set("RotateLeft", 54040);
            Set("RotateRight", 54041);
            // Zoom
            Set("ZoomDlg", 54028, 4, "ZoomDlg_Hpdf");
            Set("ZoomDec", 54029);
            Set("ZoomInc", 54030);
            Set("Zoom100", 54031);
            Set("ZoomFit", 54032);
            Set("ZoomWidth", 54033);
            // Layout
            Set("ViewLayoutOnePageView", 54042);
            Set("ViewLayoutOnePageScrolling", 54042);
            Set("ViewLayoutTwoPageView", 54042);
            Set("ViewLayoutTwoPageScrolling", 54042);
            // Annotation
            Set("ToggleAnnotation", 54027);

            // Edit
            Set("Copy", 53761);
            Set("SelectAll", 53762);
            Set("FindDlg", 53763, 5, "FindDlg_Hpdf");
            Set("OpenLink", 53769);
            Set("CopyLink", 53770);

            // Annotation
            Set("ExitAnnotToolMode", 55809);
            Set("CreateAnnotLine", 55810);
            Set("CreateAnnotArrow", 55811);
            Set("CreateAnnotRectangle", 55812);
            Set("CreateAnnotCircle", 55813);
            Set("CreateAnnotInk", 55814);
            Set("CreateAnnotText", 55815);
            Set("EditAnnotText", 55816, 14, "HpdfEditAnnotTextDialog");
            Set("RemoveAnnot", 55817);
            Set("AnnotUndo", 55818);
            Set("AnnotRedo", 55819);
            // FullScreenMode
            Set("StartFullScreenMode", 54021);
            Set("EndFullScreenMode", 54022);
            Set("GotoPrevPageFullScreenMode", 54023);
            Set("GotoNextPageFullScreenMode", 54024);
            Set("GotoFirstPageFullScreenMode", 54025);
            Set("GotoEndPageFullScreenMode", 54026);
            // Slide
            Set("ShowFirstPage", 54785, 12);
            Set("ShowCurrentPage", 54785, 12);
            Set("TransitionList", 54786, 12);
            Set("TransitionSpeedSpin", 54787, 12);
            Set("TransitionMonitor", 54788, 12);
            Set("TransitionOptionList", 55044, 12);
            Set("TransitionOptionListLinear");
            Set("TransitionOptionColorButtonLinear");
            Set("TransitionOptionClockLinear");
            Set("TransitionOptionVTypeList");
            Set("TransitionOptionClockwiseList");
            Set("TransitionOptionCounterClockwiseList");
            Set("TransitionFillColorList");
            // Tools
            Set("SelectTool", 54017);
            Set("HandTool", 54018);
            Set("SnapShotTool", 54019);
            Set("ExportSelectedAreaTool", 54020);
            // Search
            Set("DictionaryExecuteDlg", 55041);
            Set("SmartDictionarySetupDlg", 55042);
            Set("SmartDictionarySearchesForSelectText", 55043);
            // Tools
            Set("ExtractPages", 55554);
            Set("ExtractPagesDlg", 55555, 0, "HpdfExtractPagesDialog");
            Set("MergePdf", 55556);
            Set("MergePdfDlg", 55557, 0, "HpdfMergeDialog");
            Set("MergePdfDlgAddFile", 55558);
            Set("PdfToFile", 55559);
            Set("PdfToFileDlg", 55561, 10, "HpdfPdfToFileDlg");
            Set("PdfToFileDlgAdd", 55562);
            Set("PdfToHwpDlg", 55563, 10, "HpdfPdfToFileDlg");
            Set("PdfToDocxDlg", 55564, 10, "HpdfPdfToFileDlg");
            Set("PdfToPptxDlg", 55565, 10, "HpdfPdfToFileDlg");
            Set("PdfToXlsxDlg", 55566, 10, "HpdfPdfToFileDlg");
            Set("PdfToImageDlg", 55567, 10, "HpdfPdfToFileDlg");
            Set("PdfCurPageToFileDlg", 55568, 10, "HpdfPdfToFileDlg");
            Set("PdfCurPageToImageDlg", 55569, 10, "HpdfPdfToFileDlg");
            Set("PdfSelPageToFileDlg", 55570, 10, "HpdfPdfToFileDlg");
            Set("PdfSelPageToImageDlg", 55571, 10, "HpdfPdfToFileDlg");
            Set("SaveImageAsDlg", 55553);

            // DocLoc
            Set("DocAuthBlockchain", 55572);
            Set("DocAuthRegisterDlg", 55573, 16399, "DocAuthRegisterDlg");
            Set("DocAuthUpdateDlg", 55574, 16399, "DocAuthUpdateDlg");
            Set("DocAuthHistoryDlg", 55575, 16399, "DocAuthHistoryDlg");

            // statusbar
            Set("CurrentPageEdit", 53518);
            Set("TotalPageButton");
            Set("StatusBarZoomSlider", 53519);
            Set("StatusBarZoomDlg", 53520);

            // Thumbnail, OutlineTree, SearchResultList
            Set("HpdfThumbnailList", 54530, 9, null, 24);
            Set("PDFOutlineTree", 54529);
            Set("SearchResultList", 54533);

            // Attachment
            Set("AttatchmentOpenFile", 54535);
            Set("AttatchmentSaveFile", 54536);

            // Security
            Set("OleSecurityViewerAllow", 54043);
            Set("OleSecurityViewerDeny", 54044);

            // annot property
            Set("AnnotPropertyWorkspace", 54537, 0, null, 11);
            Set("AnnotPropertyTab", -1, 0, null, 3);
            Set("FillZoneHeaderColor", 54539, 32772, null, 11);
            Set("NoFillColor", 54540, 32772, null, 11);
            Set("FillColorList", 54541, 32772, null, 11);
            Set("StrokeZoneHeaderColor", 54542, 32772, null, 11);
            Set("StrokeColorList", 54543, 32772, null, 11);
            Set("StrokeTab", 54544, 40962, null, 11);
            Set("ShapeTransparency", 54545, 40961, null, 11);
            Set("BorderStyle", 54546, 40963, null, 11);
            Set("StrokeWidth", 54547, 40961, null, 11);
            Set("LineEndingStyle", 54548, 40967, null, 11);
            Set("LineStartEnding", 54549, 40967, null, 11);
            Set("LineEndEnding", 54550, 40969, null, 11);
            Set("AnnotOwner", 54551, 520, null, 11);
            Set("AnnotSubject", 54552, 521, null, 11);
        }

        public void InitDelayCommands()
        {
            // File
            Set("UserConfigDlg", 53514);   // 옵션 설정
            Set("LanguageDlg", 53516);   // 언어 설정
            Set("RecentFileList", 53505);
            Set("SaveNetfficeDlg", 55298);
            Set("LoadNetfficeDlg", 55299);
            Set("LogInNetffice", 55300);
            Set("NetfficeAccountDlg", 55301);
            Set("MellevanConnectDlg");

            // translate
            Set("TranslateText", 54554, 0, null, 524288);
            Set("SelectTranslationLanguage", 54554, 0, null, 524288);
            Set("TranslateWSDocLangChange", -1, 0, null, 524296);
            Set("TranslateWSTranslateLangChange", -1, 0, null, 524296);
            Set("TranslateWSStart", -1, 0, null, 524811);
            Set("TranslateWSReset", -1, 0, null, 524296);
            Set("TranslateWSResult", -1, 0, null, 524299);
            Set("TranslateWSHelp", -1, 0, null, 524296);
            Set("TranslateWSRemain", -1, 0, null, 524296);
            Set("TranslateWSPaidRemain", -1, 0, null, 524296);
            Set("TranslateWSCopy", 54555, 13, null, 524296);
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
            Set("AboutDlg", 54273, 7, "AboutDlg");
            Set("HelpDlg");
            Set("BuyProduct");
            Set("Online");
            Set("Homepage");
            Set("BugBoard");
            Set("WebQnADlg");
            Set("UserFeedbackDlg");
            Set("OfficeHoneyPot");
        }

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
            if (command == null || currentFrame == null)
                return false;

            var hpdfCommand = command as HpdfCommand;
            if (hpdfCommand == null)
                return false;

            return HpdfApp.Instance.CoreApp.GetDrmManager().CheckActionExecute((uint)hpdfCommand.ActionId) == 1 ? true : false;
        }

        public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
        {
            if (command == null || currentFrame == null)
                return false;

            var hpdfCommand = command as HpdfCommand;
            if (hpdfCommand == null)
                return false;

            return HpdfApp.Instance.CoreApp.GetDrmManager().CheckActionEnable((uint)hpdfCommand.ActionId) == 1 ? true : false;
        }
        public bool CheckInsertEnabled(string filename)
        {
            return true;
        }

        static void Set(string commandName, int actionId = -1, int parameterSetId = 0, string dlgName = null, int updateFlag = -1)
        {
            HpdfCommand command = HpdfApp.CommandManager.GetCommand(commandName) as HpdfCommand;
            if (command != null)
            {
                command.ActionId = actionId;
                command.ParameterSetId = parameterSetId;
                command.DlgName = dlgName;
                command.UpdateFlag = updateFlag;
            }
        }
        #endregion
    }
}
