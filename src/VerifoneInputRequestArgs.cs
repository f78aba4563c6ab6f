/*
 * Carries a terminal input prompt to the host and returns the answer. The constructor copies the
 * request fields into COM-visible properties. The host then calls one Send method, which replies
 * through the receiver the Vim API supplied with this request.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.Common;
    using global::Verifone.Vim.Api.Common.SignatureCapture;
    using global::Verifone.Vim.Api.DeviceRequests.Input;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneInputRequestArgs : EventArgs, IVerifoneInputRequestArgs
    {
        /// <summary>
        /// Receiver supplied with this specific request; replies to other requests cannot go
        /// through it.
        /// </summary>
        private readonly IInputReceiver _inputReceiver;
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
        public InputRequestType InputType { get; set; }
        public DeviceType DeviceType { get; set; }
        public VerifoneDisplayOutput DisplayOutput { get; set; }
        public int TimeoutInSeconds { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string DefaultInputstring { get; set; }

        public VerifoneInputRequestArgs(InputRequestData requestData, IInputReceiver inputReceiver)
        {
            _inputReceiver = inputReceiver;

            EcrId = requestData.EcrId;
            TerminalId = requestData.TerminalId;
            InputType = requestData.InputType;
            DeviceType = requestData.DeviceType;
            // The prompt text is reduced to plain text by VerifoneDisplayOutput.
            DisplayOutput = new VerifoneDisplayOutput(requestData.DisplayOutput);
            // Missing timeout and length limits become -1, since the COM-facing properties are
            // plain ints.
            TimeoutInSeconds = requestData.TimeoutInSeconds ?? -1;
            MinLength = requestData.MinLength ?? -1;
            MaxLength = requestData.MaxLength ?? -1;
            DefaultInputstring = requestData.DefaultInputString;
        }

        public void SendInputResponse(string response)
        {
            // Sends free text, such as a value typed by the operator.
            _inputReceiver.InputText(response);
        }

        public void SendInputCancel()
        {
            _inputReceiver.InputCancel();
        }

        public void SendInputConfirm(bool confirmOk)
        {
            // Maps true to ConfirmationOk and false to ConfirmationCancel.
            _inputReceiver.InputConfirmation(confirmOk ? ConfirmType.ConfirmationOk : ConfirmType.ConfirmationCancel);
        }

        public void SendInputSignature(byte[] pngSignatureBytes)
        {
            // Expects PNG bytes and always labels them as PNG; ToArray gives the builder its own
            // copy of the bytes.
            Signature signature = new Signature.Builder()
                .ImageFormat(ImageFormatType.PNG)
                .ImageData(pngSignatureBytes.ToArray())
                .Build();

            _inputReceiver.InputSignature(signature);
        }
    }
}
