/*
 * Dispatch-only COM view of one display output: the target device type and the text to show.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneDisplayOutput
    {
        DeviceType DeviceType { get; }
        string Text { get; }
    }
}
