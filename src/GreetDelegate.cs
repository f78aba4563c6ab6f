/*
 * Declares the greet event handler signature, kept hidden from COM.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(false)]
    public delegate void GreetDelegate(object sender, GreetArgs args);
}
