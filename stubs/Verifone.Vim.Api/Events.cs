/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: the notices that the VIM and
 * the terminal send on their own.
 */
using System;

namespace Verifone.Vim.Api.Events
{
    public class TerminalConnectEvent
    {
        private readonly Action _accept;

        public TerminalConnectEvent(TerminalInformation terminalInformation, Action accept)
        {
            TerminalInformation = terminalInformation;
            _accept = accept;
        }

        public TerminalInformation TerminalInformation { get; private set; }

        /// <summary>Takes the terminal into use, which makes it ready.</summary>
        public void AcceptTerminal()
        {
            _accept();
        }
    }

    public class TerminalInformation
    {
        public string SerialNumber { get; set; }
    }

    public class TerminalReadyEvent
    {
        public ITerminal Terminal { get; set; }
    }

    public class VimErrorEvent
    {
        public string ErrorMessage { get; set; }
    }

    public class TerminalEvent
    {
        public string TerminalId { get; set; }
    }

    public enum ConnectionChangedEventType { Connected, Disconnected }

    public class ConnectionChangedEvent : TerminalEvent
    {
        public ConnectionChangedEventType Type { get; set; }
    }

    public class CommunicationErrorEvent : TerminalEvent
    {
        public string Type { get; set; }
        public string Details { get; set; }
    }

    public enum CardEventType { CardInserted }

    public class CardEvent : TerminalEvent
    {
        public CardEventType Type { get; set; }
    }

    public class MaintenanceEvent : TerminalEvent
    {
        public string Type { get; set; }
        public string Details { get; set; }
    }

    public class BarcodeScanEvent : TerminalEvent
    {
        public Barcode Barcode { get; set; }
    }

    public class Barcode
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public class AccountSearchEvent : TerminalEvent
    {
        public AccountSearchCriteria AccountSearchCriteria { get; set; }
    }

    public class AccountSearchCriteria
    {
        public string AccountIdSearchString { get; set; }
    }
}
