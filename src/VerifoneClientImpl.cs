/*
 * Connects the host point-of-sale to a Verifone terminal through the Vim API. Initialize builds
 * the Vim instance and registers this object. The library then calls OnTerminalConnect and
 * OnTerminalReady, which gets the IVimApi and logs in. Each request method builds parameters with
 * the shared ECR id and passes this object as the listener, so outcomes return through the
 * explicit listener implementations below. Every callback is wrapped in an args object and raised
 * on the owning VerifoneClient. Request methods catch their own exceptions and report them through
 * InvokeError instead of throwing.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using global::Verifone.Vim.Api;
    using global::Verifone.Vim.Api.Common;
    using global::Verifone.Vim.Api.Configuration;
    using global::Verifone.Vim.Api.Events;
    using global::Verifone.Vim.Api.Listeners;
    using global::Verifone.Vim.Api.Parameters;
    using global::Verifone.Vim.Api.Results;
    /// <summary>
    /// Implements every listener interface the Vim API calls back on, so one instance receives
    /// connect, device-request, timeout and result callbacks for all operations it starts.
    /// </summary>
    class VerifoneClientImpl : ITerminalConnectListener, IVimListener, IVimApiListener, ITransactionResultListener, IInputRequestListener, IDisplayRequestListener, IPrintRequestListener, ITimeoutListener, IResultListener, IAdminResultListener, ILoginResultListener, IReconciliationResultListener, IBalanceInquiryResultListener
    {
        /// <summary>
        /// Owner whose Invoke methods raise the events the host sees; every callback and every
        /// caught exception ends up here.
        /// </summary>
        private readonly VerifoneClient _client;
        private IVim _vim;
        /// <summary>
        /// Stays null until OnTerminalReady, so any request other than Abort made before then
        /// throws NullReferenceException inside its try and is reported as an error.
        /// </summary>
        private IVimApi _vimApi;
        /// <summary>
        /// Last ECR-side id issued; purchase, cashback purchase and refund each derive the next id
        /// from it, so one sequence runs across all three.
        /// </summary>
        private TransactionId _lastEcrTransactionId;
        /// <summary>
        /// Terminal transaction id and terminal id of the last successful PURCHASE only;
        /// ReverseLastTransaction reads them, and they stay until the next purchase succeeds.
        /// </summary>
        private TransactionId _lastTerminalTransactionId;
        private string _lastTerminalId;
        /// <summary>
        /// Department and ECR numbers joined by an underscore, e.g. 12 and 3 give "12_3"; it is
        /// sent with login and with every request.
        /// </summary>
        private string _ecrId;

        internal VerifoneClientImpl(VerifoneClient client)
        {
            _client = client;
        }
        public void Initialize(string departmentNumber, string ecrNumber)
        {
            try
            {
                // Logs go to a VerifoneLog folder under the current working directory, which is
                // created the first time it is missing.
                string logLocation = Path.Combine(Directory.GetCurrentDirectory(), "VerifoneLog");
                if (!Directory.Exists(logLocation))
                {
                    Directory.CreateDirectory(logLocation);
                }

                // Euro is the default currency here, and purchase and refund also set it
                // explicitly on each request.
                _vim = VimFactory.CreateVim(
                    new VimConfig.Builder().LogLocation(logLocation).DefaultCurrency(CurrencyType.EUR).Build());

                // Listeners are attached before Initialise is called, so this instance is in place
                // for any connect or error callback that start-up produces.
                _vim.SetTerminalConnectListener(this);
                _vim.AddVimListener(this);

                // Set before Initialise so the id is ready for the Login that follows terminal
                // readiness and for every request builder.
                _ecrId = departmentNumber + "_" + ecrNumber;

                _vim.Initialise();
            }
            catch (Exception ex)
            {
                // Any failure, including creating the log folder, only raises an error event;
                // nothing is retried.
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Could not initialze verifone: "+ex.Message });
            }
        }

        #region Internals
        /// <summary>
        /// Runs from OnTerminalReady and again on every Connected change. It identifies this ECR to
        /// the terminal and declares what the ECR can handle, such as input, printing, display and
        /// signature.
        /// </summary>
        private void Login()
        {
            try
            {
                // The software version is the executing assembly's version, read from its file on
                // disk.
                var assemblyVersionForCertificate = AssemblyName.GetAssemblyName(Assembly.GetExecutingAssembly().Location).Version;
                // Takes the up, non-loopback interface whose name sorts last, so the serial holds
                // while the set of active interfaces stays the same; if none qualifies, First
                // throws and the catch reports a login error.
                var mac = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(ni => ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback).OrderByDescending(ni => ni.Name)
                    .First().GetPhysicalAddress();
                // The MAC's hexadecimal text, without separators, is appended to a fixed prefix to
                // form the ECR serial.
                var serial = "ObmelorPos-"+mac.ToString();

                var loginParameters = new LoginParameters.Builder()
                    .EcrId(this._ecrId)
                    .EcrLanguage(LanguageType.EN)
                    .SoftwareManufacturer("Dorterix AS")
                    .SoftwareName("ObmelorPOS")
                    .SoftwareVersion(assemblyVersionForCertificate.ToString())
                    .EcrSerial(serial)
                    .AddEcrCapability(EcrCapabilitiesType.InputCapture)
                    .AddEcrCapability(EcrCapabilitiesType.BarcodeScanCapture)
                    .AddEcrCapability(EcrCapabilitiesType.PushAmount)
                    .AddEcrCapability(EcrCapabilitiesType.Print)
                    .AddEcrCapability(EcrCapabilitiesType.Display)
                    .AddEcrCapability(EcrCapabilitiesType.Signature)
                    .AddEcrCapability(EcrCapabilitiesType.TerminalSettlement)
                    .AddEcrCapability(EcrCapabilitiesType.AccountSearch)
                    .Build();

                // OnLoginStart is raised before the call; the outcome arrives later through
                // ILoginResultListener.
                _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnLoginStart" });
                _vimApi.Login(loginParameters, this);
            }
            catch (Exception ex)
            {
               // Unlike the other handlers, this message also carries ex.ToString(), which
               // includes the stack trace.
               _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during login: "+ex.Message + ", " + ex.ToString() });
            }
        }

        public void Purchase(decimal amount)
        {
            try
            {
                // Advances the shared ECR transaction id before building the request; before any
                // transaction there is no previous id, so an empty string is passed instead.
                _lastEcrTransactionId = TransactionId.CreateNext(_lastEcrTransactionId?.Id ?? "");
                var transactionParameters = new TransactionParameters.PurchaseBuilder()
                    .EcrId(_ecrId)
                    .EcrTransactionId(_lastEcrTransactionId)
                    .Amount(amount)
                    .Currency(CurrencyType.EUR).Build();

                // Returns once the request is started. The result arrives through
                // ITransactionResultListener, and terminal prompts arrive through the input,
                // display and print listeners.
                _vimApi.StartTransaction(transactionParameters, this);
            }
            catch (Exception ex)
            {
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during purchase, " + ex.Message });
            }
        }

        public void PurchaseWithCashback(decimal amount, decimal cashback)
        {
            try
            {
                _lastEcrTransactionId = TransactionId.CreateNext(_lastEcrTransactionId?.Id ?? "");
                // The terminal receives the total to charge: amount 50 with cashback 20 gives
                // Amount 70 and CashbackAmount 20, so amount is the goods value only.
                var transactionParameters = new TransactionParameters.PurchaseBuilder()
                    .EcrId(_ecrId)
                    .EcrTransactionId(_lastEcrTransactionId)
                    .Amount(amount + cashback)
                    .CashbackAmount(cashback)
                    .Currency(CurrencyType.EUR).Build();

                _vimApi.StartTransaction(transactionParameters, this);
            }
            catch (Exception ex)
            {
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during purchase with cashback, " + ex.Message });
            }
        }

        public void Refund(decimal amount)
        {
            try
            {
                // Refunds also take the next ECR id, but a successful refund does not change the
                // reversal state, which only PURCHASE results set.
                _lastEcrTransactionId = TransactionId.CreateNext(_lastEcrTransactionId?.Id ?? "");
                var transactionParameters = new TransactionParameters.RefundBuilder()
                    .EcrId(_ecrId)
                    .EcrTransactionId(_lastEcrTransactionId)
                    .Amount(amount)
                    .Currency(CurrencyType.EUR).Build();

                _vimApi.StartTransaction(transactionParameters, this);
            }
            catch (Exception ex)
            {
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during refund, " + ex.Message });
            }
        }
        /// <summary>
        /// Reverses the last purchase that succeeded on this instance, using the ids stored in
        /// ITransactionResultListener.OnSuccess; amount is passed through unchanged, and no ECR
        /// transaction id or currency is set.
        /// </summary>
        public void ReverseLastTransaction(decimal amount)
        {
            try
            {
                // Without a recorded purchase, this throw is caught below and reported with error
                // type Exception.
                if(_lastTerminalTransactionId == null)
                {
                    throw new Exception("No last transaction");
                }
                if(_lastTerminalId == null)
                {
                    throw new Exception("No last terminal id");
                }
                var transactionParameters = new TransactionParameters.ReversalBuilder()
                    .EcrId(_ecrId)
                    .Amount(amount)
                    .TerminalId(_lastTerminalId)
                    .TerminalTransactionId(_lastTerminalTransactionId)
                    .Build();

                _vimApi.StartTransaction(transactionParameters, this);
            }
            catch (Exception ex)
            {
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during reverse, " + ex.Message });
            }
        }

        /// <summary>
        /// Has no try block: with no _vimApi yet it does nothing, but an exception from Abort
        /// itself reaches the caller.
        /// </summary>
        public void Abort()
        {
            if (_vimApi != null)
            {
                var parameters = new AbortParameters.Builder()
                    .EcrId(_ecrId)
                    .Build();
                _vimApi.Abort(parameters);
            }
        }

        public void Reconciliation(ReconciliationType reconciliationType)
        {
            try
            {
                var parameters = new ReconciliationParameters.Builder()
                    .EcrId(_ecrId)
                    .ReconciliationType(reconciliationType)
                    .Build();
                // The caller's reconciliation type is passed through; the result comes back
                // through IReconciliationResultListener.
                _vimApi.StartReconciliation(parameters, this);
            }
            catch (Exception ex)
            {
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during reconciliation, " + ex.Message });
            }
        }

        public void Admin(ServiceIdentificationType serviceIdentification)
        {
            try
            {
                var parameters = new AdminParameters.Builder()
                    .EcrId(_ecrId)
                    .ServiceIdentification(serviceIdentification)
                    .Build();
                _vimApi.StartAdmin(parameters, this);
            }
            catch (Exception ex)
            {
                // The service identification is put into the error text so the host can tell which
                // admin call failed.
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during Admin("+ serviceIdentification.ToString() + "), " + ex.Message });
            }
        }

        public void BalanceInquiry()
        {
            try
            {
                var parameters = new BalanceInquiryParameters.Builder()
                    .EcrId(_ecrId)
                    .Build();

                // The balance answer arrives through IBalanceInquiryResultListener.
                _vimApi.StartBalanceInquiry(parameters, this);

            }
            catch (Exception ex)
            {
                _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = ex.GetType().Name, ErrorMessage = "Error during BalanceInquiry, " + ex.Message });
            }
        }
        #endregion
        #region Listeners

        public void OnTerminalConnect(
            TerminalConnectEvent terminalConnectData)
        {
            // The terminal serial is only reported here; the next line accepts every connecting
            // terminal without checking it.
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnTermianlConnect", AdditionalMessage = "Terminal Serial: " + terminalConnectData.TerminalInformation.SerialNumber });
            terminalConnectData.AcceptTerminal();
        }

        public void OnTerminalReady(
            TerminalReadyEvent terminalReadyData)
        {
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnTerminalReady" });
            var terminal = terminalReadyData.Terminal;
            // This instance is passed in again as the IVimApi listener, and Login then runs
            // directly on this callback.
            _vimApi = terminal.GetVimApi(this);
            Login();
        }

        public void OnVimError(
            VimErrorEvent Event)
        {
            _client.InvokeError(new VerifoneErrorEventArgs() { ErrorType = "VimError", ErrorMessage = Event.ErrorMessage });
        }

        void IVimApiListener.OnConnectionChangedEvent(ConnectionChangedEvent connectionChangedEvent)
        {
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnConnectionChanged", AdditionalMessage = $"Terminal {connectionChangedEvent.TerminalId}: {connectionChangedEvent.Type}" });
            // Login is repeated on every Connected change so the session is set up again after a
            // reconnect; other change types are only reported.
            if (connectionChangedEvent.Type == ConnectionChangedEventType.Connected)
            {
                Login();
            }
        }

        void IVimApiListener.OnCommunicationErrorEvent(CommunicationErrorEvent communicationErrorEvent)
        {
            // Communication errors are raised as ordinary events, not through InvokeError.
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnCommunicationError", AdditionalMessage = $"Terminal {communicationErrorEvent.TerminalId}: {communicationErrorEvent.Type}, {communicationErrorEvent.Details}"});
        }

        void IVimApiListener.OnCardEvent(CardEvent cardEvent)
        {
            // Card, maintenance, barcode and account search notifications below are likewise only
            // reported, with their details flattened into AdditionalMessage.
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnCardEvent", AdditionalMessage = $"Terminal {cardEvent.TerminalId}: {cardEvent.Type}" });
        }
        void IVimApiListener.OnTerminalMaintenanceEvent(MaintenanceEvent maintenanceEvent)
        {
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnTerminalMaintenanceEvent", AdditionalMessage = $"Terminal {maintenanceEvent.TerminalId}: {maintenanceEvent.Type}, {maintenanceEvent.Details}" });
        }

        void IVimApiListener.OnBarcodeScanEvent(BarcodeScanEvent barcodeScanEvent)
        {
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnTerminalBarcodeScanEvent", AdditionalMessage = $"Terminal {barcodeScanEvent.TerminalId}: {barcodeScanEvent.Barcode.Type} - {barcodeScanEvent.Barcode.Value}" });
        }

        void IVimApiListener.OnAccountSearchEvent(AccountSearchEvent accountSearchEvent)
        {
            // The search string is read null-safely, so missing criteria give a message ending in
            // "Terminal <id>: ".
            _client.InvokeEvent(new VerifoneEventArgs() { Event = "OnTerminalAccountSearchEvent", AdditionalMessage = "Terminal "+accountSearchEvent.TerminalId+": "+accountSearchEvent.AccountSearchCriteria?.AccountIdSearchString });
        }

        void IInputRequestListener.OnInputRequest(global::Verifone.Vim.Api.DeviceRequests.Input.InputRequestData requestData, global::Verifone.Vim.Api.DeviceRequests.Input.IInputReceiver inputReceiver)
        {
            // The input receiver goes into the args object, and the host answers the terminal
            // through its Send methods.
            _client.InvokeInputRequest(new VerifoneInputRequestArgs(requestData, inputReceiver));
        }
        void IInputRequestListener.OnInputRequestAborted(global::Verifone.Vim.Api.DeviceRequests.Input.InputRequestAbortedData requestAbortedData)
        {
            // Tells the host that a pending input prompt is no longer wanted.
            _client.InvokeInputRequestAborted(new VerifoneInputRequestAbortedArgs(requestAbortedData));
        }

        void IDisplayRequestListener.OnDisplayRequest(global::Verifone.Vim.Api.DeviceRequests.Display.DisplayRequestData requestData)
        {
            _client.InvokeDisplayRequest(new VerifoneDisplayRequestArgs(requestData));
        }

        void IPrintRequestListener.OnPrintRequest(global::Verifone.Vim.Api.DeviceRequests.Print.PrintRequestData requestData, global::Verifone.Vim.Api.DeviceRequests.Print.IPrintReceiver printReceiver)
        {
            // The print receiver is passed along with the request data so the host can answer the
            // print request.
            _client.InvokePrintRequest(new VerifonePrintRequestArgs(requestData, printReceiver));
        }

        void ITimeoutListener.OnTimeout(TimeoutReason reason)
        {
            // The timeout reason is forwarded unchanged in its own args type.
            _client.InvokeTimeout(new VerifoneTimeoutArgs(reason));
        }


        void ITransactionResultListener.OnSuccess(TransactionResult result)
        {
            // Only purchases update the reversal state, but the success event is raised for every
            // transaction type.
            if(result.TransactionType == TransactionType.PURCHASE)
            {
                _lastTerminalTransactionId = result.TerminalTransactionId;
                _lastTerminalId = result.TerminalId;
            }
            _client.InvokeTransactionSuccess(new VerifoneTransactionSuccessArgs(result));
        }

        void ITransactionResultListener.OnFailure(TransactionFailureResult result)
        {
            // Failures leave the stored reversal state as it was.
            _client.InvokeTransactionFailure(new VerifoneTransactionFailureArgs(result));
        }

        void IAdminResultListener.OnSuccess(AdminResult result)
        {
            _client.InvokeAdminSuccess(new VerifoneAdminSuccessArgs(result));
        }

        void IAdminResultListener.OnFailure(AdminFailureResult result)
        {
            _client.InvokeAdminFailure(new VerifoneAdminFailureArgs(result));
        }

        void ILoginResultListener.OnSuccess(LoginResult result)
        {
            // Login results come from the Login call made on readiness or reconnect.
            _client.InvokeLoginSuccess(new VerifoneLoginSuccessArgs(result));
        }

        void ILoginResultListener.OnFailure(LoginFailureResult result)
        {
            _client.InvokeLoginFailure(new VerifoneLoginFailureArgs(result));
        }

        void IReconciliationResultListener.OnSuccess(ReconciliationResult result)
        {
            // Reconciliation, admin and balance inquiry outcomes are wrapped and forwarded with no
            // local state change.
            _client.InvokeReconciliationSuccess(new VerifoneReconciliationSuccessArgs(result));
        }

        void IReconciliationResultListener.OnFailure(ReconciliationFailureResult result)
        {
            _client.InvokeReconciliationFailure(new VerifoneReconciliationFailureArgs(result));
        }

        void IBalanceInquiryResultListener.OnSuccess(BalanceInquiryResult result)
        {
            _client.InvokeBalanceInquirySuccess(new VerifoneBalanceInquirySuccessArgs(result));
        }

        void IBalanceInquiryResultListener.OnFailure(BalanceInquiryFailureResult result)
        {
            _client.InvokeBalanceInquiryFailure(new VerifoneBalanceInquiryFailureArgs(result));
        }
        #endregion
    }
}
