namespace ZenteRen.Verifone
{
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.DeviceRequests.Print;

    public interface IVerifonePrintContent
    {
        PrintFormatType Format { get; set; }
        string Text { get; set; }
        int PredefinedText { get; set; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifonePrintContent : IVerifonePrintContent
    {
        public PrintFormatType Format { get; set; }
        public string Text { get; set; }
        public int PredefinedText { get; set; }

        public VerifonePrintContent(PrintContent printContent)
        {
            Format = printContent.Format ?? 0;
            Text = printContent.Text.PlainText;
            PredefinedText = printContent.Predefined?.ReferenceId ?? -1;
        }
    }
}
