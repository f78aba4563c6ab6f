using System;
using System.IO;
using System.Linq;
using Verifone.Vim.Api;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.Receipt;
using Verifone.Vim.Api.Common.TransactionTotals;
using Verifone.Vim.Api.DeviceRequests.Input;
using Verifone.Vim.Api.DeviceRequests.Print;
using Xunit;

namespace ZenteRen.Verifone.Tests
{
    public class VerifoneClientTests
    {
        [Fact]
        public void InitializeConnectsAndLogsInAsDepartmentAndRegister()
        {
            var register = new Register();
            register.Client.Initialize("7", "3");

            // Initialize raises connect, ready and login start as generic terminal events, then
            // the dedicated login success event.
            Assert.Equal(new[] { "OnEvent OnTermianlConnect", "OnEvent OnTerminalReady", "OnEvent OnLoginStart", "OnLoginSuccess" }, register.Take());
            // The first recorded event is the connect event, and it carries the terminal's serial
            // number.
            Assert.Equal("Terminal Serial: " + StandInTerminal.SerialNumber, register.All<VerifoneEventArgs>().First().AdditionalMessage);
            var login = register.Last<VerifoneLoginSuccessArgs>();
            // The ECR id joins the department and the register with an underscore, so "7" and "3"
            // give "7_3".
            Assert.Equal("7_3", login.EcrId);
            Assert.Equal(StandInTerminal.Id, login.TerminalId);
            Assert.Equal(StandInTerminal.SerialNumber, login.TerminalSerialNumber);
            Assert.Equal(new[] { TerminalCapabilitiesType.CardReader, TerminalCapabilitiesType.PinEntry }, login.TerminalCapabilities);
            // The client writes its log to VerifoneLog/vim.log under the current directory.
            Assert.Contains("Login 7_3", File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "VerifoneLog", "vim.log")));
        }

        [Fact]
        public void AFailedInitializeReportsItsErrorAndLeavesRequestsToFailAndAbortToDoNothing()
        {
            // A file named VerifoneLog, placed in a fresh temporary folder, takes the place of the
            // log folder, so Initialize fails there.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "VerifoneLog"), "a file where the log folder goes");
            var previous = Directory.GetCurrentDirectory();
            // The Register is built before the directory changes. The finally block restores the
            // directory so later tests log to the usual place.
            var register = new Register();
            try
            {
                Directory.SetCurrentDirectory(folder);
                register.Client.Initialize("1", "2");
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }

            Assert.StartsWith("Could not initialze verifone: ", register.Last<VerifoneErrorEventArgs>().ErrorMessage);
            // Clears the pending names so the next Take shows only what Abort raised.
            register.Take();
            register.Client.Abort();
            Assert.Empty(register.Take());
            // After a failed Initialize, a purchase is reported through OnError rather than as a
            // transaction failure.
            register.Client.Purchase(10m);
            Assert.StartsWith("Error during purchase, ", register.Last<VerifoneErrorEventArgs>().ErrorMessage);
        }

        [Fact]
        public void PurchaseChargesTheCardAndReportsTheTransaction()
        {
            var register = new Register().LoggedIn();
            register.Client.Purchase(12.50m);

            // A 12.50 purchase is below the 100 signature limit and needs no input, so it goes
            // straight from card and display to print and success.
            Assert.Equal(new[] { "OnEvent OnCardEvent", "OnDisplayRequest", "OnPrintRequest", "OnTransactionSuccess" }, register.Take());
            var purchase = register.Last<VerifoneTransactionSuccessArgs>();
            Assert.Equal(TransactionType.PURCHASE, purchase.TransactionType);
            Assert.Equal(12.50m, purchase.AuthorizedAmount);
            Assert.Equal("1_2", purchase.EcrId);
            // This is the first transaction after login, so its ECR transaction id is "1".
            Assert.Equal("1", purchase.EcrTransactionId.Id);
            Assert.Equal(StandInTerminal.Id, purchase.TerminalId);
            Assert.NotNull(purchase.TerminalTransactionId.Id);
            Assert.NotEqual(purchase.TerminalTransactionId.Id, purchase.AcquirerTransactionId.Id);
            Assert.Equal(AuthenticationMethodType.Pin, purchase.AuthenticationMethod);
            Assert.Equal("476173******0119", purchase.PaymentInstrumentData.CardData.MaskedPan);
            Assert.Equal(EntryModeType.Chip, purchase.PaymentInstrumentData.CardData.EntryMode);
        }

        [Fact]
        public void PurchaseWithCashbackChargesBothAndEveryTransactionTakesTheNextEcrTransactionId()
        {
            var register = new Register().LoggedIn();
            // Answers the merchant password prompt of the refund later in this test.
            register.AnswerInput = input => input.SendInputResponse("1234");
            register.Client.Purchase(10m);
            register.Client.PurchaseWithCashback(20m, 5m);
            var cashback = register.Last<VerifoneTransactionSuccessArgs>();
            register.Client.Refund(1m);

            Assert.Equal(TransactionType.PURCHASE, cashback.TransactionType);
            // The authorized amount is the purchase plus the cashback: 20 + 5 = 25.
            Assert.Equal(25m, cashback.AuthorizedAmount);
            Assert.Equal("PURCHASE EUR 25.00\nCashback EUR 5.00\nCard 476173******0119\nTransaction 2", cashback.CashierReceipt.Text);
            // The purchase of 10 took id 1, so the cashback purchase takes 2 and the refund takes
            // 3.
            Assert.Equal("2", cashback.EcrTransactionId.Id);
            Assert.Equal("3", register.Last<VerifoneTransactionSuccessArgs>().EcrTransactionId.Id);
        }

        [Fact]
        public void RefundAsksForTheMerchantPasswordAndReturnsTheAmount()
        {
            var register = new Register().LoggedIn();
            register.AnswerInput = input => input.SendInputResponse("1234");
            register.Client.Refund(5m);

            // A refund adds an input request for the merchant password between the display and the
            // print.
            Assert.Equal(new[] { "OnEvent OnCardEvent", "OnDisplayRequest", "OnInputRequest", "OnPrintRequest", "OnTransactionSuccess" }, register.Take());
            var password = register.Last<VerifoneInputRequestArgs>();
            Assert.Equal(InputRequestType.Text, password.InputType);
            Assert.Equal(4, password.MinLength);
            Assert.Equal(8, password.MaxLength);
            var refund = register.Last<VerifoneTransactionSuccessArgs>();
            Assert.Equal(TransactionType.REFUND, refund.TransactionType);
            Assert.Equal(5m, refund.AuthorizedAmount);
        }

        [Fact]
        public void ReverseLastTransactionReversesTheLastPurchaseAndNeedsOne()
        {
            var register = new Register().LoggedIn();
            // Before any purchase, a reversal ends in an error instead of a transaction.
            register.Client.ReverseLastTransaction(12.50m);
            Assert.Equal("Error during reverse, No last transaction", register.Last<VerifoneErrorEventArgs>().ErrorMessage);

            register.AnswerInput = input => input.SendInputResponse("1234");
            register.Client.Purchase(12.50m);
            var purchase = register.Last<VerifoneTransactionSuccessArgs>();
            // A refund after the purchase does not change what is reversed: the reversal still
            // points at the purchase's acquirer id.
            register.Client.Refund(3m);
            register.Take();
            register.Client.ReverseLastTransaction(12.50m);

            // A reversal raises only its success event, with no card, display or print steps.
            Assert.Equal(new[] { "OnTransactionSuccess" }, register.Take());
            var reversal = register.Last<VerifoneTransactionSuccessArgs>();
            Assert.Equal(TransactionType.REVERSAL, reversal.TransactionType);
            Assert.Equal(12.50m, reversal.AuthorizedAmount);
            Assert.Equal(purchase.AcquirerTransactionId.Id, reversal.OriginalAcquirerTransactionId.Id);
        }

        [Fact]
        public void AbortAbandonsTheRequestWaitingForInput()
        {
            var register = new Register().LoggedIn();
            // The default AnswerInput leaves the password prompt open, so Refund returns while the
            // request still waits.
            register.Client.Refund(5m);
            register.Take();
            register.Client.Abort();

            // Abort withdraws the open input request first, then fails the transaction as aborted.
            Assert.Equal(new[] { "OnInputRequestAborted", "OnTransactionFailure" }, register.Take());
            Assert.Equal(FailureErrorType.Aborted, register.Last<VerifoneTransactionFailureArgs>().Error);
        }

        [Fact]
        public void ReconciliationTotalsTheBatchAndTheDailyOneClosesIt()
        {
            var register = new Register().LoggedIn();
            register.AnswerInput = input => input.SendInputResponse("1234");
            register.Client.Purchase(12.50m);
            register.Client.Purchase(30m);
            register.Client.Refund(5m);

            register.Client.Reconciliation(ReconciliationType.ReconciliationInterim);
            // The interim totals come before the daily close, so they still hold the whole batch.
            var interim = register.Last<VerifoneReconciliationSuccessArgs>().TransactionTotals.Single();
            register.Client.Reconciliation(ReconciliationType.ReconciliationDaily);
            var daily = register.Last<VerifoneReconciliationSuccessArgs>();
            // This interim runs after the daily close, and the test expects it to report no
            // totals.
            register.Client.Reconciliation(ReconciliationType.ReconciliationInterim);

            Assert.Equal(ReconciliationType.ReconciliationDaily, daily.ReconciliationType);
            var total = daily.TransactionTotals.Single();
            Assert.Equal(CurrencyType.EUR, total.PaymentCurrency);
            Assert.Equal("VISA", total.CardBrand);
            // Two purchases total 12.50 + 30 = 42.50; the single refund of 5 is totalled apart
            // from them.
            Assert.Equal(new[] { "Purchase 2 42.50", "Refund 1 5" }, total.PaymentTotals.Select(t => t.TransactionTotalType + " " + t.TransactionCount + " " + t.TransactionAmount));
            // Interim and daily carry the same number of payment totals, so the interim did not
            // clear the batch.
            Assert.Equal(total.PaymentTotals.Length, interim.PaymentTotals.Length);
            Assert.Empty(register.Last<VerifoneReconciliationSuccessArgs>().TransactionTotals);
        }

        [Fact]
        public void AdminEchoesTheService()
        {
            var register = new Register().LoggedIn();
            register.Client.Admin(ServiceIdentificationType.PrintLastReceipt);

            var admin = register.Last<VerifoneAdminSuccessArgs>();
            Assert.Equal("1_2", admin.EcrId);
            Assert.Equal(StandInTerminal.Id, admin.TerminalId);
            Assert.Equal(ServiceIdentificationType.PrintLastReceipt, admin.ServiceIdentification);
        }

        [Fact]
        public void BalanceInquiryGivesTheCardsBalanceAfterItsTransactions()
        {
            var register = new Register();
            // Set after constructing the Register, because the constructor resets the balance to
            // 1000.
            StandInTerminal.StartingBalance = 200m;
            register.LoggedIn();
            register.AnswerInput = input => input.SendInputResponse("1234");
            register.Client.Purchase(12.50m);
            register.Client.Refund(5m);
            register.Client.BalanceInquiry();

            var balance = register.Last<VerifoneBalanceInquirySuccessArgs>();
            // The balance reflects both transactions: 200 - 12.50 + 5 = 192.50.
            Assert.Equal(192.50m, balance.CurrentBalance);
            Assert.Equal(CurrencyType.EUR, balance.CurrencyType);
            Assert.Equal("VISA", balance.PaymentInstrumentData.CardData.PaymentBrand);
        }

        [Fact]
        public void SignatureAndItsConfirmationAnswerTheTerminalsInputRequests()
        {
            var register = new Register().LoggedIn();
            // A purchase of 150 exceeds the signature limit of 100, so the terminal asks for a
            // signature and then for its confirmation.
            register.AnswerInput = input =>
            {
                if (input.InputType == InputRequestType.Signature) input.SendInputSignature(new byte[] { 137, 80, 78, 71 });
                else input.SendInputConfirm(true);
            };
            register.Client.Purchase(150m);

            // The two input requests are the signature and its confirmation, both before the
            // print.
            Assert.Equal(new[] { "OnEvent OnCardEvent", "OnDisplayRequest", "OnInputRequest", "OnInputRequest", "OnPrintRequest", "OnTransactionSuccess" }, register.Take());
            var purchase = register.Last<VerifoneTransactionSuccessArgs>();
            Assert.Equal(AuthenticationMethodType.Signature, purchase.AuthenticationMethod);
            Assert.True(purchase.CashierReceipt.SignatureRequired);
        }

        [Fact]
        public void ConfirmNotOkAndCancelReachTheTerminal()
        {
            var register = new Register().LoggedIn();
            register.AnswerInput = input =>
            {
                // Declining the confirmation fails the purchase as declined.
                if (input.InputType == InputRequestType.Signature) input.SendInputSignature(new byte[] { 1 });
                else input.SendInputConfirm(false);
            };
            register.Client.Purchase(150m);
            Assert.Equal(FailureErrorType.Declined, register.Last<VerifoneTransactionFailureArgs>().Error);

            // Cancelling the password prompt fails the refund as cancelled, and the failure still
            // names the refund.
            register.AnswerInput = input => input.SendInputCancel();
            register.Client.Refund(5m);
            var refund = register.Last<VerifoneTransactionFailureArgs>();
            Assert.Equal(FailureErrorType.Cancelled, refund.Error);
            Assert.Equal(TransactionType.REFUND, refund.TransactionType);
        }

        [Fact]
        public void DisplayRequestShowsTheTransactionOnEachDevice()
        {
            var register = new Register().LoggedIn();
            register.Client.Purchase(12.50m);

            var display = register.Last<VerifoneDisplayRequestArgs>();
            Assert.Equal("1_2", display.EcrId);
            // One display output per device type, cashier first and then customer.
            Assert.Equal(new[] { "Cashier: PURCHASE EUR 12.50", "Customer: PURCHASE EUR 12.50" }, display.DisplayOutput.Select(o => o.DeviceType + ": " + o.Text));
        }

        [Fact]
        public void PrintRequestCarriesTheCustomerReceiptAndTheResultKeepsWhatWasNotPrinted()
        {
            var register = new Register().LoggedIn();
            register.Client.Purchase(12.50m);
            var print = register.Last<VerifonePrintRequestArgs>();
            var printed = register.Last<VerifoneTransactionSuccessArgs>();
            // From here on, each print request reports failure.
            register.AnswerPrint = request => request.PrintFailure();
            register.Client.Purchase(8m);
            var notPrinted = register.Last<VerifoneTransactionSuccessArgs>();

            Assert.Equal(DocumentType.CustomerReceipt, print.DocumentType);
            // The printed text lists the type, currency and amount, the masked card and the
            // terminal transaction id, one per line.
            Assert.Equal("PURCHASE EUR 12.50\nCard 476173******0119\nTransaction " + printed.TerminalTransactionId.Id, print.Content.Text);
            // A customer receipt that printed is left off the result; one that failed to print
            // stays on it. The cashier receipt is kept in both cases.
            Assert.Null(printed.CustomerReceipt);
            Assert.Equal(DocumentType.CashierReceipt, printed.CashierReceipt.DocumentType);
            Assert.Equal(DocumentType.CustomerReceipt, notPrinted.CustomerReceipt.DocumentType);
            Assert.Contains("PURCHASE EUR 8.00", notPrinted.CustomerReceipt.Text);
            Assert.Equal(DocumentType.CashierReceipt, notPrinted.CashierReceipt.DocumentType);
        }

        [Fact]
        public void PredefinedPrintContentAndAReceiptWithoutTextAreRead()
        {
            // Builds the arguments directly, without a client, with null as the second constructor
            // argument.
            var predefined = new VerifonePrintRequestArgs(new PrintRequestData { Content = new PrintContent { Predefined = new PredefinedContent { ReferenceId = 7 } } }, null);
            var receipt = new VerifoneReceipt(new Receipt { DocumentType = DocumentType.CustomerReceipt, Content = new ReceiptContent { Format = ReceiptFormatType.Text } });

            // Predefined content surfaces as its reference id, and Text stays null.
            Assert.Equal(7, predefined.Content.PredefinedText);
            Assert.Null(predefined.Content.Text);
            Assert.Equal(ReceiptFormatType.Text, receipt.Format);
            // A receipt whose content has no text lines reads as an empty string.
            Assert.Equal("", receipt.Text);
        }

        [Fact]
        public void AnUnansweredInputRequestTimesOut()
        {
            var register = new Register();
            // Set after constructing the Register so that the one-second input timeout survives
            // the reset.
            StandInTerminal.InputTimeoutInSeconds = 1;
            register.LoggedIn();
            register.Client.Refund(5m);
            register.Take();

            // The timeout arrives on its own after Refund returns, so the test polls for up to
            // five seconds.
            Assert.True(register.WaitFor("OnTransactionFailure", 5000));
            // The timeout comes first, then the input request is withdrawn, then the transaction
            // fails.
            Assert.Equal(new[] { "OnTimeout", "OnInputRequestAborted", "OnTransactionFailure" }, register.Take());
            Assert.Equal("1_2", register.Last<VerifoneTimeoutArgs>().EcrId);
            Assert.Equal(FailureErrorType.TimedOut, register.Last<VerifoneTransactionFailureArgs>().Error);
        }

        [Fact]
        public void TerminalNoticesArriveAsEventsAndARestoredConnectionLogsInAgain()
        {
            var register = new Register().LoggedIn();
            var terminal = StandInTerminal.Last;
            terminal.ScanBarcode("EAN13", "4006381333931");
            terminal.SearchAccount("member 42");
            terminal.ReportMaintenance("Update", "software 2.1");
            terminal.ReportCommunicationError("Network", "host unreachable");
            terminal.Disconnect();
            var afterDrop = register.Take();
            terminal.Reconnect();
            var afterRestore = register.Take();
            terminal.RaiseVimError("queue full");

            // Each notice becomes one generic event, and the disconnect adds a connection change.
            Assert.Equal(new[] { "OnEvent OnTerminalBarcodeScanEvent", "OnEvent OnTerminalAccountSearchEvent", "OnEvent OnTerminalMaintenanceEvent", "OnEvent OnCommunicationError", "OnEvent OnConnectionChanged" }, afterDrop);
            // Restoring the connection logs in again without another Initialize call.
            Assert.Equal(new[] { "OnEvent OnConnectionChanged", "OnEvent OnLoginStart", "OnLoginSuccess" }, afterRestore);
            var error = register.Last<VerifoneErrorEventArgs>();
            // A VIM error reaches OnError with the type "VimError" and the terminal's message.
            Assert.Equal("VimError", error.ErrorType);
            Assert.Equal("queue full", error.ErrorMessage);
        }

        [Fact]
        public void ARefusedLoginFailsTheRequestsAfterIt()
        {
            var register = new Register();
            // Set after constructing the Register, because the constructor turns refusals off.
            StandInTerminal.RefuseLogins = true;
            register.Client.Initialize("1", "2");
            Assert.Equal(FailureErrorType.Refused, register.Last<VerifoneLoginFailureArgs>().Error);
            register.Take();

            register.Client.Purchase(10m);
            register.Client.Reconciliation(ReconciliationType.ReconciliationDaily);
            register.Client.Admin(ServiceIdentificationType.ConnectionTest);
            register.Client.BalanceInquiry();

            // Each kind of request fails through its own failure event instead of reaching the
            // terminal.
            Assert.Equal(new[] { "OnTransactionFailure", "OnReconciliationFailure", "OnAdminFailure", "OnBalanceInquiryFailure" }, register.Take());
            Assert.Equal(FailureErrorType.NotLoggedIn, register.Last<VerifoneTransactionFailureArgs>().Error);
            Assert.Equal(FailureErrorType.NotLoggedIn, register.Last<VerifoneBalanceInquiryFailureArgs>().Error);
        }
    }
}
