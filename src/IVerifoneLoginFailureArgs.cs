/*
 * Dispatch-only COM view of a failed login: ECR and terminal identifiers, a FailureErrorType code
 * and a free-text additional reason.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneLoginFailureArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        FailureErrorType Error { get; }
        string AdditionalReason { get; }
    }
}
