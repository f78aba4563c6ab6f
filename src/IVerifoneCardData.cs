/*
 * Exposes the card's country code, entry mode, masked number and brand to late-bound COM clients,
 * read-only.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IVerifoneCardData
    {
        int CardCountryCode { get; }
        EntryModeType EntryMode { get; }
        string MaskedPan { get; }
        string PaymentBrand { get; }
    }
}
