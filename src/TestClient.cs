/*
 * Hello starts a background task that waits 500 ms and raises OnGreet, blocks the caller for 1000
 * ms, then reports whether any handler is attached.
 */
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZenteRen.Verifone
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(ITestEvents))]
    public class TestClient : ITestClient
    {
        public event GreetDelegate OnGreet;
        public string Hello()
        {
            var thrd = Thread.CurrentThread;
            Task.Run(async () => {
                Thread.Sleep(500);
                // Caller thread id 1 and task thread id 5 give "New World1 / 5"; a shared thread
                // gives "World" instead.
                OnGreet?.Invoke(this, new GreetArgs() { Greeting = ((thrd == Thread.CurrentThread) ? "World" : "New World") + thrd.ManagedThreadId + " / " + Thread.CurrentThread.ManagedThreadId });
            });
            Thread.Sleep(1000);
            if (OnGreet != null)
                return "world";
            else
                return "no one";
        }

    }
}
