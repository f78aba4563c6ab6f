/*
 * Wraps a Vim API display request in COM-visible event args, exposing ids and the outputs to show.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.DeviceRequests.Display;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneDisplayRequestArgs : EventArgs, IVerifoneDisplayRequestArgs
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }

        public IVerifoneDisplayOutput[] DisplayOutput { get; set; }

        public VerifoneDisplayRequestArgs(DisplayRequestData requestData)
        {
            EcrId = requestData.EcrId;
            TerminalId = requestData.TerminalId;
            // A missing output list becomes an empty array, so COM callers never see a null array.
            DisplayOutput = requestData.DisplayOutput?.Select(o => new VerifoneDisplayOutput(o)).ToArray() ?? new VerifoneDisplayOutput[0];
        }
    }
}
