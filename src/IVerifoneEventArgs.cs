/*
 * Dispatch-only COM view of a general notification: an event name string plus an additional
 * message string.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneEventArgs
    {
        string Event { get; }
        string AdditionalMessage { get; }
    }
}
