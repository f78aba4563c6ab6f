/*
 * Dispatch-only COM view of a transaction identifier as a timestamp and an id string. Unlike the
 * other interfaces here, both properties are settable.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneTransactionId
    {
        DateTime Timestamp { get; set; }
        string Id { get; set; }
    }
}
