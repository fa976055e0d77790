using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace SYBETRO.Tools.LoggingSystem.DLog
{
    /// <summary>
    /// Hands out the loggers and appends their entries to the log file set by
    /// <see cref="Base.InitializeLogging"/>: one line per entry, tab-separated
    /// (time, level, logger.caller, message, exception).
    /// </summary>
    public static class LogManager
    {
        private static readonly object Sync = new object();
        private static bool _initializeTried;

        /// <summary>Full path of the log file; null until logging is initialised.</summary>
        internal static string LogFile { get; set; }

        /// <summary>A logger named after the class whose code calls this (e.g. a static field initialiser).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Logger GetCurrentClassLogger()
        {
            Type type = new StackFrame(1, false).GetMethod()?.DeclaringType;
            // Lambdas, iterators and async methods live in compiler-generated nested classes.
            while (type?.DeclaringType != null && type.IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                type = type.DeclaringType;
            }

            return new Logger(type?.Name ?? string.Empty);
        }

        internal static void Write(LogEvent e)
        {
            ErrStatusTarget.Write(e);
            LogTransaction.Collect(e);
            string line = $"{e.DateTime:yyyy-MM-dd HH:mm:ss.fff}\t{e.Level.LogName.ToUpperInvariant()}\t{e.Logger.Name}.{e.CallerMemberName}\t{e.Message}\t{e.Exception}{Environment.NewLine}";
            lock (Sync)
            {
                // Entries logged before the start-up set the log up (e.g. by an unsupported host)
                // set it up themselves, once.
                if (LogFile == null && !_initializeTried)
                {
                    _initializeTried = true;
                    try
                    {
                        Base.InitializeLogging();
                    }
                    catch (Exception)
                    {
                        // Without a log folder the entries are dropped.
                    }
                }

                if (LogFile == null)
                {
                    return;
                }

                try
                {
                    File.AppendAllText(LogFile, line);
                }
                catch (Exception)
                {
                    // Logging must never break the caller (file locked, disk full ...).
                }
            }
        }
    }
}
