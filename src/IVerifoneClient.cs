/*
 * Exposes the terminal operations to COM clients through IDispatch, one method per operation, none
 * of them returning a value.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IVerifoneClient
    {
        /// <summary>
        /// Late-bound callers may bind to these dispatch IDs, so renumbering them breaks existing
        /// clients.
        /// </summary>
        [DispId(1)]
        void Initialize(string departmentNumber, string ecrNumber);

        [DispId(2)]
        void Abort();

        /// <summary>
        /// Amounts cross COM as CURRENCY, a 64-bit fixed-point type that holds four decimal places.
        /// </summary>
        [DispId(3)]
        void Purchase([MarshalAs(UnmanagedType.Currency)] decimal amount);

        [DispId(4)]
        void PurchaseWithCashback([MarshalAs(UnmanagedType.Currency)] decimal amount, [MarshalAs(UnmanagedType.Currency)] decimal cashback);

        [DispId(5)]
        void Refund([MarshalAs(UnmanagedType.Currency)] decimal amount);

        [DispId(6)]
        void ReverseLastTransaction([MarshalAs(UnmanagedType.Currency)] decimal amount);

        [DispId(7)]
        void Reconciliation(ReconciliationType reconciliationType);

        [DispId(8)]
        void Admin(ServiceIdentificationType serviceIdentification);

        [DispId(9)]
        void BalanceInquiry();
    }
}
