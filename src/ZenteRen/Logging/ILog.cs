/*
 * Declares the one-method contract that logging adapters implement; it mirrors the Logger delegate
 * and returns false when the message was not written.
 */
namespace ZenteRen.Logging
{
    using System;

    /// <summary>
    /// Represents a highly efficient, lightweight and structurally simple 
    /// logging interface that can be easily "adapted" to work with specific
    /// logging frameworks e.g. log4net, NLog, etc!
    /// </summary>
    internal interface ILog
    {
        bool Log(LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }
}
