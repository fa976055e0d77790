using System;
using System.Runtime.CompilerServices;

namespace SYBETRO.Tools.LoggingSystem.DLog
{
    /// <summary>
    /// A named logger (one per class, see <see cref="LogManager.GetCurrentClassLogger"/>). Every call
    /// writes one entry to the SYBETRO++ log. The last string argument is the calling member; the
    /// compiler fills it in unless the caller gives it.
    /// </summary>
    public class Logger
    {
        internal Logger(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void Debug(string message, [CallerMemberName] string caller = "") => Write("DEBUG", caller, message, null);
        public void Debug(Exception exception, [CallerMemberName] string caller = "") => Write("DEBUG", caller, exception?.Message, exception);
        public void Debug(string message, Exception exception, [CallerMemberName] string caller = "") => Write("DEBUG", caller, message, exception);

        public void Info(string message, [CallerMemberName] string caller = "") => Write("INFO", caller, message, null);
        public void Info(Exception exception, [CallerMemberName] string caller = "") => Write("INFO", caller, exception?.Message, exception);
        public void Info(string message, Exception exception, [CallerMemberName] string caller = "") => Write("INFO", caller, message, exception);

        public void Warn(string message, [CallerMemberName] string caller = "") => Write("WARN", caller, message, null);
        public void Warn(Exception exception, [CallerMemberName] string caller = "") => Write("WARN", caller, exception?.Message, exception);
        public void Warn(string message, Exception exception, [CallerMemberName] string caller = "") => Write("WARN", caller, message, exception);

        public void Error(string message, [CallerMemberName] string caller = "") => Write("ERROR", caller, message, null);
        public void Error(Exception exception, [CallerMemberName] string caller = "") => Write("ERROR", caller, exception?.Message, exception);
        public void Error(string message, Exception exception, [CallerMemberName] string caller = "") => Write("ERROR", caller, message, exception);

        private void Write(string level, string caller, string message, Exception exception) =>
            LogManager.Write(level, Name, caller, message, exception);
    }
}
