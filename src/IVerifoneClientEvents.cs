/*
 * Declares a dispatch-only COM interface with seventeen callbacks, one per delegate type in the
 * namespace, each taking the same sender and argument pair. Because the interface is
 * IDispatch-only, COM callers reach each method through IDispatch::Invoke using the DispId on it,
 * not through a vtable slot.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneClientEvents
    {
        /// <summary>
        /// The two general notifications use DispIds 50 and 51, apart from the 100 to 114 block.
        /// Changing any DispId breaks COM clients that call or bind by the number.
        /// </summary>
        [DispId(50)]
        void OnError(object sender, VerifoneErrorEventArgs args);

        [DispId(51)]
        void OnEvent(object sender, VerifoneEventArgs args);

        /// <summary>
        /// Request callbacks (input, abort, display, print, timeout) take 100 to 104. Outcome
        /// callbacks take 105 to 114, each as a success then failure pair.
        /// </summary>
        [DispId(100)]
        void OnInputRequest(object sender, VerifoneInputRequestArgs args);

        [DispId(101)]
        void OnInputRequestAborted(object sender, VerifoneInputRequestAbortedArgs args);

        [DispId(102)]
        void OnDisplayRequest(object sender, VerifoneDisplayRequestArgs args);

        [DispId(103)]
        void OnPrintRequest(object sender, VerifonePrintRequestArgs args);

        [DispId(104)]
        void OnTimeout(object sender, VerifoneTimeoutArgs args);

        [DispId(105)]
        void OnTransactionSuccess(object sender, VerifoneTransactionSuccessArgs args);

        [DispId(106)]
        void OnTransactionFailure(object sender, VerifoneTransactionFailureArgs args);

        [DispId(107)]
        void OnAdminSuccess(object sender, VerifoneAdminSuccessArgs args);

        [DispId(108)]
        void OnAdminFailure(object sender, VerifoneAdminFailureArgs args);

        [DispId(109)]
        void OnLoginSuccess(object sender, VerifoneLoginSuccessArgs args);

        [DispId(110)]
        void OnLoginFailure(object sender, VerifoneLoginFailureArgs args);

        [DispId(111)]
        void OnReconciliationSuccess(object sender, VerifoneReconciliationSuccessArgs args);

        [DispId(112)]
        void OnReconciliationFailure(object sender, VerifoneReconciliationFailureArgs args);

        [DispId(113)]
        void OnBalanceInquirySuccess(object sender, VerifoneBalanceInquirySuccessArgs args);

        [DispId(114)]
        void OnBalanceInquiryFailure(object sender, VerifoneBalanceInquiryFailureArgs args);
    }
}
