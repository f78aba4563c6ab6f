/*
 * Turns a successful transaction result into an event object a COM client can read. The payment
 * instrument class wraps the instrument type and card data. The success class builds one of these
 * when the result has instrument data, alongside wrapped transaction ids and receipts. As with
 * failures, the receipt properties pick receipts from the copied array by document type.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.PaymentInstrumentData;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class VerifonePaymentInstrumentData : EventArgs, IVerifonePaymentInstrumentData
  {
    public PaymentInstrumentType PaymentInstrumentType { get; set; }
    public VerifoneCardData CardData { get; set; }

    public VerifonePaymentInstrumentData(global::Verifone.Vim.Api.Common.PaymentInstrumentData.PaymentInstrumentData result)
    {
      PaymentInstrumentType = result.PaymentInstrumentType;
      // Card data stays null when the source has none, so COM clients must check it before reading
      // card fields.
      CardData = result.CardData == null ? null : new VerifoneCardData(result.CardData);
    }
  }

  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class VerifoneTransactionSuccessArgs : EventArgs, IVerifoneTransactionSuccessArgs
  {
    public string EcrId { get; set; }
    public string TerminalId { get; set; }
    public TransactionType TransactionType { get; set; }
    public IVerifoneTransactionId EcrTransactionId { get; set; }
    public IVerifoneTransactionId TerminalTransactionId { get; set; }
    public IVerifoneTransactionId AcquirerTransactionId { get; set; }
    public IVerifoneTransactionId OriginalAcquirerTransactionId { get; set; }
    public string TerminalReconciliationId { get; set; }
    public string ServiceId { get; set; }
    public decimal AuthorizedAmount { get; set; }
    public decimal TipAmount { get; set; }
    public bool Online { get; set; }
    public AuthenticationMethodType AuthenticationMethod { get; set; }
    public VerifonePaymentInstrumentData PaymentInstrumentData { get; set; }
    public VerifoneReceipt[] Receipts { get; set; }

    /// <summary>
    /// Returns the first receipt marked as a customer receipt, or null when there are no receipts
    /// or none of that type.
    /// </summary>
    public VerifoneReceipt CustomerReceipt
    {
      get { return Receipts == null ? null : Receipts.FirstOrDefault(r => r.DocumentType == DocumentType.CustomerReceipt); }
    }

    public VerifoneReceipt CashierReceipt
    {
      get { return Receipts == null ? null : Receipts.FirstOrDefault(r => r.DocumentType == DocumentType.CashierReceipt); }
    }

    public VerifoneTransactionSuccessArgs(TransactionResult result)
    {
      EcrId = result.EcrId;
      TerminalId = result.TerminalId;
      TransactionType = result.TransactionType;
      EcrTransactionId = result.EcrTransactionId == null ? null : new VerifoneTransactionId(result.EcrTransactionId);
      TerminalTransactionId = result.TerminalTransactionId == null ? null : new VerifoneTransactionId(result.TerminalTransactionId);
      AcquirerTransactionId = result.AcquirerTransactionId == null ? null : new VerifoneTransactionId(result.AcquirerTransactionId);
      OriginalAcquirerTransactionId = result.OriginalAcquirerTransactionId == null ? null : new VerifoneTransactionId(result.OriginalAcquirerTransactionId);
      TerminalReconciliationId = result.TerminalReconciliationId;
      ServiceId = result.ServiceId;
      // Amounts are copied as they are; the tip is kept apart from the authorized amount and is
      // not added to it here.
      AuthorizedAmount = result.AuthorizedAmount;
      TipAmount = result.TipAmount;
      Online = result.Online;
      // A missing authentication method becomes Unknown, because the COM property is not nullable.
      AuthenticationMethod = result.AuthenticationMethod ?? AuthenticationMethodType.Unknown;
      // Instrument data, like each transaction id, is wrapped only when present, so absent data
      // stays null.
      PaymentInstrumentData = result.PaymentInstrumentData == null ? null : new VerifonePaymentInstrumentData(result.PaymentInstrumentData);
      Receipts = result.Receipts == null ? null : result.Receipts.Select(r => new VerifoneReceipt(r)).ToArray();
    }
  }
}
