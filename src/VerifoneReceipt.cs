/*
 * Copies a receipt into COM-visible form and replaces missing optional parts with fixed defaults.
 */
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.Receipt;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneReceipt : IVerifoneReceipt
    {
        public DocumentType DocumentType { get; set; }

        public ReceiptFormatType Format { get; set; }

        public string Text { get; set; }

        public bool SignatureRequired { get; set; }

        public bool IntegratedPrint { get; set; }

        public VerifoneReceipt(Receipt receipt)
        {
            DocumentType = receipt.DocumentType;
            // Missing Content gives format HtmlCss and empty text.
            Format = receipt.Content?.Format ?? ReceiptFormatType.HtmlCss;
            // Only the plain-text form is kept.
            Text = receipt.Content?.Text?.PlainText ?? "";
            // A null IntegratedPrint or SignatureRequired counts as false.
            IntegratedPrint = receipt.IntegratedPrint ?? false;
            SignatureRequired = receipt.SignatureRequired ?? false;
        }
    }
}
