/*
 * Exposes a login failure to COM clients as the ECR and terminal ids, the error type and any extra
 * reason text.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.Common;
    using global::Verifone.Vim.Api.Results;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneLoginFailureArgs : EventArgs, IVerifoneLoginFailureArgs
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
        public FailureErrorType Error { get; set; }
        public string AdditionalReason { get; set; }

        /// <summary>
        /// Built in ILoginResultListener.OnFailure; fields are copied one to one from the result.
        /// </summary>
        public VerifoneLoginFailureArgs(LoginFailureResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            Error = result.Error;
            AdditionalReason = result.AdditionalReason;
        }
    }
}
