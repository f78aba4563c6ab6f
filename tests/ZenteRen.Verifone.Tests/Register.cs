/*
 * Wraps one VerifoneClient and keeps an ordered log of every event it raises. A test reads the log
 * in batches with Take, picks out arguments by type with All and Last, or polls it with WaitFor.
 * Handlers may run on other threads, so every access to the log takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Verifone.Vim.Api;

namespace ZenteRen.Verifone.Tests
{
    /// <summary>
    /// Plays the point-of-sale program: creates VerifoneClient, records every event it raises, and
    /// answers the terminal's input and print requests as a test tells it to. It puts the stand-in
    /// terminal's settings back to their defaults first.
    /// </summary>
    internal class Register
    {
        /// <summary>
        /// Each entry pairs the recorded name with the event arguments, in the order the handlers
        /// ran.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _events = new List<KeyValuePair<string, object>>();
        /// <summary>
        /// Index in _events of the first entry that Take has not yet returned.
        /// </summary>
        private int _taken;

        public VerifoneClient Client { get; } = new VerifoneClient();

        /// <summary>
        /// By default an input request is left unanswered, so the request keeps waiting until it is
        /// aborted or times out.
        /// </summary>
        public Action<VerifoneInputRequestArgs> AnswerInput = input => { };

        public Action<VerifonePrintRequestArgs> AnswerPrint = print => print.PrintSuccess();

        public Register()
        {
            // These settings are static, so a test that needs other values must set them after
            // constructing the Register.
            StandInTerminal.SignatureLimit = 100m;
            StandInTerminal.InputTimeoutInSeconds = 60;
            StandInTerminal.StartingBalance = 1000m;
            StandInTerminal.RefuseLogins = false;

            Client.OnError += (sender, args) => Record("OnError", args);
            // The name carries the kind of terminal event, for example "OnEvent OnLoginStart".
            Client.OnEvent += (sender, args) => Record("OnEvent " + args.Event, args);
            // The request is recorded before it is answered, so it comes before any events the
            // answer leads to.
            Client.OnInputRequest += (sender, args) => { Record("OnInputRequest", args); AnswerInput(args); };
            Client.OnInputRequestAborted += (sender, args) => Record("OnInputRequestAborted", args);
            Client.OnDisplayRequest += (sender, args) => Record("OnDisplayRequest", args);
            Client.OnPrintRequest += (sender, args) => { Record("OnPrintRequest", args); AnswerPrint(args); };
            Client.OnTimeout += (sender, args) => Record("OnTimeout", args);
            Client.OnLoginSuccess += (sender, args) => Record("OnLoginSuccess", args);
            Client.OnLoginFailure += (sender, args) => Record("OnLoginFailure", args);
            Client.OnTransactionSuccess += (sender, args) => Record("OnTransactionSuccess", args);
            Client.OnTransactionFailure += (sender, args) => Record("OnTransactionFailure", args);
            Client.OnAdminSuccess += (sender, args) => Record("OnAdminSuccess", args);
            Client.OnAdminFailure += (sender, args) => Record("OnAdminFailure", args);
            Client.OnReconciliationSuccess += (sender, args) => Record("OnReconciliationSuccess", args);
            Client.OnReconciliationFailure += (sender, args) => Record("OnReconciliationFailure", args);
            Client.OnBalanceInquirySuccess += (sender, args) => Record("OnBalanceInquirySuccess", args);
            Client.OnBalanceInquiryFailure += (sender, args) => Record("OnBalanceInquiryFailure", args);
        }

        /// <summary>Initializes department 1, register 2, and takes the events of the login.</summary>
        public Register LoggedIn()
        {
            Client.Initialize("1", "2");
            Take();
            return this;
        }

        /// <summary>The names of the events since the last call.</summary>
        public List<string> Take()
        {
            lock (_events)
            {
                // With six entries and _taken at 4, this returns the fifth and sixth names and
                // moves _taken to 6, so a second call returns an empty list.
                var names = _events.Skip(_taken).Select(e => e.Key).ToList();
                _taken = _events.Count;
                return names;
            }
        }

        public List<T> All<T>()
        {
            lock (_events)
            {
                // Ignores _taken and matches by type, so arguments already passed by Take are
                // still included.
                return _events.Select(e => e.Value).OfType<T>().ToList();
            }
        }

        public T Last<T>()
        {
            // Enumerable.Last throws if no arguments of type T were recorded.
            return All<T>().Last();
        }

        public bool WaitFor(string name, int milliseconds)
        {
            // Looks only at entries after _taken and does not move it, so a later Take still
            // returns them. Returns false if the name has not appeared within the time.
            return SpinWait.SpinUntil(() => { lock (_events) { return _events.Skip(_taken).Any(e => e.Key == name); } }, milliseconds);
        }

        private void Record(string name, object args)
        {
            lock (_events)
            {
                _events.Add(new KeyValuePair<string, object>(name, args));
            }
        }
    }
}
