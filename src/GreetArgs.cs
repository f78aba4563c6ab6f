/*
 * Event data carrying one greeting string, exposed to COM only through IGreetArgs.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class GreetArgs : EventArgs, IGreetArgs
    {
        public string Greeting { get; set; }
    }

}
