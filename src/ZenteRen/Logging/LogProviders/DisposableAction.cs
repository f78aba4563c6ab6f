/*
 * Wraps an optional callback as an IDisposable, so that a using block runs it on exit.
 */
namespace ZenteRen.Logging.LogProviders
{
    using System;

    internal class DisposableAction : IDisposable
    {
        private readonly Action _onDispose;

        public DisposableAction(Action onDispose = null)
        {
            this._onDispose = onDispose;
        }

        public void Dispose()
        {
            // Without a callback, nothing runs.
            if (this._onDispose != null)
            {
                this._onDispose();
            }
        }
    }
}
