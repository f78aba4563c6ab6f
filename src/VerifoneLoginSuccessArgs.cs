/*
 * Exposes a successful login to COM clients, including terminal identity, software details,
 * environment, capabilities and global status, copied from the Vim API LoginResult.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.Common;
    using global::Verifone.Vim.Api.Results;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneLoginSuccessArgs : EventArgs, IVerifoneLoginSuccessArgs
    {
        public string EcrId { get; set; }
        public string TerminalId { get; set; }
        public string TerminalSerialNumber { get; set; }
        public DateTime Timestamp { get; set; }
        public string TerminalSoftwareManufacturer { get; set; }
        public string TerminalSoftwareName { get; set; }
        public string TerminalSoftwareVersion { get; set; }
        public string TerminalSoftwareCertificationCode { get; set; }
        public TerminalEnvironmentType TerminalEnvironment { get; set; }
        /// <summary>
        /// An array gives COM clients a plain indexable list of the terminal's capabilities.
        /// </summary>
        public TerminalCapabilitiesType[] TerminalCapabilities { get; set; }
        public TerminalGlobalStatusType TerminalGlobalStatus { get; set; }

        public VerifoneLoginSuccessArgs(LoginResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            TerminalSerialNumber = result.TerminalSerialNumber;
            Timestamp = result.Timestamp;
            TerminalSoftwareManufacturer = result.TerminalSoftwareManufacturer;
            TerminalSoftwareName = result.TerminalSoftwareName;
            TerminalSoftwareVersion = result.TerminalSoftwareVersion;
            TerminalSoftwareCertificationCode = result.TerminalSoftwareCertificationCode;
            TerminalEnvironment = result.TerminalEnvironment;
            // Turns the result's capability collection into an array, the form the property
            // exposes.
            TerminalCapabilities = result.TerminalCapabilities.ToArray();
            TerminalGlobalStatus = result.TerminalGlobalStatus;
        }
    }
}
