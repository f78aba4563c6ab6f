/*
 * Exposes one Hello call to late-bound COM clients at dispatch ID 1.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITestClient
    {
        [DispId(1)]
        string Hello();
    }
}
