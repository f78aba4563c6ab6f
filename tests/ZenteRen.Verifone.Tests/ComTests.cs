using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenteRen.Verifone.Tests
{
    public class ComTests
    {
        [Fact]
        public void HelloAnswersWorldAndGreetsFromAnotherThreadOnlyWhenSomeoneListens()
        {
            // With no OnGreet handler attached, Hello answers "no one" instead of "world".
            Assert.Equal("no one", new TestClient().Hello());

            var client = new TestClient();
            var greeted = new ManualResetEventSlim();
            GreetArgs greet = null;
            int greetThread = 0;
            client.OnGreet += (sender, args) => { greet = args; greetThread = Thread.CurrentThread.ManagedThreadId; greeted.Set(); };

            Assert.Equal("world", client.Hello());
            // Waits up to two seconds, because the greeting is raised on another thread.
            Assert.True(greeted.Wait(2000));
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, greetThread);
            // The greeting embeds the calling thread's id and then " / ", so a test thread id of 9
            // gives a text starting "New World9 / ".
            Assert.StartsWith("New World" + Thread.CurrentThread.ManagedThreadId + " / ", greet.Greeting);
        }

        [Fact]
        public void TheAssemblyCarriesTheComAttributesAndDispatchIds()
        {
            // Reads the DispId of each method the type declares; Single throws if a method has
            // none, so a missing attribute fails the test.
            int[] DispIds(System.Type type) => type.GetMethods().Select(m => ((DispIdAttribute)m.GetCustomAttributes(typeof(DispIdAttribute), false).Single()).Value).ToArray();

            Assert.Equal(Enumerable.Range(1, 9), DispIds(typeof(IVerifoneClient)));
            // The event ids are 50 and 51, then 100 through 114, seventeen in all.
            Assert.Equal(new[] { 50, 51 }.Concat(Enumerable.Range(100, 15)), DispIds(typeof(IVerifoneClientEvents)));
            Assert.Equal(new[] { 1 }, DispIds(typeof(ITestClient)));
            Assert.Equal(new[] { 100 }, DispIds(typeof(ITestEvents)));
            Assert.Equal(UnmanagedType.Currency, typeof(IVerifoneClient).GetMethod("Purchase").GetParameters()[0].GetCustomAttributes(typeof(MarshalAsAttribute), false).Cast<MarshalAsAttribute>().Single().Value);
            Assert.Equal(typeof(IVerifoneClientEvents).FullName, typeof(VerifoneClient).GetCustomAttributes(typeof(ComSourceInterfacesAttribute), false).Cast<ComSourceInterfacesAttribute>().Single().Value);
            Assert.Equal(typeof(ITestEvents).FullName, typeof(TestClient).GetCustomAttributes(typeof(ComSourceInterfacesAttribute), false).Cast<ComSourceInterfacesAttribute>().Single().Value);

            var comTypes = typeof(VerifoneClient).Assembly.GetTypes().Where(t => t.GetCustomAttributes(typeof(ComVisibleAttribute), false).Cast<ComVisibleAttribute>().Any(a => a.Value)).ToList();
            // Every COM-visible class exposes no generated class interface.
            Assert.All(comTypes.Where(t => t.IsClass), t => Assert.Equal(ClassInterfaceType.None, t.GetCustomAttributes(typeof(ClassInterfaceAttribute), false).Cast<ClassInterfaceAttribute>().Single().Value));
            Assert.Equal(22, comTypes.Count(t => t.IsInterface && t.GetCustomAttributes(typeof(InterfaceTypeAttribute), false).Cast<InterfaceTypeAttribute>().Any(a => a.Value == ComInterfaceType.InterfaceIsIDispatch)));
        }
    }
}
