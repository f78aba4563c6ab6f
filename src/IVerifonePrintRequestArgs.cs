/*
 * Dispatch-only COM view of a print request: the document type, integrated-print and signature
 * flags, and the content to print.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifonePrintRequestArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        DocumentType DocumentType { get; }
        bool IntegratedPrint { get; }
        bool SignatureRequired { get; }
        IVerifonePrintContent Content { get; }
        /// <summary>
        /// The handler reports the print outcome back through one of these two methods.
        /// </summary>
        void PrintSuccess();
        void PrintFailure();
    }
}
