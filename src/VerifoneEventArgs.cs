/*
 * COM-visible status payload carrying an event name and optional detail text.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneEventArgs : EventArgs, IVerifoneEventArgs
    {
        public string Event { get; set; }
        public string AdditionalMessage { get; set; }
    }
}
