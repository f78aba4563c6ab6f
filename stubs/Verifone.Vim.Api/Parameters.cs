/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: the VIM's configuration and
 * the parameters of each request, each made by its builder.
 */
using System.Collections.Generic;
using Verifone.Vim.Api.Common;

namespace Verifone.Vim.Api.Configuration
{
    public class VimConfig
    {
        public string LogLocation { get; private set; }
        public CurrencyType DefaultCurrency { get; private set; }

        public class Builder
        {
            private readonly VimConfig _config = new VimConfig();

            public Builder LogLocation(string logLocation) { _config.LogLocation = logLocation; return this; }

            public Builder DefaultCurrency(CurrencyType currency) { _config.DefaultCurrency = currency; return this; }

            public VimConfig Build() { return _config; }
        }
    }
}

namespace Verifone.Vim.Api.Parameters
{
    public abstract class RequestParameters
    {
        public string EcrId { get; internal set; }
    }

    public abstract class ParametersBuilder<TBuilder, TParameters>
        where TBuilder : ParametersBuilder<TBuilder, TParameters>
        where TParameters : RequestParameters, new()
    {
        protected readonly TParameters Parameters = new TParameters();

        public TBuilder EcrId(string ecrId) { Parameters.EcrId = ecrId; return (TBuilder)this; }

        public TParameters Build() { return Parameters; }
    }

    public class LoginParameters : RequestParameters
    {
        public LanguageType EcrLanguage { get; private set; }
        public string SoftwareManufacturer { get; private set; }
        public string SoftwareName { get; private set; }
        public string SoftwareVersion { get; private set; }
        public string EcrSerial { get; private set; }
        public List<EcrCapabilitiesType> EcrCapabilities { get; } = new List<EcrCapabilitiesType>();

        public class Builder : ParametersBuilder<Builder, LoginParameters>
        {
            public Builder EcrLanguage(LanguageType language) { Parameters.EcrLanguage = language; return this; }

            public Builder SoftwareManufacturer(string manufacturer) { Parameters.SoftwareManufacturer = manufacturer; return this; }

            public Builder SoftwareName(string name) { Parameters.SoftwareName = name; return this; }

            public Builder SoftwareVersion(string version) { Parameters.SoftwareVersion = version; return this; }

            public Builder EcrSerial(string serial) { Parameters.EcrSerial = serial; return this; }

            public Builder AddEcrCapability(EcrCapabilitiesType capability) { Parameters.EcrCapabilities.Add(capability); return this; }
        }
    }

    public class TransactionParameters : RequestParameters
    {
        public TransactionType TransactionType { get; private set; }
        public TransactionId EcrTransactionId { get; private set; }
        public decimal Amount { get; private set; }
        /// <summary>The part of the amount that the customer takes in cash.</summary>
        public decimal CashbackAmount { get; private set; }
        public CurrencyType? Currency { get; private set; }
        public string TerminalId { get; private set; }
        public TransactionId TerminalTransactionId { get; private set; }

        public abstract class Builder<TBuilder> : ParametersBuilder<TBuilder, TransactionParameters>
            where TBuilder : Builder<TBuilder>
        {
            protected Builder(TransactionType transactionType) { Parameters.TransactionType = transactionType; }

            public TBuilder Amount(decimal amount) { Parameters.Amount = amount; return (TBuilder)this; }
        }

        public class PurchaseBuilder : Builder<PurchaseBuilder>
        {
            public PurchaseBuilder() : base(TransactionType.PURCHASE) { }

            public PurchaseBuilder EcrTransactionId(TransactionId id) { Parameters.EcrTransactionId = id; return this; }

            public PurchaseBuilder Currency(CurrencyType currency) { Parameters.Currency = currency; return this; }

            public PurchaseBuilder CashbackAmount(decimal cashback) { Parameters.CashbackAmount = cashback; return this; }
        }

        public class RefundBuilder : Builder<RefundBuilder>
        {
            public RefundBuilder() : base(TransactionType.REFUND) { }

            public RefundBuilder EcrTransactionId(TransactionId id) { Parameters.EcrTransactionId = id; return this; }

            public RefundBuilder Currency(CurrencyType currency) { Parameters.Currency = currency; return this; }
        }

        public class ReversalBuilder : Builder<ReversalBuilder>
        {
            public ReversalBuilder() : base(TransactionType.REVERSAL) { }

            public ReversalBuilder TerminalId(string terminalId) { Parameters.TerminalId = terminalId; return this; }

            public ReversalBuilder TerminalTransactionId(TransactionId id) { Parameters.TerminalTransactionId = id; return this; }
        }
    }

    public class AbortParameters : RequestParameters
    {
        public class Builder : ParametersBuilder<Builder, AbortParameters> { }
    }

    public class ReconciliationParameters : RequestParameters
    {
        public ReconciliationType ReconciliationType { get; private set; }

        public class Builder : ParametersBuilder<Builder, ReconciliationParameters>
        {
            public Builder ReconciliationType(ReconciliationType type) { Parameters.ReconciliationType = type; return this; }
        }
    }

    public class AdminParameters : RequestParameters
    {
        public ServiceIdentificationType ServiceIdentification { get; private set; }

        public class Builder : ParametersBuilder<Builder, AdminParameters>
        {
            public Builder ServiceIdentification(ServiceIdentificationType service) { Parameters.ServiceIdentification = service; return this; }
        }
    }

    public class BalanceInquiryParameters : RequestParameters
    {
        public class Builder : ParametersBuilder<Builder, BalanceInquiryParameters> { }
    }
}
