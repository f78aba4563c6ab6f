/*
 * COM view of one entry in a reconciliation's totals: instrument type, host reconciliation id,
 * card brand, currency and payment totals. With no InterfaceType attribute it is exposed as a dual
 * interface.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;
using Verifone.Vim.Api.Common.PaymentInstrumentData;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneTransactionTotal
    {
        PaymentInstrumentType PaymentInstrumentType { get; }
        string HostReconciliationId { get; }
        string CardBrand { get; }
        CurrencyType PaymentCurrency { get; }

        VerifonePaymentTotal[] PaymentTotals
        {
            // Payment totals marshal as a SAFEARRAY of IDispatch pointers.
            [return:
                MarshalAs(UnmanagedType.SafeArray,
                    SafeArraySubType = VarEnum.VT_DISPATCH)]
            get;
        }
    }
}
