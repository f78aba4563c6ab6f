/*
 * Flattens a successful balance inquiry into COM-visible data by lifting currency and balance out
 * of PaymentAccountStatus.
 */
using System.Runtime.InteropServices;

using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Results;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneBalanceInquirySuccessArgs : IVerifoneBalanceInquirySuccessArgs
    {
        public string EcrId { get; set; }

        public string TerminalId { get; set; }

        public CurrencyType CurrencyType { get; set; }

        /// <summary>
        /// The getter marshals the decimal as an OLE CURRENCY value, a 64-bit fixed-point number
        /// with four decimal places.
        /// </summary>
        public decimal CurrentBalance { [return: MarshalAs(UnmanagedType.Currency)] get; set; }

        public IVerifonePaymentInstrumentData PaymentInstrumentData { get; set; }

        public VerifoneBalanceInquirySuccessArgs(BalanceInquiryResult result)
        {
            EcrId = result.EcrId;
            TerminalId = result.TerminalId;
            // PaymentAccountStatus must be non-null, or these reads throw NullReferenceException.
            CurrencyType = result.PaymentAccountStatus.CurrencyType;
            CurrentBalance = result.PaymentAccountStatus.CurrentBalance;
            PaymentInstrumentData = new VerifonePaymentInstrumentData(result.PaymentAccountStatus.PaymentInstrumentData);
        }
    }
}
