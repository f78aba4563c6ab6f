/*
 * Tells the host, through COM-visible args, which ECR and terminal dropped a pending input
 * request.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.DeviceRequests.Input;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneInputRequestAbortedArgs : EventArgs, IVerifoneInputRequestAbortedArgs
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }

        public VerifoneInputRequestAbortedArgs(InputRequestAbortedData requestData)
        {
            EcrId = requestData.EcrId;
            TerminalId = requestData.TerminalId;
        }
    }
}
