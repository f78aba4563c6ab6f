/*
 * COM view of a successful reconciliation: identifiers, service id, reconciliation type and an
 * array of transaction totals. With no InterfaceType attribute it defaults to dual.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneReconciliationSuccessArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        string ServiceId { get; }
        ReconciliationType ReconciliationType { get; }

        VerifoneTransactionTotal[] TransactionTotals
        {
            // Totals marshal as a SAFEARRAY of IDispatch pointers.
            [return:
                MarshalAs(UnmanagedType.SafeArray,
                    SafeArraySubType = VarEnum.VT_DISPATCH)]
            get;
        }
    }
}
