/*
 * Dispatch-only COM view of a failed transaction. It carries the same four transaction
 * identifiers, service id, online flag, payment instrument data and receipts as the success
 * arguments. In place of the reconciliation id, amounts and authentication method, it has a
 * FailureErrorType and an additional reason.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneTransactionFailureArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        TransactionType TransactionType { get; }

        IVerifoneTransactionId
            EcrTransactionId
        { get; }

        IVerifoneTransactionId
            TerminalTransactionId
        { get; }

        IVerifoneTransactionId
            AcquirerTransactionId
        { get; }

        IVerifoneTransactionId
            OriginalAcquirerTransactionId
        { get; }

        string ServiceId { get; }
        bool Online { get; }
        FailureErrorType Error { get; }
        string AdditionalReason { get; }

        VerifonePaymentInstrumentData
            PaymentInstrumentData
        { get; }

        /// <summary>
        /// Receipts marshal as a SAFEARRAY of IDispatch pointers. Customer and cashier receipts are
        /// also exposed as separate properties below.
        /// </summary>
        VerifoneReceipt[] Receipts
        {
            [return:
                MarshalAs(UnmanagedType.SafeArray,
                    SafeArraySubType = VarEnum.VT_DISPATCH)]
            get;
        }

        VerifoneReceipt CustomerReceipt { get; }
        VerifoneReceipt CashierReceipt { get; }
    }
}
