/*
 * Converts reconciliation results into COM-visible event data. A success result becomes an array
 * of transaction totals, and each total holds an array of payment totals, so the data nests three
 * levels deep. The failure form keeps only identifiers, the reconciliation kind, the error and a
 * reason. Null optional values are replaced by fixed defaults: EUR for currency and
 * ReconciliationDaily for the kind.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.TransactionTotals;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{

    /// <summary>
    /// This innermost level carries no COM attributes, unlike the types that hold it.
    /// </summary>
    public class VerifonePaymentTotal : EventArgs
    {
        public TransactionTotalType TransactionTotalType { get; set; }
        public int TransactionCount { get; set; }
        public decimal TransactionAmount { get; set; }

        public VerifonePaymentTotal(PaymentTotal result)
        {
            TransactionTotalType = result.TransactionTotalType;
            TransactionCount = result.TransactionCount;
            TransactionAmount = result.TransactionAmount;
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneTransactionTotal : EventArgs, IVerifoneTransactionTotal
    {
        /// <summary>
        /// The global:: prefix starts the lookup at the root namespace. Without it, a leading
        /// Verifone inside ZenteRen.Verifone binds to that namespace.
        /// </summary>
        public global::Verifone.Vim.Api.Common.PaymentInstrumentData.PaymentInstrumentType PaymentInstrumentType { get; }

        public string HostReconciliationId { get; }

        public string CardBrand { get; }

        public CurrencyType PaymentCurrency { get; }

        public VerifonePaymentTotal[] PaymentTotals { get; }

        /// <summary>
        /// The get-only properties are set only here, so a total cannot change after it is built.
        /// </summary>
        public VerifoneTransactionTotal(TransactionTotal result)
        {
            PaymentInstrumentType = result.PaymentInstrumentType;
            HostReconciliationId = result.HostReconciliationId;
            CardBrand = result.CardBrand;
            PaymentCurrency = result.PaymentCurrency ?? CurrencyType.EUR;
            // Keeps source order, so two payment totals give a two-element array. A null
            // PaymentTotals makes Select throw ArgumentNullException.
            PaymentTotals = result.PaymentTotals.Select(x => new VerifonePaymentTotal(x)).ToArray();
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneReconciliationSuccessArgs : EventArgs, IVerifoneReconciliationSuccessArgs
    {
        public string EcrId { get; set; }

        public string TerminalId { get; set; }

        public string ServiceId { get; set; }

        public ReconciliationType ReconciliationType { get; set; }

        public VerifoneTransactionTotal[] TransactionTotals { get; set; }

        public VerifoneReconciliationSuccessArgs(ReconciliationResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            ServiceId = result.ServiceId;
            ReconciliationType = result.ReconciliationType;
            // Each transaction total builds its own payment-total array, so the whole tree is
            // copied here at once.
            TransactionTotals = result.TransactionTotals.Select(x => new VerifoneTransactionTotal(x)).ToArray();
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneReconciliationFailureArgs : EventArgs, IVerifoneReconciliationFailureArgs
    {
        public string EcrId { get; set; }

        /// <summary>
        /// TerminalId is get-only, so it is fixed once the constructor sets it.
        /// </summary>
        public string TerminalId { get; }

        public ReconciliationType ReconciliationType { get; set; }

        public FailureErrorType Error { get; set; }

        public string AdditionalReason { get; set; }

        public VerifoneReconciliationFailureArgs(ReconciliationFailureResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            // A missing reconciliation type becomes ReconciliationDaily, so COM clients always
            // receive a concrete value.
            ReconciliationType = result.ReconciliationType ?? ReconciliationType.ReconciliationDaily;
            Error = result.Error;
            AdditionalReason = result.AdditionalReason;
        }
    }
}
