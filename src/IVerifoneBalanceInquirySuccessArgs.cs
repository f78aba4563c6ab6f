/*
 * Exposes to COM a successful balance inquiry's IDs, currency, current balance and payment
 * instrument data.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneBalanceInquirySuccessArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        CurrencyType CurrencyType { get; }
        /// <summary>
        /// Returned as an OLE CURRENCY value, which holds four decimal places.
        /// </summary>
        decimal CurrentBalance { [return: MarshalAs(UnmanagedType.Currency)] get; }
        IVerifonePaymentInstrumentData PaymentInstrumentData { get; }
    }
}
