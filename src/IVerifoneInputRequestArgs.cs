/*
 * Dispatch-only COM view of an input request: what to prompt for, on which device, with length
 * limits and a timeout. It also has four methods through which the handler answers.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.DeviceRequests.Input;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneInputRequestArgs
    {
        string DefaultInputstring { get; }
        DeviceType DeviceType { get; }
        VerifoneDisplayOutput DisplayOutput { get; }
        string EcrId { get; }
        InputRequestType InputType { get; }
        int MaxLength { get; }
        int MinLength { get; }
        string TerminalId { get; }
        int TimeoutInSeconds { get; }
        void SendInputCancel();
        void SendInputConfirm(bool confirmOk);
        void SendInputResponse(string response);

        /// <summary>
        /// The signature crosses COM as a SAFEARRAY of unsigned bytes (VT_UI1), so callers pass a
        /// byte array, not a string.
        /// </summary>
        void SendInputSignature(
            [MarshalAs(UnmanagedType.SafeArray,
                SafeArraySubType = VarEnum.VT_UI1)]
            byte[] pngSignatureBytes);
    }
}
