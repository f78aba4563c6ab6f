/*
 * Dispatch-only COM view of how a payment was made: the instrument type and, as a concrete
 * VerifoneCardData object, the card details.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.PaymentInstrumentData;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVerifonePaymentInstrumentData
    {
        PaymentInstrumentType PaymentInstrumentType { get; }
        VerifoneCardData CardData { get; }
    }
}
