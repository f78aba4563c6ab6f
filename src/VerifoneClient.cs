/*
 * COM-facing payment client whose commands all forward to a VerifoneClientImpl, and which raises
 * results back to COM subscribers as events. Initialize must run first: it creates the impl and
 * hands it this object, so the impl can report through the Invoke methods. Control goes from COM
 * caller to command method to impl, and results come back from impl to Invoke method to event. Any
 * other method called before Initialize hits a null _impl and throws NullReferenceException.
 */
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IVerifoneClientEvents))]
    public class VerifoneClient : IVerifoneClient
    {
        /// <summary>
        /// Null until Initialize; every command depends on it.
        /// </summary>
        private VerifoneClientImpl _impl;

        public void Initialize(string departmentNumber, string ecrNumber)
        {
            // Passing this is what lets the impl raise the events declared below. Calling
            // Initialize again replaces the impl with a new one.
            _impl = new VerifoneClientImpl(this);
            _impl.Initialize(departmentNumber, ecrNumber);
        }

        public void Abort()
        {
            // Abort and the commands below only forward to the impl; they do no checks or
            // conversions of their own.
            _impl.Abort();
        }

        public void Purchase(decimal amount)
        {
            // The amount goes through unchanged, with no range check here.
            _impl.Purchase(amount);
        }

        public void PurchaseWithCashback(decimal amount, decimal cashback)
        {
            _impl.PurchaseWithCashback(amount, cashback);
        }

        public void Refund(decimal amount)
        {
            _impl.Refund(amount);
        }

        public void ReverseLastTransaction(decimal amount)
        {
            _impl.ReverseLastTransaction(amount);
        }

        public void Reconciliation(ReconciliationType reconciliationType)
        {
            _impl.Reconciliation(reconciliationType);
        }

        public void Admin(ServiceIdentificationType serviceIdentification)
        {
            _impl.Admin(serviceIdentification);
        }

        public void BalanceInquiry()
        {
            _impl.BalanceInquiry();
        }

        /// <summary>
        /// ComSourceInterfaces exposes these events as COM connection points, and COM pairs each
        /// event with the source-interface method of the same name, so renaming one breaks that
        /// pairing.
        /// </summary>
        public event VerifoneErrorDelegate OnError;
        public event VerifoneEventDelegate OnEvent;
        public event VerifoneInputRequestDelegate OnInputRequest;
        public event VerifoneInputRequestAbortedDelegate OnInputRequestAborted;
        public event VerifoneDisplayRequestDelegate OnDisplayRequest;
        public event VerifonePrintRequestDelegate OnPrintRequest;
        public event VerifoneTimeoutDelegate OnTimeout;
        public event VerifoneLoginSuccessDelegate OnLoginSuccess;
        public event VerifoneLoginFailureDelegate OnLoginFailure;
        public event VerifoneTransactionSuccessDelegate OnTransactionSuccess;
        public event VerifoneTransactionFailureDelegate OnTransactionFailure;
        public event VerifoneAdminSuccessDelegate OnAdminSuccess;
        public event VerifoneAdminFailureDelegate OnAdminFailure;
        public event VerifoneReconciliationSuccessDelegate OnReconciliationSuccess;
        public event VerifoneReconciliationFailureDelegate OnReconciliationFailure;
        public event VerifoneBalanceInquirySuccessDelegate OnBalanceInquirySuccess;
        public event VerifoneBalanceInquiryFailureDelegate OnBalanceInquiryFailure;

        internal void InvokeError(VerifoneErrorEventArgs args)
        {
            // The null-conditional call reads the delegate once, so having no subscriber makes
            // this a no-op, not an exception.
            OnError?.Invoke(this, args);
        }

        internal void InvokeEvent(VerifoneEventArgs args)
        {
            OnEvent?.Invoke(this, args);
        }

        internal void InvokeInputRequest(VerifoneInputRequestArgs args)
        {
            OnInputRequest?.Invoke(this, args);
        }

        internal void InvokeInputRequestAborted(VerifoneInputRequestAbortedArgs args)
        {
            OnInputRequestAborted?.Invoke(this, args);
        }

        internal void InvokeDisplayRequest(VerifoneDisplayRequestArgs args)
        {
            OnDisplayRequest?.Invoke(this, args);
        }

        internal void InvokePrintRequest(VerifonePrintRequestArgs args)
        {
            OnPrintRequest?.Invoke(this, args);
        }

        internal void InvokeTimeout(VerifoneTimeoutArgs args)
        {
            OnTimeout?.Invoke(this, args);
        }

        internal void InvokeTransactionSuccess(VerifoneTransactionSuccessArgs args)
        {
            OnTransactionSuccess?.Invoke(this, args);
        }

        internal void InvokeTransactionFailure(VerifoneTransactionFailureArgs args)
        {
            OnTransactionFailure?.Invoke(this, args);
        }

        internal void InvokeAdminSuccess(VerifoneAdminSuccessArgs args)
        {
            OnAdminSuccess?.Invoke(this, args);
        }

        internal void InvokeAdminFailure(VerifoneAdminFailureArgs args)
        {
            OnAdminFailure?.Invoke(this, args);
        }

        internal void InvokeLoginSuccess(VerifoneLoginSuccessArgs args)
        {
            OnLoginSuccess?.Invoke(this, args);
        }

        internal void InvokeLoginFailure(VerifoneLoginFailureArgs args)
        {
            OnLoginFailure?.Invoke(this, args);
        }

        /// <summary>
        /// Unlike the internal invoke methods above, these four are public, so code outside the
        /// assembly can raise them too.
        /// </summary>
        public void InvokeReconciliationSuccess(VerifoneReconciliationSuccessArgs args)
        {
            OnReconciliationSuccess?.Invoke(this, args);
        }

        public void InvokeReconciliationFailure(VerifoneReconciliationFailureArgs args)
        {
            OnReconciliationFailure?.Invoke(this, args);
        }

        public void InvokeBalanceInquirySuccess(VerifoneBalanceInquirySuccessArgs args)
        {
            OnBalanceInquirySuccess?.Invoke(this, args);
        }

        public void InvokeBalanceInquiryFailure(VerifoneBalanceInquiryFailureArgs args)
        {
            OnBalanceInquiryFailure?.Invoke(this, args);
        }
    }
}
