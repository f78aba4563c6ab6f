/*
 * Dispatch-only COM view of a successful login describing the terminal. It gives the serial
 * number, timestamp, software manufacturer, name, version and certification code, environment,
 * capabilities and global status.
 */
using System;
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifoneLoginSuccessArgs
    {
        String EcrId { get; }
        String TerminalId { get; }
        String TerminalSerialNumber { get; }
        DateTime Timestamp { get; }
        string TerminalSoftwareManufacturer { get; }
        string TerminalSoftwareName { get; }
        string TerminalSoftwareVersion { get; }
        string TerminalSoftwareCertificationCode { get; }
        TerminalEnvironmentType TerminalEnvironment { get; }

        /// <summary>
        /// Capabilities are an array, so one login can report several capability values.
        /// </summary>
        TerminalCapabilitiesType[]
            TerminalCapabilities { get; }

        TerminalGlobalStatusType
            TerminalGlobalStatus { get; }
    }
}
