namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.DeviceRequests.Input;

    public interface IVerifoneInputRequestAbortedArgs
    {
        string EcrId { get; set; }
        string TerminalId { get; set; }
    }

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
