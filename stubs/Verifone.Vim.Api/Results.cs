/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: the result of each request,
 * as the terminal reports it on success and on failure.
 */
using System;
using System.Collections.Generic;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.TransactionTotals;
using PaymentInstrument = Verifone.Vim.Api.Common.PaymentInstrumentData.PaymentInstrumentData;
using Receipt = Verifone.Vim.Api.Common.Receipt.Receipt;

namespace Verifone.Vim.Api.Results
{
    public class Result
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
    }

    public class FailureResult : Result
    {
        public FailureErrorType Error { get; set; }
        public string AdditionalReason { get; set; }
    }

    public class LoginResult : Result
    {
        public string TerminalSerialNumber { get; set; }
        public DateTime Timestamp { get; set; }
        public string TerminalSoftwareManufacturer { get; set; }
        public string TerminalSoftwareName { get; set; }
        public string TerminalSoftwareVersion { get; set; }
        public string TerminalSoftwareCertificationCode { get; set; }
        public TerminalEnvironmentType TerminalEnvironment { get; set; }
        public List<TerminalCapabilitiesType> TerminalCapabilities { get; set; }
        public TerminalGlobalStatusType TerminalGlobalStatus { get; set; }
    }

    public class LoginFailureResult : FailureResult
    {
    }

    public class TransactionResult : Result
    {
        public TransactionType TransactionType { get; set; }
        public TransactionId EcrTransactionId { get; set; }
        public TransactionId TerminalTransactionId { get; set; }
        public TransactionId AcquirerTransactionId { get; set; }
        public TransactionId OriginalAcquirerTransactionId { get; set; }
        public string TerminalReconciliationId { get; set; }
        public string ServiceId { get; set; }
        public decimal AuthorizedAmount { get; set; }
        public decimal TipAmount { get; set; }
        public bool Online { get; set; }
        public AuthenticationMethodType? AuthenticationMethod { get; set; }
        public PaymentInstrument PaymentInstrumentData { get; set; }
        public List<Receipt> Receipts { get; set; }
    }

    public class TransactionFailureResult : FailureResult
    {
        public TransactionType TransactionType { get; set; }
        public TransactionId EcrTransactionId { get; set; }
        public TransactionId TerminalTransactionId { get; set; }
        public TransactionId AcquirerTransactionId { get; set; }
        public TransactionId OriginalAcquirerTransactionId { get; set; }
        public string ServiceId { get; set; }
        public bool Online { get; set; }
        public PaymentInstrument PaymentInstrumentData { get; set; }
        public List<Receipt> Receipts { get; set; }
    }

    public class AdminResult : Result
    {
        public ServiceIdentificationType ServiceIdentification { get; set; }
    }

    public class AdminFailureResult : FailureResult
    {
        public ServiceIdentificationType ServiceIdentification { get; set; }
    }

    public class ReconciliationResult : Result
    {
        public string ServiceId { get; set; }
        public ReconciliationType ReconciliationType { get; set; }
        public List<TransactionTotal> TransactionTotals { get; set; }
    }

    public class ReconciliationFailureResult : FailureResult
    {
        public ReconciliationType? ReconciliationType { get; set; }
    }

    public class BalanceInquiryResult : Result
    {
        public PaymentAccountStatus PaymentAccountStatus { get; set; }
    }

    public class PaymentAccountStatus
    {
        public CurrencyType CurrencyType { get; set; }
        public decimal CurrentBalance { get; set; }
        public PaymentInstrument PaymentInstrumentData { get; set; }
    }

    public class BalanceInquiryFailureResult : FailureResult
    {
    }
}
