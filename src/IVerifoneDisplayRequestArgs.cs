/*
 * Dispatch-only COM view of a display request, naming the ECR and terminal and holding the
 * outputs.
 */
using System.Runtime.InteropServices;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneDisplayRequestArgs
    {
        string EcrId { get; }
        string TerminalId { get; }

        IVerifoneDisplayOutput[] DisplayOutput
        {
            // Marshaled as a SAFEARRAY of IDispatch pointers, so COM clients receive each output
            // as a dispatch object.
            [return:
                MarshalAs(UnmanagedType.SafeArray,
                    SafeArraySubType = VarEnum.VT_DISPATCH)]
            get;
        }
    }
}
