/*
 * Each public method builds one LogEvent and hands it to LogManager.Write, which formats a
 * tab-separated line, adds it to the current LogTransaction and appends it to the log file under a
 * lock. For example, Warn("x") called from Load in a class Importer gives the fields "WARN",
 * "Importer.Load", "x" and an empty exception field.
 */
using System;
using System.Runtime.CompilerServices;

namespace SYBETRO.Tools.LoggingSystem.DLog
{
    /// <summary>
    /// A named logger (one per class, see <see cref="LogManager.GetCurrentClassLogger"/>). Every call
    /// writes one entry to the SYBETRO++ log and passes it to <see cref="ErrStatusTarget"/>. The last string argument is the calling member; the
    /// compiler fills it in unless the caller gives it.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Code outside the assembly gets loggers through LogManager.GetCurrentClassLogger; the
        /// name becomes the part before the dot in each line and is "" when the class could not be
        /// found.
        /// </summary>
        internal Logger(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void Debug(string message, [CallerMemberName] string caller = "") => Write(LogLevel.Debug, caller, message, null);
        /// <summary>
        /// The exception-only overloads use the exception's Message as the text; a null exception
        /// gives a null text, which LogEvent stores as "", and the exception field stays empty.
        /// </summary>
        public void Debug(Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Debug, caller, exception?.Message, exception);
        public void Debug(string message, Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Debug, caller, message, exception);

        public void Info(string message, [CallerMemberName] string caller = "") => Write(LogLevel.Info, caller, message, null);
        public void Info(Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Info, caller, exception?.Message, exception);
        public void Info(string message, Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Info, caller, message, exception);

        public void Warn(string message, [CallerMemberName] string caller = "") => Write(LogLevel.Warn, caller, message, null);
        public void Warn(Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Warn, caller, exception?.Message, exception);
        public void Warn(string message, Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Warn, caller, message, exception);

        public void Error(string message, [CallerMemberName] string caller = "") => Write(LogLevel.Error, caller, message, null);
        public void Error(Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Error, caller, exception?.Message, exception);
        public void Error(string message, Exception exception, [CallerMemberName] string caller = "") => Write(LogLevel.Error, caller, message, exception);

        /// <summary>
        /// LogEvent stamps the entry with DateTime.Now.
        /// </summary>
        private void Write(LogLevel level, string caller, string message, Exception exception) =>
            LogManager.Write(new LogEvent(level, this, caller, message, exception));
    }
}
