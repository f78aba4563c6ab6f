/*
 * Exposes a greet event's text to COM clients through IDispatch, read-only.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IGreetArgs
    {
        string Greeting { get; }
    }
}
