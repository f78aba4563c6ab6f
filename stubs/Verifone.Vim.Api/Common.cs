/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: the common values, ids and
 * data that requests and results carry, with only the members that ZenteRen.Verifone uses.
 */
using System;
using System.Collections.Generic;

namespace Verifone.Vim.Api.Common
{
    public enum CurrencyType { EUR }

    public enum LanguageType { EN }

    public enum EcrCapabilitiesType { InputCapture, BarcodeScanCapture, PushAmount, Print, Display, Signature, TerminalSettlement, AccountSearch }

    /// <summary>The daily reconciliation closes the batch; the interim one only reports it.</summary>
    public enum ReconciliationType { ReconciliationDaily, ReconciliationInterim }

    public enum ServiceIdentificationType { ConnectionTest, PrintLastReceipt }

    public enum FailureErrorType { InvalidRequest, Refused, NotLoggedIn, Cancelled, Declined, Aborted, TimedOut, NotFound }

    public enum EntryModeType { Chip }

    public enum DeviceType { Cashier, Customer }

    public enum TerminalEnvironmentType { Test, Production }

    public enum TerminalCapabilitiesType { CardReader, PinEntry }

    public enum TerminalGlobalStatusType { Ok, Busy }

    public enum DocumentType { CustomerReceipt, CashierReceipt }

    public enum TransactionType { PURCHASE, REFUND, REVERSAL }

    public enum AuthenticationMethodType { Unknown, Signature, Pin }

    public class TransactionId
    {
        public string Id { get; private set; }
        public DateTime Timestamp { get; private set; }

        /// <summary>The id after <paramref name="previous"/>: "" gives "1", "1" gives "2".</summary>
        public static TransactionId CreateNext(string previous)
        {
            var number = string.IsNullOrEmpty(previous) ? 0 : long.Parse(previous);
            return new TransactionId { Id = (number + 1).ToString(), Timestamp = DateTime.Now };
        }
    }

    public class TimeoutReason
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
    }

    public class OutputText
    {
        public string PlainText { get; set; }
    }
}

namespace Verifone.Vim.Api.Common.PaymentInstrumentData
{
    public enum PaymentInstrumentType { Card }

    public class PaymentInstrumentData
    {
        public PaymentInstrumentType PaymentInstrumentType { get; set; }
        public CardData CardData { get; set; }
    }

    public class CardData
    {
        public int? CardCountryCode { get; set; }
        public EntryModeType EntryMode { get; set; }
        public string MaskedPan { get; set; }
        public string PaymentBrand { get; set; }
    }
}

namespace Verifone.Vim.Api.Common.Receipt
{
    public enum ReceiptFormatType { HtmlCss, Text }

    public class Receipt
    {
        public DocumentType DocumentType { get; set; }
        public ReceiptContent Content { get; set; }
        public bool? IntegratedPrint { get; set; }
        public bool? SignatureRequired { get; set; }
    }

    public class ReceiptContent
    {
        public ReceiptFormatType? Format { get; set; }
        public OutputText Text { get; set; }
    }
}

namespace Verifone.Vim.Api.Common.TransactionTotals
{
    using Verifone.Vim.Api.Common.PaymentInstrumentData;

    public enum TransactionTotalType { Purchase, Refund, Reversal }

    public class TransactionTotal
    {
        public PaymentInstrumentType PaymentInstrumentType { get; set; }
        public string HostReconciliationId { get; set; }
        public string CardBrand { get; set; }
        public CurrencyType? PaymentCurrency { get; set; }
        public List<PaymentTotal> PaymentTotals { get; set; }
    }

    public class PaymentTotal
    {
        public TransactionTotalType TransactionTotalType { get; set; }
        public int TransactionCount { get; set; }
        public decimal TransactionAmount { get; set; }
    }
}

namespace Verifone.Vim.Api.Common.SignatureCapture
{
    public enum ImageFormatType { PNG }

    public class Signature
    {
        public ImageFormatType ImageFormat { get; private set; }
        public byte[] ImageData { get; private set; }

        public class Builder
        {
            private readonly Signature _signature = new Signature();

            public Builder ImageFormat(ImageFormatType imageFormat) { _signature.ImageFormat = imageFormat; return this; }

            public Builder ImageData(byte[] imageData) { _signature.ImageData = imageData; return this; }

            public Signature Build() { return _signature; }
        }
    }
}
