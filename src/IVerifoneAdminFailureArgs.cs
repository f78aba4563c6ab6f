/*
 * Exposes to COM, read-only, a failed admin request's register and terminal IDs, the requested
 * service, the error type and any extra reason.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneAdminFailureArgs
    {
        string EcrId { get; }

        string TerminalId { get; }

        ServiceIdentificationType ServiceIdentification { get; }

        FailureErrorType Error { get; }

        string AdditionalReason { get; }
    }
}
