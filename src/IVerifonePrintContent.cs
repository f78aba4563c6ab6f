/*
 * Dispatch-only COM view of what to print: a PrintFormatType, an integer predefined-text value and
 * a text string.
 */
using System;
using System.Runtime.InteropServices;
using Verifone.Vim.Api.DeviceRequests.Print;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifonePrintContent
    {
        PrintFormatType Format { get; }
        int PredefinedText { get; }
        String Text { get; }
    }
}
