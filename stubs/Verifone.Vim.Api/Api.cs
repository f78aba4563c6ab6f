/*
 * Stand-in for the vendor's VIM .NET API and the terminal behind it: the factory, the VIM, the
 * terminal and the API through which the register sends it requests.
 */
using Verifone.Vim.Api.Configuration;
using Verifone.Vim.Api.Listeners;
using Verifone.Vim.Api.Parameters;

namespace Verifone.Vim.Api
{
    public static class VimFactory
    {
        /// <summary>A VIM with one stand-in terminal, which logs to the config's LogLocation.</summary>
        public static IVim CreateVim(VimConfig config)
        {
            return new StandInTerminal(config);
        }
    }

    public interface IVim
    {
        void SetTerminalConnectListener(ITerminalConnectListener terminalConnectListener);
        void AddVimListener(IVimListener vimListener);
        void Initialise();
    }

    public interface ITerminal
    {
        IVimApi GetVimApi(IVimApiListener vimApiListener);
    }

    public interface IVimApi
    {
        void Login(LoginParameters parameters, ILoginResultListener listener);
        void StartTransaction(TransactionParameters parameters, ITransactionResultListener listener);
        void Abort(AbortParameters parameters);
        void StartReconciliation(ReconciliationParameters parameters, IReconciliationResultListener listener);
        void StartAdmin(AdminParameters parameters, IAdminResultListener listener);
        void StartBalanceInquiry(BalanceInquiryParameters parameters, IBalanceInquiryResultListener listener);
    }
}
