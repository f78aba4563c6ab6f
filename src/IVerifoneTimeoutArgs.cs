/*
 * Dispatch-only COM view of a timeout, carrying only the ECR and terminal identifiers.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneTimeoutArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
    }
}
