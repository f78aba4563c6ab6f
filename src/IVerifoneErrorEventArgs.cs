/*
 * Dispatch-only COM view of an error notification, exposing a message string and a type string.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneErrorEventArgs
    {
        string ErrorMessage { get; }
        string ErrorType { get; }
    }
}
