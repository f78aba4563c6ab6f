/*
 * Turns a terminal print request into an event object a COM client can read. It copies the
 * request's ids, document type, flags and content, and keeps the receiver so the client can report
 * back whether printing worked.
 */
using System;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.DeviceRequests.Print;

namespace ZenteRen.Verifone
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class VerifonePrintRequestArgs : EventArgs, IVerifonePrintRequestArgs
  {
    private readonly IPrintReceiver _printReceiver;

    public string EcrId { get; set; }

    public string TerminalId { get; set; }

    public DocumentType DocumentType { get; set; }

    public bool IntegratedPrint { get; set; }

    public bool SignatureRequired { get; set; }

    public IVerifonePrintContent Content { get; set; }

    public VerifonePrintRequestArgs(PrintRequestData requestData, IPrintReceiver printReceiver)
    {
      EcrId = requestData.EcrId;
      TerminalId = requestData.TerminalId;
      DocumentType = requestData.DocumentType;
      // A missing flag reads as false, so COM clients always get a plain bool.
      IntegratedPrint = requestData.IntegratedPrint ?? false;
      SignatureRequired = requestData.SignatureRequired ?? false;
      Content = new VerifonePrintContent(requestData.Content);

      _printReceiver = printReceiver;
    }

    /// <summary>
    /// Forwards the outcome to the receiver given at construction.
    /// </summary>
    public void PrintSuccess()
    {
      _printReceiver.PrintSuccess();
    }

    public void PrintFailure()
    {
      _printReceiver.PrintFailure();
    }
  }
}
