/*
 * Dispatch-only COM view of one receipt: document type, receipt format, text, and flags for
 * signature required and integrated print.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.Receipt;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneReceipt
    {
        DocumentType DocumentType { get; }
        ReceiptFormatType Format { get; }
        string Text { get; }
        bool SignatureRequired { get; }
        bool IntegratedPrint { get; }
    }
}
