using HpdfAppModule;

namespace Hpdf.Controls
{
    /// <summary>
    /// The translate workspace's view of the translate manager's state (GetTranslateState).
    /// </summary>
    internal enum TranslateState
    {
        /// <summary>
        /// The values are taken from the manager's TranslateState, so the int returned by
        /// GetTranslateState compares directly after a cast.
        /// </summary>
        NotTranslationStart = HpdfTranslateManagerProxy.TranslateState.DEFAULT,
        WSTranslateStart = HpdfTranslateManagerProxy.TranslateState.LOGIN,
        TranslateInProgress = HpdfTranslateManagerProxy.TranslateState.DOING,
        GetResultCompleted = HpdfTranslateManagerProxy.TranslateState.COMPLETE,
    }

    /// <summary>
    /// The account commands of the translate workspace, as the payment flag each one is shown for.
    /// </summary>
    internal enum TranslateCommandId
    {
        /// <summary>
        /// Member names match command names; "TranslateLogIn" is the command
        /// TranslateUserAccountActor runs.
        /// </summary>
        TranslateLogIn = HpdfTranslatePaymentManagerProxy.PaymentFlag.ESTIMATED,
        TranslateRefresh = HpdfTranslatePaymentManagerProxy.PaymentFlag.EXPERT,
    }
}
