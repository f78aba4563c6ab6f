// ReSharper disable InconsistentNaming

namespace ZenteRen.Verifone
{
    /// <summary>
    /// Each delegate takes the sender plus one concrete argument class. Each also has a counterpart
    /// method in IVerifoneClientEvents that takes the same argument type, so a handler written for
    /// one fits the other.
    /// </summary>
    public delegate void VerifoneEventDelegate(object sender, VerifoneEventArgs args);

    public delegate void VerifoneErrorDelegate(object sender, VerifoneErrorEventArgs args);

    public delegate void VerifoneInputRequestDelegate(object sender, VerifoneInputRequestArgs args);

    public delegate void VerifoneInputRequestAbortedDelegate(object sender, VerifoneInputRequestAbortedArgs args);

    /// <summary>
    /// Display, print and timeout delegates sit beside the input pair, and all take concrete
    /// argument classes rather than the COM interfaces that describe them.
    /// </summary>
    public delegate void VerifoneDisplayRequestDelegate(object sender, VerifoneDisplayRequestArgs args);

    public delegate void VerifonePrintRequestDelegate(object sender, VerifonePrintRequestArgs args);

    public delegate void VerifoneTimeoutDelegate(object sender, VerifoneTimeoutArgs args);

    /// <summary>
    /// The outcome delegates come in success and failure pairs for transaction, admin, login,
    /// reconciliation and balance inquiry. The two delegates of a pair take different argument
    /// classes, so each outcome needs its own handler signature.
    /// </summary>
    public delegate void VerifoneTransactionSuccessDelegate(object sender, VerifoneTransactionSuccessArgs args);

    public delegate void VerifoneTransactionFailureDelegate(object sender, VerifoneTransactionFailureArgs args);

    public delegate void VerifoneAdminSuccessDelegate(object sender, VerifoneAdminSuccessArgs args);

    public delegate void VerifoneAdminFailureDelegate(object sender, VerifoneAdminFailureArgs args);

    public delegate void VerifoneLoginSuccessDelegate(object sender, VerifoneLoginSuccessArgs args);

    public delegate void VerifoneLoginFailureDelegate(object sender, VerifoneLoginFailureArgs args);

    public delegate void VerifoneReconciliationSuccessDelegate(object sender, VerifoneReconciliationSuccessArgs args);

    public delegate void VerifoneReconciliationFailureDelegate(object sender, VerifoneReconciliationFailureArgs args);

    public delegate void VerifoneBalanceInquirySuccessDelegate(object sender, VerifoneBalanceInquirySuccessArgs args);

    public delegate void VerifoneBalanceInquiryFailureDelegate(object sender, VerifoneBalanceInquiryFailureArgs args);
}
