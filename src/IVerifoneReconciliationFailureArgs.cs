/*
 * COM view of a failed reconciliation with its type, error code and reason. With no InterfaceType
 * attribute it defaults to a dual interface.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneReconciliationFailureArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        ReconciliationType ReconciliationType { get; }
        FailureErrorType Error { get; }
        string AdditionalReason { get; }
    }
}
