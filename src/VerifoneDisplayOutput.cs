/*
 * Reduces a Vim API DisplayOutput to a COM-visible device type and plain text; Text is null when
 * the output has no content or text.
 */
namespace ZenteRen.Verifone
{
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.Common;
    using global::Verifone.Vim.Api.DeviceRequests.Display;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneDisplayOutput : IVerifoneDisplayOutput
    {
        public DeviceType DeviceType { get; set; }
        public string Text { get; set; }

        public VerifoneDisplayOutput(DisplayOutput display)
        {
            DeviceType = display.DeviceType;
            Text = display.Content?.Text?.PlainText;
        }
    }
}
