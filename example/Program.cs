/*
 * Does the point-of-sale program's part, without COM: creates VerifoneClient and TestClient, prints
 * each of their events as one line, and turns the commands read from standard input, one a line,
 * into calls and into answers to the terminal's last input and print requests.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone.Example
{
    /// <summary>
    /// Reads commands from standard input and prints every event of both clients, one line each. It
    /// keeps the arguments of the last input and print requests, so that later commands can answer
    /// the terminal.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set by Print whenever an event's arguments are VerifoneInputRequestArgs, and never
        /// cleared. Later commands therefore go to the most recent request, even one that was
        /// already answered.
        /// </summary>
        private static VerifoneInputRequestArgs _lastInput;
        private static VerifonePrintRequestArgs _lastPrint;

        public static void Main()
        {
            var client = new VerifoneClient();
            var test = new TestClient();
            Listen(client);
            Listen(test);

            string line;
            // Ends at the end of input, when ReadLine gives null, or on a line that trims to
            // exactly "quit", so "  quit " also ends it.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Splitting only on spaces and dropping empty entries means repeated spaces make
                // no empty words. A blank line gives no words, which Main reports as unreadable.
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Any exception from parsing, a missing request or the client itself is printed
                // with its message, and the loop goes on to the next line.
                try
                {
                    if (words.Length == 0 || !Run(client, test, words, line))
                    {
                        Console.WriteLine("Cannot read \"" + line + "\"");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Cannot read \"" + line + "\": " + ex.Message);
                }
            }
        }

        /// <summary>Runs one command; false when it has no such command or the wrong number of words.</summary>
        private static bool Run(VerifoneClient client, TestClient test, string[] words, string line)
        {
            // The key joins the command with its word count, counting the command itself. For
            // example, "purchase 12.50" becomes "purchase 2", while "purchase" alone becomes
            // "purchase 1", reaches default and gives false.
            switch (words[0] + " " + words.Length)
            {
                case "init 3": client.Initialize(words[1], words[2]); break;
                case "purchase 2": client.Purchase(Amount(words[1])); break;
                case "cashback 3": client.PurchaseWithCashback(Amount(words[1]), Amount(words[2])); break;
                case "refund 2": client.Refund(Amount(words[1])); break;
                case "reverse 2": client.ReverseLastTransaction(Amount(words[1])); break;
                case "abort 1": client.Abort(); break;
                // Enum.Parse matches member names case-sensitively, such as ReconciliationDaily.
                // An unknown name throws, and Main catches it.
                case "reconcile 2": client.Reconciliation((ReconciliationType)Enum.Parse(typeof(ReconciliationType), words[1])); break;
                case "admin 2": client.Admin((ServiceIdentificationType)Enum.Parse(typeof(ServiceIdentificationType), words[1])); break;
                case "balance 1": client.BalanceInquiry(); break;
                case "hello 1": Console.WriteLine("Hello: " + test.Hello()); break;
                case "cancel 1": LastInput().SendInputCancel(); break;
                case "confirm 2": LastInput().SendInputConfirm(YesOrNo(words[1], "yes", "no")); break;
                case "sign 2": LastInput().SendInputSignature(File.ReadAllBytes(words[1])); break;
                case "print 2": if (YesOrNo(words[1], "ok", "fail")) LastPrint().PrintSuccess(); else LastPrint().PrintFailure(); break;
                default:
                    // Only "input" takes any number of words from two up.
                    if (words[0] != "input" || words.Length < 2) return false;
                    // Takes the raw line after the first "input" plus one separator character, so
                    // inner spacing survives. For example, "input 12 34" gives "12 34", while
                    // "input  ab" keeps a leading space and gives " ab".
                    LastInput().SendInputResponse(line.Substring(line.IndexOf("input", StringComparison.Ordinal) + 6));
                    break;
            }

            return true;
        }

        private static decimal Amount(string text)
        {
            // Parsing with the invariant culture and NumberStyles.Number makes the dot the decimal
            // point and allows a comma as a thousands separator and a leading sign, whatever the
            // machine's culture.
            return decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        private static bool YesOrNo(string word, string yes, string no)
        {
            // Only an exact, case-sensitive match counts. Any other word throws FormatException,
            // which Main reports.
            if (word != yes && word != no) throw new FormatException("say " + yes + " or " + no);
            return word == yes;
        }

        private static VerifoneInputRequestArgs LastInput()
        {
            // Throws until some event has delivered input request arguments.
            return _lastInput ?? throw new InvalidOperationException("no input request yet");
        }

        private static VerifonePrintRequestArgs LastPrint()
        {
            return _lastPrint ?? throw new InvalidOperationException("no print request yet");
        }

        /// <summary>Prints every event of the source, whatever its arguments' type.</summary>
        private static void Listen(object source)
        {
            // Print is private and static, hence NonPublic and Static in the lookup by name.
            var print = typeof(Program).GetMethod(nameof(Print), BindingFlags.NonPublic | BindingFlags.Static);
            foreach (var e in source.GetType().GetEvents())
            {
                // Binds the event's name as Print's first argument, so the event's own two
                // arguments fill sender and args. This needs each event's delegate to return void
                // and take two reference-type arguments, or CreateDelegate throws.
                e.AddEventHandler(source, Delegate.CreateDelegate(e.EventHandlerType, e.Name, print));
            }
        }

        /// <summary>Bound to an event's name, so that the event's sender and arguments follow.</summary>
        private static void Print(string eventName, object sender, object args)
        {
            // An `as` cast gives null for other argument types, and `??` then keeps the earlier
            // request.
            _lastInput = args as VerifoneInputRequestArgs ?? _lastInput;
            _lastPrint = args as VerifonePrintRequestArgs ?? _lastPrint;
            Console.WriteLine(eventName + ": " + Properties(args));
        }

        private static string Properties(object value)
        {
            // Lists only public instance properties, as Name=value joined by commas.
            return string.Join(", ", value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => p.Name + "=" + Describe(p.GetValue(value))));
        }

        private static string Describe(object value)
        {
            // The order of these checks matters. A string is IEnumerable and would otherwise print
            // as a list of characters. Enums and numbers are IFormattable, so an enum prints its
            // name. A bool is not IFormattable and so gets its own check, giving True or False. A
            // List<int> of 1 and 2 gives "[1, 2]", and any other object recurses into braces.
            if (value == null) return "null";
            // Escaping newlines keeps each event on a single output line.
            if (value is string text) return text.Replace("\n", "\\n");
            if (value is IFormattable formattable) return formattable.ToString(null, CultureInfo.InvariantCulture);
            if (value is bool) return value.ToString();
            if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
            return "{" + Properties(value) + "}";
        }
    }
}
