/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: what the terminal asks of the
 * register (input, display, print) and the receivers through which the register answers.
 */
using System.Collections.Generic;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.SignatureCapture;
using Verifone.Vim.Api.DeviceRequests.Display;

namespace Verifone.Vim.Api.DeviceRequests.Input
{
    public enum InputRequestType { Text, Signature, Confirmation }

    public enum ConfirmType { ConfirmationOk, ConfirmationCancel }

    public class InputRequestData
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
        public InputRequestType InputType { get; set; }
        public DeviceType DeviceType { get; set; }
        public DisplayOutput DisplayOutput { get; set; }
        public int? TimeoutInSeconds { get; set; }
        public int? MinLength { get; set; }
        public int? MaxLength { get; set; }
        public string DefaultInputString { get; set; }
    }

    public class InputRequestAbortedData
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
    }

    public interface IInputReceiver
    {
        void InputText(string text);
        void InputCancel();
        void InputConfirmation(ConfirmType confirmation);
        void InputSignature(Signature signature);
    }
}

namespace Verifone.Vim.Api.DeviceRequests.Display
{
    public class DisplayRequestData
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
        public List<DisplayOutput> DisplayOutput { get; set; }
    }

    public class DisplayOutput
    {
        public DeviceType DeviceType { get; set; }
        public DisplayContent Content { get; set; }
    }

    public class DisplayContent
    {
        public OutputText Text { get; set; }
    }
}

namespace Verifone.Vim.Api.DeviceRequests.Print
{
    public enum PrintFormatType { Text }

    public class PrintRequestData
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
        public DocumentType DocumentType { get; set; }
        public bool? IntegratedPrint { get; set; }
        public bool? SignatureRequired { get; set; }
        public PrintContent Content { get; set; }
    }

    public class PrintContent
    {
        public PrintFormatType? Format { get; set; }
        public OutputText Text { get; set; }
        public PredefinedContent Predefined { get; set; }
    }

    public class PredefinedContent
    {
        public int ReferenceId { get; set; }
    }

    public interface IPrintReceiver
    {
        void PrintSuccess();
        void PrintFailure();
    }
}
