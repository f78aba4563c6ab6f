/*
 * COM-visible error payload that VerifoneClientImpl fills with the exception type name and a
 * context message.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneErrorEventArgs : EventArgs, IVerifoneErrorEventArgs
    {
        public string ErrorMessage { get; set; }
        public string ErrorType { get; set; }
    }
}
