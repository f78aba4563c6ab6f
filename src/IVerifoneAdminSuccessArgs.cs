/*
 * Exposes to COM, read-only, which register, terminal and admin service a successful admin request
 * involved.
 */
using System.Runtime.InteropServices;
using Verifone.Vim.Api.Common;

namespace ZenteRen.Verifone
{
    [ComVisible(true)]
    public interface IVerifoneAdminSuccessArgs
    {
        string EcrId { get; }
        string TerminalId { get; }
        ServiceIdentificationType ServiceIdentification { get; }
    }
}
