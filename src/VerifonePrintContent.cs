/*
 * Reduces a Vim API PrintContent to COM-visible format, plain text and predefined text reference.
 */
namespace ZenteRen.Verifone
{
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.DeviceRequests.Print;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifonePrintContent : IVerifonePrintContent
    {
        public PrintFormatType Format { get; set; }
        public string Text { get; set; }
        public int PredefinedText { get; set; }

        public VerifonePrintContent(PrintContent printContent)
        {
            // A missing format becomes the enum's zero value.
            Format = printContent.Format ?? 0;
            Text = printContent.Text?.PlainText;
            // -1 marks content with no predefined reference, since the property is a plain int.
            PredefinedText = printContent.Predefined?.ReferenceId ?? -1;
        }
    }
}
