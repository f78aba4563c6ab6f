/*
 * Copies the card details from a Vim API CardData into a COM-visible event argument. COM clients
 * see only the IVerifoneCardData interface, not an automatic class interface.
 */
namespace ZenteRen.Verifone
{
    using System;
    using System.Runtime.InteropServices;
    using global::Verifone.Vim.Api.Common;
    using global::Verifone.Vim.Api.Common.PaymentInstrumentData;
    using global::Verifone.Vim.Api.Results;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VerifoneCardData : EventArgs, IVerifoneCardData
    {
        public int CardCountryCode { get; set; }
        public EntryModeType EntryMode { get; set; }
        public string MaskedPan { get; set; }
        public string PaymentBrand { get; set; }

        public VerifoneCardData(CardData result)
        {
            // A card with no country code gets -1, since the COM-facing property is a plain int.
            CardCountryCode = result.CardCountryCode ?? -1;
            EntryMode = result.EntryMode;
            MaskedPan = result.MaskedPan;
            PaymentBrand = result.PaymentBrand;
        }
    }
}
