/*
 * Describes a failed balance inquiry for COM; unlike the other result interfaces, its properties
 * are also writable.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneBalanceInquiryFailureArgs
    {
        string EcrId { get; set; }

        string TerminalId { get; set; }

        FailureErrorType Error { get; set; }

        string AdditionalReason { get; set; }
    }
}
