/*
 * Turns a failed transaction result into an event object a COM client can read. The constructor
 * copies the plain fields and wraps each transaction id, the payment instrument data and every
 * receipt in its own COM-visible type. The receipt properties then search the copied array by
 * document type.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class VerifoneTransactionFailureArgs : EventArgs, IVerifoneTransactionFailureArgs
  {
    public string EcrId { get; set; }
    public string TerminalId { get; set; }
    public TransactionType TransactionType { get; set; }
    public IVerifoneTransactionId EcrTransactionId { get; set; }
    public IVerifoneTransactionId TerminalTransactionId { get; set; }
    public IVerifoneTransactionId AcquirerTransactionId { get; set; }
    public IVerifoneTransactionId OriginalAcquirerTransactionId { get; set; }
    public string ServiceId { get; set; }
    public bool Online { get; set; }
    public FailureErrorType Error { get; set; }
    public string AdditionalReason { get; set; }
    public VerifonePaymentInstrumentData PaymentInstrumentData { get; set; }
    public VerifoneReceipt[] Receipts { get; set; }

    /// <summary>
    /// Returns the first customer receipt or null. With receipts of types cashier then customer,
    /// the second one is returned; with only a cashier receipt, the result is null.
    /// </summary>
    public VerifoneReceipt CustomerReceipt
    {
      get { return Receipts == null ? null : Receipts.FirstOrDefault(r => r.DocumentType == DocumentType.CustomerReceipt); }
    }

    public VerifoneReceipt CashierReceipt
    {
      get { return Receipts == null ? null : Receipts.FirstOrDefault(r => r.DocumentType == DocumentType.CashierReceipt); }
    }

    public VerifoneTransactionFailureArgs(TransactionFailureResult result)
    {
      EcrId = result.EcrId;
      TerminalId = result.TerminalId;
      TransactionType = result.TransactionType;
      // Each id is wrapped only when the result has one, so a missing id stays null instead of
      // becoming an empty wrapper.
      EcrTransactionId = result.EcrTransactionId == null ? null : new VerifoneTransactionId(result.EcrTransactionId);
      TerminalTransactionId = result.TerminalTransactionId == null ? null : new VerifoneTransactionId(result.TerminalTransactionId);
      AcquirerTransactionId = result.AcquirerTransactionId == null ? null : new VerifoneTransactionId(result.AcquirerTransactionId);
      OriginalAcquirerTransactionId = result.OriginalAcquirerTransactionId == null ? null : new VerifoneTransactionId(result.OriginalAcquirerTransactionId);
      ServiceId = result.ServiceId;
      Online = result.Online;
      Error = result.Error;
      AdditionalReason = result.AdditionalReason;
      PaymentInstrumentData = result.PaymentInstrumentData == null ? null : new VerifonePaymentInstrumentData(result.PaymentInstrumentData);
      // ToArray copies the converted receipts once, so the receipt properties search this array
      // rather than the result.
      Receipts = result.Receipts == null ? null : result.Receipts.Select(r => new VerifoneReceipt(r)).ToArray();
    }
  }
}
