// Stand-in for the online translation of the native engine wrapper (HpdfAppModule): a frame's translate manager,
// the payment flags and the translate parameter set. The translation service is not reachable from here: it
// returns no translation (no result lines), its billing answers unpaid (no paid service, remaining amounts 0),
// and its pages are pages of this machine (http://localhost/...), under the site the HPDF_TRANSLATOR_SITE
// setting names ("translator" without it).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TalretecParameterSetModule;

namespace HpdfAppModule
{
    /// <summary>What an update of the frame's widgets covers.</summary>
    public enum HpdfUpdateFlag
    {
        UT_ENABLE_ALL = -1,
    }

    /// <summary>One line of a translation: the translated text, and whether it was changed after the translation.</summary>
    public class TranslateData
    {
        public string translatedText;
        public bool isModify;
    }

    /// <summary>The billing of the translation service.</summary>
    public class HpdfTranslatePaymentManagerProxy
    {
        /// <summary>The kinds of service the account may pay for (the service-info flags of the translator).</summary>
        public enum PaymentFlag
        {
            ESTIMATED = 0x00000002,
            EXPERT = 0x00000004,
        }
    }

    /// <summary>The parameter set of the translate actions (the program's HPDFSETID_TRANSLATE).</summary>
    public static class HpdfParameterSetId
    {
        public const int PSID_TRANSLATE_INSERT = 13;
    }

    public static class HpdfParameterKey
    {
        /// <summary>The text a translate action takes (HPDFITID_TRANSLATE_COPY_TEXT).</summary>
        public const int KEY_TRANSLATE_ORIGIN_STRING = 513;
    }

    /// <summary>The kinds of a selection, as GetCurrentSelectedSectionType gives them.</summary>
    public static class HpdfSelectedSectionType
    {
        public const int Text = (int)HpdfMarkerProxy.SECTION_TYPE.SECTION_TYPE_TEXT;
    }

    public partial class HpdfMarkerProxy
    {
        public enum SECTION_TYPE
        {
            SECTION_TYPE_TEXT = 0,
            SECTION_TYPE_IMAGE = 1,
            SECTION_TYPE_AREA = 2,
            SECTION_TYPE_NONE = 3,
        }
    }

    public partial class HpdfFrameProxy
    {
        private HpdfTranslateManagerProxy translateManager;

        public HpdfTranslateManagerProxy GetTranslateManager()
        {
            return translateManager ?? (translateManager = new HpdfTranslateManagerProxy(this));
        }

        /// <summary>The selected text, or null when no text is selected.</summary>
        internal string SelectedText
        {
            get { return SelectedSectionType == (int)HpdfMarkerProxy.SECTION_TYPE.SECTION_TYPE_TEXT ? selectedText : null; }
        }

        /// <summary>Translate the selected text (54554): hands it to the translate manager. Copy a text of the
        /// translation (54555): puts it on the clipboard.</summary>
        private bool ExecuteTranslateAction(int actionId, TalretecParameterSet set)
        {
            if (actionId == 54554)
                return GetTranslateManager().TakeSelectedText();

            string text = set == null ? null : set.GetString(HpdfParameterKey.KEY_TRANSLATE_ORIGIN_STRING);
            if (string.IsNullOrEmpty(text))
                return false;
            System.Windows.Clipboard.SetText(text);
            return true;
        }
    }

    /// <summary>The online translation of one frame: the language pair, the source text, the state of the translation,
    /// its result lines and the account's amounts.</summary>
    public class HpdfTranslateManagerProxy
    {
        /// <summary>The states GetTranslateState gives: the service not started for the frame, its session being
        /// checked, ready, a translation running, a translation done.</summary>
        public enum TranslateState
        {
            DEFAULT = 0,
            LOGIN = 1,
            READY = 2,
            DOING = 3,
            COMPLETE = 4,
        }

        /// <summary>While a translation runs, the start command stops it.</summary>
        public enum TranlateState
        {
            TRANSLATE_STATE_STOP = TranslateState.DOING,
        }

        /// <summary>The service offers free translation only (TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_FREE).</summary>
        private const int kServiceFlags = 0x00000001;
        private const int kTranslateTypeSelectedText = 1;

        private static readonly string[] kLanguages = { "Korean", "English", "Japanese", "Chinese (Simplified)", "Chinese (Traditional)", "Vietnamese", "Indonesian", "Thai", "Spanish", "French", "German", "Russian" };

        /// <summary>The translator's site on this machine.</summary>
        public static string SiteUrl
        {
            get { return "http://localhost/" + (Environment.GetEnvironmentVariable("HPDF_TRANSLATOR_SITE") ?? "translator").Trim('/'); }
        }

        public HpdfTranslateManagerProxy(HpdfFrameProxy frame)
        {
            this.frame = frame;
        }

        public int GetTranslateState()
        {
            return (int)state;
        }

        #region Session and account
        /// <summary>The frame starts checking the translator session; false when the check was called off.</summary>
        public bool BeginSessionCheck()
        {
            if (cancelSessionCheck)
                return false;
            if (state == TranslateState.DEFAULT)
                state = TranslateState.LOGIN;
            return true;
        }

        /// <summary>The frame's session check ended: the service is ready, with a signed-in account or without.</summary>
        public void SetSessionState(bool isLogin, bool isValidSession)
        {
            login = isLogin;
            validSession = isLogin && isValidSession;
            if (state < TranslateState.READY)
                state = TranslateState.READY;
        }

        public void SetCancelSessionCheck(bool cancel)
        {
            cancelSessionCheck = cancel;
        }

        public bool GetLogin()
        {
            return login;
        }

        public void SetLogin(bool isLogin)
        {
            login = isLogin;
            validSession &= isLogin;
        }

        public bool GetValidSession()
        {
            return validSession;
        }

        /// <summary>Whether the service offers the paid kind of translation the flag names.</summary>
        public bool GetIsPaymentFlag(int flag)
        {
            return (kServiceFlags & flag) != 0;
        }

        /// <summary>Asks the billing for the paid amounts again: unpaid, nothing remains.</summary>
        public void RefreshPaidRemainAmount()
        {
            remainChargedAmount = 0;
        }

        public int GetTranslateTotalAmount()
        {
            return totalAmount;
        }

        public int GetTranslateRemainAmount()
        {
            return remainAmount;
        }

        public int GetTranslateRemainChargedAmount()
        {
            return remainChargedAmount;
        }
        #endregion

        #region Languages
        /// <summary>The languages a document can be in.</summary>
        public string[] GetDocumentLanguage()
        {
            return kLanguages;
        }

        /// <summary>The languages a document in the language of that index can be translated into: the others.</summary>
        public string[] GetTranslateLanguage(int documentLanguageIndex)
        {
            if (documentLanguageIndex < 0 || documentLanguageIndex >= kLanguages.Length)
                return new string[0];
            return kLanguages.Where((language, index) => index != documentLanguageIndex).ToArray();
        }

        public void SetDocumentLanguageCode(int index)
        {
            documentLanguage = index;
        }

        /// <summary>Sets the target language, an index into GetTranslateLanguage of the document language.</summary>
        public void SetTranslateLanguageCode(int index)
        {
            translateLanguage = index;
        }

        /// <summary>The document language is one of the languages, and the target one of those it can be translated into.</summary>
        public bool CheckSelectedLanguagePair()
        {
            return translateLanguage >= 0 && translateLanguage < GetTranslateLanguage(documentLanguage).Length;
        }
        #endregion

        #region Translation
        internal bool TakeSelectedText()
        {
            sourceText = frame.SelectedText;
            return sourceText != null;
        }

        /// <summary>What the next translation translates: the selected text (1), or nothing.</summary>
        public void OnTranslateType(int translateType)
        {
            if (translateType != kTranslateTypeSelectedText || !TakeSelectedText())
                sourceText = null;
        }

        /// <summary>A new translation is about to start: the last one's result is dropped.</summary>
        public void OnTranslateReady()
        {
            ClearResult();
            state = TranslateState.READY;
        }

        /// <summary>Translates the source text with the selected pair. The service returns no translation, so the
        /// translation ends with no result lines; the source is kept as the previous translation's.</summary>
        public void OnTranslateStart()
        {
            if (!CheckSelectedLanguagePair())
                return;
            state = TranslateState.DOING;
            progress = 0;
            if (!string.IsNullOrEmpty(sourceText))
                File.WriteAllText(GetPreviousTempPath(), sourceText);
            progress = -1;
            updateResult = true;
            state = TranslateState.COMPLETE;
        }

        public void OnTranslateStop()
        {
            if (state != TranslateState.DOING)
                return;
            progress = -1;
            state = TranslateState.READY;
        }

        public void OnTranslateReset()
        {
            ClearResult();
            if (state > TranslateState.READY)
                state = TranslateState.READY;
        }

        /// <summary>Takes the previous translation's source again; false when there is none.</summary>
        public bool OnTranslatePreviousHistory()
        {
            if (!File.Exists(GetPreviousTempPath()))
                return false;
            sourceText = File.ReadAllText(GetPreviousTempPath());
            return true;
        }

        public string GetPreviousTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "hpdf_translate_previous.txt");
        }

        /// <summary>Opens the translator's help page on this machine.</summary>
        public void OnTranslateHelp()
        {
            Process.Start(new ProcessStartInfo(SiteUrl + "/help") { UseShellExecute = true });
        }

        public void GetTranslateList(ref List<TranslateData> list)
        {
            list.AddRange(result);
        }

        public bool IsUpdateResult()
        {
            return updateResult;
        }

        public void ResetUpdateResult()
        {
            updateResult = false;
        }

        /// <summary>The progress of the running translation in percent; -1 when none runs.</summary>
        public double GetProgressValue()
        {
            return progress;
        }

        private void ClearResult()
        {
            result.Clear();
            progress = -1;
            updateResult = true;
        }
        #endregion

        private HpdfFrameProxy frame;
        private TranslateState state = TranslateState.DEFAULT;
        private bool login, validSession, cancelSessionCheck, updateResult;
        private int documentLanguage, translateLanguage;
        private int totalAmount, remainAmount, remainChargedAmount;
        private string sourceText;
        private double progress = -1;
        private List<TranslateData> result = new List<TranslateData>();
    }
}
