/*
 * Copies a transaction id and its timestamp into an object a COM client can read; the transaction
 * event objects wrap each id this way.
 */
using System;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class VerifoneTransactionId : IVerifoneTransactionId
  {
    public DateTime Timestamp { get; set; }
    public string Id { get; set; }

    public VerifoneTransactionId(TransactionId transId)
    {
      Timestamp = transId.Timestamp;
      Id = transId.Id;
    }
  }
}
