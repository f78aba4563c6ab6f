/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: the listeners through which
 * the VIM and the terminal call the register back.
 */
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.DeviceRequests.Display;
using Verifone.Vim.Api.DeviceRequests.Input;
using Verifone.Vim.Api.DeviceRequests.Print;
using Verifone.Vim.Api.Events;
using Verifone.Vim.Api.Results;

namespace Verifone.Vim.Api.Listeners
{
    public interface ITerminalConnectListener
    {
        void OnTerminalConnect(TerminalConnectEvent terminalConnectData);
        void OnTerminalReady(TerminalReadyEvent terminalReadyData);
    }

    public interface IVimListener
    {
        void OnVimError(VimErrorEvent vimErrorEvent);
    }

    public interface IVimApiListener
    {
        void OnConnectionChangedEvent(ConnectionChangedEvent connectionChangedEvent);
        void OnCommunicationErrorEvent(CommunicationErrorEvent communicationErrorEvent);
        void OnCardEvent(CardEvent cardEvent);
        void OnTerminalMaintenanceEvent(MaintenanceEvent maintenanceEvent);
        void OnBarcodeScanEvent(BarcodeScanEvent barcodeScanEvent);
        void OnAccountSearchEvent(AccountSearchEvent accountSearchEvent);
    }

    /// <summary>What every request's listener is; the terminal asks it for input, display and print
    /// where it implements those listeners too.</summary>
    public interface IResultListener
    {
    }

    public interface ITransactionResultListener : IResultListener
    {
        void OnSuccess(TransactionResult result);
        void OnFailure(TransactionFailureResult result);
    }

    public interface IAdminResultListener : IResultListener
    {
        void OnSuccess(AdminResult result);
        void OnFailure(AdminFailureResult result);
    }

    public interface ILoginResultListener : IResultListener
    {
        void OnSuccess(LoginResult result);
        void OnFailure(LoginFailureResult result);
    }

    public interface IReconciliationResultListener : IResultListener
    {
        void OnSuccess(ReconciliationResult result);
        void OnFailure(ReconciliationFailureResult result);
    }

    public interface IBalanceInquiryResultListener : IResultListener
    {
        void OnSuccess(BalanceInquiryResult result);
        void OnFailure(BalanceInquiryFailureResult result);
    }

    public interface IInputRequestListener
    {
        void OnInputRequest(InputRequestData requestData, IInputReceiver inputReceiver);
        void OnInputRequestAborted(InputRequestAbortedData requestAbortedData);
    }

    public interface IDisplayRequestListener
    {
        void OnDisplayRequest(DisplayRequestData requestData);
    }

    public interface IPrintRequestListener
    {
        void OnPrintRequest(PrintRequestData requestData, IPrintReceiver printReceiver);
    }

    public interface ITimeoutListener
    {
        void OnTimeout(TimeoutReason reason);
    }
}
