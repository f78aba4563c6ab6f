/*
 * Defines the contract for getting named loggers and opening nested or mapped diagnostic contexts,
 * and the ordered severity scale from Trace to Fatal. It also provides a helper that reads
 * System.Diagnostics.TraceEventType by reflection. The helper's static constructor runs once,
 * looks the type up in the assembly that holds System.Uri, and stores its member values as
 * integers. When the lookup fails, everything is left null or zero.
 */
using System;
using System.Diagnostics;
using System.Linq;
using ZenteRen.Logging.LogProviders;


namespace ZenteRen.Logging
{
     /// <summary>
    /// Represents a way to get a <see cref="ILog"/>
    /// </summary>
    public interface ILogProvider
    {
        /// <summary>
        /// Gets the specified named logger.
        /// </summary>
        /// <param name="name">Name of the logger.</param>
        /// <returns>The logger reference.</returns>
        Logger GetLogger(string name);

        /// <summary>
        /// Opens a nested diagnostics context.
        /// </summary>
        /// <param name="message">The message to add to the diagnostics context.</param>
        /// <returns>A disposable that when disposed removes the message from the context.</returns>
        IDisposable OpenNestedContext(string message);

        /// <summary>
        /// Opens a mapped diagnostics context.
        /// </summary>
        /// <param name="key">A key.</param>
        /// <param name="value">A value.</param>
        /// <returns>A disposable that when disposed removes the map from the context.</returns>
        IDisposable OpenMappedContext(string key, string value);
    }

     /// <summary>
    /// Represents the type of log message.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Trace log level.
        /// </summary>
        Trace,

        /// <summary>
        /// Debug log level.
        /// </summary>
        Debug,

        /// <summary>
        /// Info log level.
        /// </summary>
        Info,

        /// <summary>
        /// Warn log level.
        /// </summary>
        Warn,

        /// <summary>
        /// Error log level.
        /// </summary>
        Error,

        /// <summary>
        /// Fatal log level.
        /// </summary>
        Fatal
    }
}

namespace ZenteRen.Logging.LogProviders
{
    internal static class TypeExtensions
    {
        internal static System.Reflection.Assembly GetAssemblyPortable(this Type type) => type.Assembly;
    }

    internal static class TraceEventTypeValues
    {
        /// <summary>
        /// Null when the assembly or the TraceEventType type could not be found; the int fields
        /// below mean something only when this is set.
        /// </summary>
        internal static readonly Type Type;
        internal static readonly int Verbose;
        internal static readonly int Information;
        internal static readonly int Warning;
        internal static readonly int Error;
        internal static readonly int Critical;

        static TraceEventTypeValues()
        {
            var assembly = typeof(System.Uri).GetAssemblyPortable();
            // Returns early, so every field keeps its default of null or 0.
            if (assembly == null)
            {
                return;
            }

            // With throwOnError set to false, a missing type yields null instead of an exception,
            // so the check below can return early.
            Type = assembly.GetType( "System.Diagnostics.TraceEventType", throwOnError: false );

            if (Type == null)
            {
                return;
            }

            // Names must match exactly, and the boxed enum from Enum.Parse is unboxed to int, so
            // each field holds the member's underlying numeric value.
            Verbose = (int) Enum.Parse( Type, "Verbose", ignoreCase: false );
            Information = (int) Enum.Parse(Type, "Information", ignoreCase: false);
            Warning = (int) Enum.Parse(Type, "Warning", ignoreCase: false);
            Error = (int) Enum.Parse(Type, "Error", ignoreCase: false);
            Critical = (int) Enum.Parse(Type, "Critical", ignoreCase: false);
        }
    }
}
