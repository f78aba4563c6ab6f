/*
 * Dispatch-only COM view of a completed transaction. It gives four transaction identifiers,
 * reconciliation and service ids, authorized and tip amounts, the online flag, the authentication
 * method, the payment instrument and receipts.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneTransactionSuccessArgs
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

        string TerminalReconciliationId { get; }
        string ServiceId { get; }

        decimal AuthorizedAmount
        {
            // Marshaled as COM CURRENCY, a 64-bit integer scaled by 10,000, so 19.99 crosses as
            // 199900 and at most four decimal places survive.
            [return:
                MarshalAs(UnmanagedType.Currency)]
            get;
        }

        decimal TipAmount
        {
            // The tip uses the same CURRENCY marshaling and four-decimal limit as the authorized
            // amount.
            [return:
                MarshalAs(UnmanagedType.Currency)]
            get;
        }

        bool Online { get; }
        AuthenticationMethodType AuthenticationMethod { get; }

        VerifonePaymentInstrumentData
            PaymentInstrumentData
        { get; }

        VerifoneReceipt[] Receipts
        {
            // Receipts marshal as a SAFEARRAY of IDispatch pointers, alongside the separate
            // customer and cashier receipt properties.
            [return:
                MarshalAs(UnmanagedType.SafeArray,
                    SafeArraySubType = VarEnum.VT_DISPATCH)]
            get;
        }

        VerifoneReceipt CustomerReceipt { get; }
        VerifoneReceipt CashierReceipt { get; }
    }
}
