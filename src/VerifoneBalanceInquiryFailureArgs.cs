/*
 * Copies a failed balance inquiry's identifiers, error kind and reason into a COM-visible object.
 * Unlike the admin types, it does not derive from EventArgs.
 */
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneBalanceInquiryFailureArgs : IVerifoneBalanceInquiryFailureArgs
    {
        public string EcrId { get; set; }

        public string TerminalId { get; set; }

        public FailureErrorType Error { get; set; }

        public string AdditionalReason { get; set; }

        /// <summary>
        /// The values are copied once, so later changes to result are not seen here.
        /// </summary>
        public VerifoneBalanceInquiryFailureArgs(BalanceInquiryFailureResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            Error = result.Error;
            AdditionalReason = result.AdditionalReason;
        }
    }
}
