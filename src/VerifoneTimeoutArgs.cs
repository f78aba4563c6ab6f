/*
 * Copies the register and terminal ids of a terminal timeout into an event object that a COM
 * client can read.
 */
using System;
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class VerifoneTimeoutArgs : EventArgs, IVerifoneTimeoutArgs
  {
    public string EcrId { get; set; }
    public string TerminalId { get; set; }

    public VerifoneTimeoutArgs(TimeoutReason timeoutReason)
    {
      EcrId = timeoutReason.EcrId;
      TerminalId = timeoutReason.TerminalId;
    }
  }
}
