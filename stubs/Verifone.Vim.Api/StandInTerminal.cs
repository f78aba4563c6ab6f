/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: one VIM with one terminal,
 * which answers every request from what it is asked and what it did before, and appends a line for
 * each request and each result to vim.log in the config's LogLocation. Its callbacks run on the
 * caller's thread, except an input request's timeout. Tests and tries reach the terminal of the VIM
 * last created through Last, to make it do what a device does on its own, and set its behaviour
 * through the static settings, which hold before the terminal exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.PaymentInstrumentData;
using Verifone.Vim.Api.Common.Receipt;
using Verifone.Vim.Api.Common.SignatureCapture;
using Verifone.Vim.Api.Common.TransactionTotals;
using Verifone.Vim.Api.Configuration;
using Verifone.Vim.Api.DeviceRequests.Display;
using Verifone.Vim.Api.DeviceRequests.Input;
using Verifone.Vim.Api.DeviceRequests.Print;
using Verifone.Vim.Api.Events;
using Verifone.Vim.Api.Listeners;
using Verifone.Vim.Api.Parameters;
using Verifone.Vim.Api.Results;

namespace Verifone.Vim.Api
{
    public class StandInTerminal : IVim, ITerminal, IVimApi
    {
        public const string Id = "70000001";
        public const string SerialNumber = "SI-70000001";

        /// <summary>A purchase of this amount or more asks for the customer's signature.</summary>
        public static decimal SignatureLimit { get; set; } = 100m;

        public static int InputTimeoutInSeconds { get; set; } = 60;

        /// <summary>The card's balance before this terminal's purchases, refunds and reversals.</summary>
        public static decimal StartingBalance { get; set; } = 1000m;

        public static bool RefuseLogins { get; set; }

        public static StandInTerminal Last { get; private set; }

        private static readonly object LogLock = new object();

        private readonly VimConfig _config;
        private readonly List<IVimListener> _vimListeners = new List<IVimListener>();
        private readonly List<Booking> _journal = new List<Booking>();
        private ITerminalConnectListener _connectListener;
        private IVimApiListener _apiListener;
        private InputReceiver _pending;
        private bool _loggedIn;
        private int _batch = 1;
        private int _services;
        private string _lastAcquirerTransactionId = "500000";

        internal StandInTerminal(VimConfig config)
        {
            _config = config;
            Last = this;
        }

        public void SetTerminalConnectListener(ITerminalConnectListener terminalConnectListener)
        {
            _connectListener = terminalConnectListener;
        }

        public void AddVimListener(IVimListener vimListener)
        {
            _vimListeners.Add(vimListener);
        }

        /// <summary>The terminal connects; once accepted, it is ready.</summary>
        public void Initialise()
        {
            Log("Initialise");
            _connectListener.OnTerminalConnect(new TerminalConnectEvent(new TerminalInformation { SerialNumber = SerialNumber },
                () => _connectListener.OnTerminalReady(new TerminalReadyEvent { Terminal = this })));
        }

        public IVimApi GetVimApi(IVimApiListener vimApiListener)
        {
            _apiListener = vimApiListener;
            return this;
        }

        #region What the device does on its own

        public void ScanBarcode(string type, string value)
        {
            _apiListener.OnBarcodeScanEvent(new BarcodeScanEvent { TerminalId = Id, Barcode = new Barcode { Type = type, Value = value } });
        }

        public void SearchAccount(string searchString)
        {
            _apiListener.OnAccountSearchEvent(new AccountSearchEvent { TerminalId = Id, AccountSearchCriteria = new AccountSearchCriteria { AccountIdSearchString = searchString } });
        }

        public void ReportMaintenance(string type, string details)
        {
            _apiListener.OnTerminalMaintenanceEvent(new MaintenanceEvent { TerminalId = Id, Type = type, Details = details });
        }

        public void ReportCommunicationError(string type, string details)
        {
            _apiListener.OnCommunicationErrorEvent(new CommunicationErrorEvent { TerminalId = Id, Type = type, Details = details });
        }

        /// <summary>The connection drops, which ends the register's login.</summary>
        public void Disconnect()
        {
            _loggedIn = false;
            _apiListener.OnConnectionChangedEvent(new ConnectionChangedEvent { TerminalId = Id, Type = ConnectionChangedEventType.Disconnected });
        }

        public void Reconnect()
        {
            _apiListener.OnConnectionChangedEvent(new ConnectionChangedEvent { TerminalId = Id, Type = ConnectionChangedEventType.Connected });
        }

        public void RaiseVimError(string message)
        {
            foreach (var listener in _vimListeners)
            {
                listener.OnVimError(new VimErrorEvent { ErrorMessage = message });
            }
        }

        #endregion

        #region Requests

        public void Login(LoginParameters parameters, ILoginResultListener listener)
        {
            Log("Login " + parameters.EcrId + " " + parameters.SoftwareName + " " + parameters.SoftwareVersion);
            _loggedIn = !string.IsNullOrEmpty(parameters.EcrId) && !RefuseLogins;
            if (string.IsNullOrEmpty(parameters.EcrId))
            {
                Fail(parameters, new LoginFailureResult(), listener.OnFailure, FailureErrorType.InvalidRequest, "No ECR id");
            }
            else if (RefuseLogins)
            {
                Fail(parameters, new LoginFailureResult(), listener.OnFailure, FailureErrorType.Refused, "The terminal refuses logins");
            }
            else
            {
                Report(parameters, new LoginResult
                {
                    TerminalSerialNumber = SerialNumber,
                    Timestamp = DateTime.Now,
                    TerminalSoftwareManufacturer = "Stand-in",
                    TerminalSoftwareName = nameof(StandInTerminal),
                    TerminalSoftwareVersion = typeof(StandInTerminal).Assembly.GetName().Version.ToString(),
                    TerminalSoftwareCertificationCode = "UNCERTIFIED",
                    TerminalEnvironment = TerminalEnvironmentType.Test,
                    TerminalCapabilities = new List<TerminalCapabilitiesType> { TerminalCapabilitiesType.CardReader, TerminalCapabilitiesType.PinEntry },
                    TerminalGlobalStatus = _pending == null ? TerminalGlobalStatusType.Ok : TerminalGlobalStatusType.Busy
                }, listener.OnSuccess);
            }
        }

        public void StartTransaction(TransactionParameters parameters, ITransactionResultListener listener)
        {
            var serviceId = NextServiceId();
            var failure = new TransactionFailureResult { TransactionType = parameters.TransactionType, EcrTransactionId = parameters.EcrTransactionId, ServiceId = serviceId };
            Action<FailureErrorType, string> fail = (error, reason) => Fail(parameters, failure, listener.OnFailure, error, reason);
            if (!Admit(string.Format(CultureInfo.InvariantCulture, "{0} {1} ECR transaction {2} terminal transaction {3}",
                parameters.TransactionType, parameters.Amount, parameters.EcrTransactionId?.Id, parameters.TerminalTransactionId?.Id), parameters, failure, listener.OnFailure))
            {
                return;
            }

            if (parameters.TransactionType == TransactionType.REVERSAL)
            {
                Reverse(parameters, listener, serviceId, fail);
                return;
            }

            if (parameters.Amount <= 0)
            {
                fail(FailureErrorType.InvalidRequest, "The amount must be over zero");
                return;
            }

            _apiListener.OnCardEvent(new CardEvent { TerminalId = Id, Type = CardEventType.CardInserted });
            var text = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00}", parameters.TransactionType, parameters.Currency ?? _config.DefaultCurrency, parameters.Amount);
            (listener as IDisplayRequestListener)?.OnDisplayRequest(new DisplayRequestData
            {
                EcrId = parameters.EcrId,
                TerminalId = Id,
                DisplayOutput = new List<DisplayOutput> { Display(DeviceType.Cashier, text), Display(DeviceType.Customer, text) }
            });

            if (parameters.TransactionType == TransactionType.REFUND)
            {
                AskInput(parameters, listener, InputRequestType.Text, "Merchant password", 4, 8, fail, answer =>
                {
                    var password = answer as string;
                    if (password == null)
                    {
                        fail(FailureErrorType.Cancelled, "The merchant password was not given");
                    }
                    else if (password.Length < 4 || password.Length > 8)
                    {
                        fail(FailureErrorType.Refused, "The merchant password must have 4 to 8 characters");
                    }
                    else
                    {
                        Approve(parameters, listener, serviceId, AuthenticationMethodType.Pin);
                    }
                });
            }
            else if (parameters.Amount >= SignatureLimit)
            {
                AskInput(parameters, listener, InputRequestType.Signature, "Customer signature", null, null, fail, signature =>
                {
                    if (!(signature is Signature))
                    {
                        fail(FailureErrorType.Declined, "No signature");
                        return;
                    }

                    AskInput(parameters, listener, InputRequestType.Confirmation, "Does the signature match the card?", null, null, fail, confirmation =>
                    {
                        if ((confirmation as ConfirmType?) == ConfirmType.ConfirmationOk)
                        {
                            Approve(parameters, listener, serviceId, AuthenticationMethodType.Signature);
                        }
                        else
                        {
                            fail(FailureErrorType.Declined, "The signature was not confirmed");
                        }
                    });
                });
            }
            else
            {
                Approve(parameters, listener, serviceId, AuthenticationMethodType.Pin);
            }
        }

        /// <summary>Abandons the request that waits for the register's input; else does nothing.</summary>
        public void Abort(AbortParameters parameters)
        {
            Log("Abort " + parameters.EcrId);
            _pending?.Abandon(FailureErrorType.Aborted);
        }

        /// <summary>Totals the open batch per payment instrument, card brand and currency; the daily
        /// reconciliation then closes it.</summary>
        public void StartReconciliation(ReconciliationParameters parameters, IReconciliationResultListener listener)
        {
            if (!Admit("Reconciliation " + parameters.ReconciliationType, parameters,
                new ReconciliationFailureResult { ReconciliationType = parameters.ReconciliationType }, listener.OnFailure))
            {
                return;
            }

            var batch = _batch.ToString(CultureInfo.InvariantCulture);
            var totals = _journal.Where(b => b.Batch == _batch)
                .GroupBy(b => new { b.Instrument.PaymentInstrumentType, b.Instrument.CardData.PaymentBrand, b.Currency })
                .Select(g => new TransactionTotal
                {
                    PaymentInstrumentType = g.Key.PaymentInstrumentType,
                    CardBrand = g.Key.PaymentBrand,
                    PaymentCurrency = g.Key.Currency,
                    HostReconciliationId = batch,
                    PaymentTotals = g.GroupBy(b => b.Kind)
                        .Select(k => new PaymentTotal { TransactionTotalType = k.Key, TransactionCount = k.Count(), TransactionAmount = k.Sum(b => b.Amount) })
                        .ToList()
                })
                .ToList();
            if (parameters.ReconciliationType == ReconciliationType.ReconciliationDaily)
            {
                _batch++;
            }

            Report(parameters, new ReconciliationResult { ServiceId = NextServiceId(), ReconciliationType = parameters.ReconciliationType, TransactionTotals = totals }, listener.OnSuccess);
        }

        public void StartAdmin(AdminParameters parameters, IAdminResultListener listener)
        {
            if (Admit("Admin " + parameters.ServiceIdentification, parameters,
                new AdminFailureResult { ServiceIdentification = parameters.ServiceIdentification }, listener.OnFailure))
            {
                // In this stub the admin service is never carried out. A connection test or
                // last-receipt print is reported as a success at once, while a real terminal first
                // performs the service before it reports success.
                Report(parameters, new AdminResult { ServiceIdentification = parameters.ServiceIdentification }, listener.OnSuccess);
            }
        }

        /// <summary>The card's starting balance less purchases, plus refunds and reversals.</summary>
        public void StartBalanceInquiry(BalanceInquiryParameters parameters, IBalanceInquiryResultListener listener)
        {
            if (Admit("BalanceInquiry", parameters, new BalanceInquiryFailureResult(), listener.OnFailure))
            {
                // In this stub the balance is worked out locally from StartingBalance and this
                // terminal's own journal. Purchases count as minus and refunds and reversals as
                // plus: 1000 less a purchase of 30, plus a refund of 10, gives 980. A real
                // terminal gets the balance from the card's account instead.
                Report(parameters, new BalanceInquiryResult
                {
                    PaymentAccountStatus = new PaymentAccountStatus
                    {
                        CurrencyType = _config.DefaultCurrency,
                        CurrentBalance = StartingBalance + _journal.Sum(b => b.Kind == TransactionTotalType.Purchase ? -b.Amount : b.Amount),
                        PaymentInstrumentData = Card()
                    }
                }, listener.OnSuccess);
            }
        }

        #endregion

        #region Internals

        private void Reverse(TransactionParameters parameters, ITransactionResultListener listener, string serviceId, Action<FailureErrorType, string> fail)
        {
            var original = _journal.FirstOrDefault(b => b.Kind == TransactionTotalType.Purchase && !b.Reversed && parameters.TerminalId == Id
                && b.TerminalTransactionId.Id == parameters.TerminalTransactionId?.Id && b.Amount == parameters.Amount);
            if (original == null)
            {
                fail(FailureErrorType.NotFound, "No purchase of this terminal with that id and amount is left to reverse");
                return;
            }

            original.Reversed = true;
            var reversal = Book(TransactionTotalType.Reversal, parameters.Amount, original.Currency);
            var result = ResultOf(parameters, serviceId, reversal, null);
            result.OriginalAcquirerTransactionId = original.AcquirerTransactionId;
            Report(parameters, result, listener.OnSuccess);
        }

        /// <summary>Books an approved purchase or refund, then asks the register to print the
        /// customer receipt, which names any cashback; the result carries the receipts that the
        /// register did not print.</summary>
        private void Approve(TransactionParameters parameters, ITransactionResultListener listener, string serviceId, AuthenticationMethodType method)
        {
            var currency = parameters.Currency ?? _config.DefaultCurrency;
            var booking = Book(parameters.TransactionType == TransactionType.REFUND ? TransactionTotalType.Refund : TransactionTotalType.Purchase, parameters.Amount, currency);
            var cashback = parameters.CashbackAmount > 0 ? string.Format(CultureInfo.InvariantCulture, "\nCashback {0} {1:0.00}", currency, parameters.CashbackAmount) : "";
            var text = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00}{5}\nCard {3}\nTransaction {4}",
                parameters.TransactionType, currency, parameters.Amount, booking.Instrument.CardData.MaskedPan, booking.TerminalTransactionId.Id, cashback);
            var signatureRequired = method == AuthenticationMethodType.Signature;
            var customerReceipt = NewReceipt(DocumentType.CustomerReceipt, text, signatureRequired);
            var cashierReceipt = NewReceipt(DocumentType.CashierReceipt, text, signatureRequired);
            Action<bool> finish = printed =>
            {
                var result = ResultOf(parameters, serviceId, booking, method);
                result.Receipts = printed ? new List<Receipt> { cashierReceipt } : new List<Receipt> { customerReceipt, cashierReceipt };
                Report(parameters, result, listener.OnSuccess);
            };

            var printer = listener as IPrintRequestListener;
            if (printer == null)
            {
                finish(false);
                return;
            }

            printer.OnPrintRequest(new PrintRequestData
            {
                EcrId = parameters.EcrId,
                TerminalId = Id,
                DocumentType = DocumentType.CustomerReceipt,
                IntegratedPrint = false,
                SignatureRequired = signatureRequired,
                Content = new PrintContent { Format = PrintFormatType.Text, Text = new OutputText { PlainText = text } }
            }, new PrintReceiver(finish));
        }

        private Booking Book(TransactionTotalType kind, decimal amount, CurrencyType currency)
        {
            var booking = new Booking
            {
                Kind = kind,
                Amount = amount,
                Currency = currency,
                Batch = _batch,
                Instrument = Card(),
                TerminalTransactionId = TransactionId.CreateNext(_journal.LastOrDefault()?.TerminalTransactionId.Id ?? ""),
                AcquirerTransactionId = TransactionId.CreateNext(_lastAcquirerTransactionId)
            };
            _lastAcquirerTransactionId = booking.AcquirerTransactionId.Id;
            _journal.Add(booking);
            return booking;
        }

        private TransactionResult ResultOf(TransactionParameters parameters, string serviceId, Booking booking, AuthenticationMethodType? method)
        {
            return new TransactionResult
            {
                TransactionType = parameters.TransactionType,
                EcrTransactionId = parameters.EcrTransactionId,
                TerminalTransactionId = booking.TerminalTransactionId,
                AcquirerTransactionId = booking.AcquirerTransactionId,
                TerminalReconciliationId = booking.Batch.ToString(CultureInfo.InvariantCulture),
                ServiceId = serviceId,
                AuthorizedAmount = booking.Amount,
                TipAmount = 0m,
                Online = true,
                AuthenticationMethod = method,
                PaymentInstrumentData = booking.Instrument
            };
        }

        private void AskInput(TransactionParameters parameters, ITransactionResultListener listener, InputRequestType type, string prompt,
            int? minLength, int? maxLength, Action<FailureErrorType, string> fail, Action<object> onAnswer)
        {
            var request = new InputRequestData
            {
                EcrId = parameters.EcrId,
                TerminalId = Id,
                InputType = type,
                DeviceType = DeviceType.Cashier,
                DisplayOutput = Display(DeviceType.Cashier, prompt),
                TimeoutInSeconds = InputTimeoutInSeconds,
                MinLength = minLength,
                MaxLength = maxLength,
                DefaultInputString = ""
            };
            var receiver = new InputReceiver(this, request, listener, fail, onAnswer);
            _pending = receiver;
            (listener as IInputRequestListener)?.OnInputRequest(request, receiver);
        }

        /// <summary>Logs a request and, unless the register has logged in, fails it.</summary>
        private bool Admit<TFailure>(string request, RequestParameters parameters, TFailure failure, Action<TFailure> deliver)
            where TFailure : FailureResult
        {
            Log(request + " " + parameters.EcrId);
            if (!_loggedIn)
            {
                Fail(parameters, failure, deliver, FailureErrorType.NotLoggedIn, "The register has not logged in");
            }

            return _loggedIn;
        }

        private void Fail<TFailure>(RequestParameters parameters, TFailure failure, Action<TFailure> deliver, FailureErrorType error, string reason)
            where TFailure : FailureResult
        {
            failure.Error = error;
            failure.AdditionalReason = reason;
            Report(parameters, failure, deliver);
        }

        private void Report<TResult>(RequestParameters parameters, TResult result, Action<TResult> deliver)
            where TResult : Result
        {
            result.EcrId = parameters.EcrId;
            result.TerminalId = Id;
            var failure = result as FailureResult;
            Log(typeof(TResult).Name + " " + parameters.EcrId + (failure == null ? "" : " " + failure.Error + ": " + failure.AdditionalReason));
            deliver(result);
        }

        private void Log(string line)
        {
            lock (LogLock)
            {
                File.AppendAllText(Path.Combine(_config.LogLocation, "vim.log"), DateTime.Now.ToString("O") + " " + line + Environment.NewLine);
            }
        }

        private string NextServiceId()
        {
            return Interlocked.Increment(ref _services).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The one card that this terminal reads.</summary>
        private static PaymentInstrumentData Card()
        {
            // This stub always reports the same fixed card, whatever card is presented. A real
            // terminal reports the card it actually read, so every booking and balance answer here
            // carries these same card details.
            return new PaymentInstrumentData
            {
                PaymentInstrumentType = PaymentInstrumentType.Card,
                CardData = new CardData { CardCountryCode = 246, EntryMode = EntryModeType.Chip, MaskedPan = "476173******0119", PaymentBrand = "VISA" }
            };
        }

        private static DisplayOutput Display(DeviceType deviceType, string text)
        {
            return new DisplayOutput { DeviceType = deviceType, Content = new DisplayContent { Text = new OutputText { PlainText = text } } };
        }

        private static Receipt NewReceipt(DocumentType documentType, string text, bool signatureRequired)
        {
            return new Receipt
            {
                DocumentType = documentType,
                Content = new ReceiptContent { Format = ReceiptFormatType.Text, Text = new OutputText { PlainText = text } },
                IntegratedPrint = false,
                SignatureRequired = signatureRequired
            };
        }

        private class Booking
        {
            public TransactionTotalType Kind;
            public decimal Amount;
            public CurrencyType Currency;
            public int Batch;
            public bool Reversed;
            public PaymentInstrumentData Instrument;
            public TransactionId TerminalTransactionId;
            public TransactionId AcquirerTransactionId;
        }

        /// <summary>Takes the register's one answer to an input request, unless the request was
        /// abandoned first: aborted by the register, or left unanswered for its timeout.</summary>
        private class InputReceiver : IInputReceiver
        {
            private readonly StandInTerminal _terminal;
            private readonly InputRequestData _request;
            private readonly object _listener;
            private readonly Action<FailureErrorType, string> _fail;
            private readonly Action<object> _onAnswer;
            private readonly Timer _timer;
            private int _done;

            internal InputReceiver(StandInTerminal terminal, InputRequestData request, object listener, Action<FailureErrorType, string> fail, Action<object> onAnswer)
            {
                _terminal = terminal;
                _request = request;
                _listener = listener;
                _fail = fail;
                _onAnswer = onAnswer;
                _timer = new Timer(_ => Abandon(FailureErrorType.TimedOut), null, request.TimeoutInSeconds.Value * 1000, Timeout.Infinite);
            }

            public void InputText(string text) { Answer(text); }

            public void InputCancel() { Answer(null); }

            public void InputConfirmation(ConfirmType confirmation) { Answer(confirmation); }

            public void InputSignature(Signature signature) { Answer(signature); }

            internal void Abandon(FailureErrorType error)
            {
                if (!Close())
                {
                    return;
                }

                if (error == FailureErrorType.TimedOut)
                {
                    (_listener as ITimeoutListener)?.OnTimeout(new TimeoutReason { EcrId = _request.EcrId, TerminalId = _request.TerminalId });
                }

                (_listener as IInputRequestListener)?.OnInputRequestAborted(new InputRequestAbortedData { EcrId = _request.EcrId, TerminalId = _request.TerminalId });
                _fail(error, error == FailureErrorType.TimedOut ? "No input within " + _request.TimeoutInSeconds + " seconds" : "Aborted by the register");
            }

            private void Answer(object answer)
            {
                if (Close())
                {
                    _onAnswer(answer);
                }
            }

            /// <summary>True for the first caller only, which then owns the outcome.</summary>
            private bool Close()
            {
                if (Interlocked.Exchange(ref _done, 1) == 1)
                {
                    return false;
                }

                _timer?.Dispose();
                Interlocked.CompareExchange(ref _terminal._pending, null, this);
                return true;
            }
        }

        private class PrintReceiver : IPrintReceiver
        {
            private Action<bool> _finish;

            internal PrintReceiver(Action<bool> finish)
            {
                _finish = finish;
            }

            public void PrintSuccess() { Finish(true); }

            public void PrintFailure() { Finish(false); }

            private void Finish(bool printed)
            {
                var finish = Interlocked.Exchange(ref _finish, null);
                finish?.Invoke(printed);
            }
        }

        #endregion
    }
}
