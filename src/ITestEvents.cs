/*
 * Defines the dispatch event interface that delivers greet notifications to COM clients at ID 100.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITestEvents
    {
        [DispId(100)]
        void OnGreet(object sender, GreetArgs args);
    }
}
