using System;

namespace SYBETRO.Tools.LoggingSystem.DLog
{
    /// <summary>The level of a log entry, ordered: Debug &lt; Info &lt; Warn &lt; Error.</summary>
    public sealed class LogLevel
    {
        public static readonly LogLevel Debug = new LogLevel(0, "Debug");
        public static readonly LogLevel Info = new LogLevel(1, "Info");
        public static readonly LogLevel Warn = new LogLevel(2, "Warn");
        public static readonly LogLevel Error = new LogLevel(3, "Error");

        private LogLevel(int ordinal, string logName)
        {
            Ordinal = ordinal;
            LogName = logName;
        }

        public int Ordinal { get; }

        /// <summary>The level's name as messages show it: "Debug", "Info", "Warn" or "Error".</summary>
        public string LogName { get; }

        public override string ToString() => LogName;
    }

    /// <summary>One log entry: when, how severe, which logger and member, what.</summary>
    public sealed class LogEvent
    {
        public LogEvent(LogLevel level, Logger logger, string callerMemberName, string message, Exception exception)
        {
            DateTime = DateTime.Now;
            Level = level;
            Logger = logger;
            CallerMemberName = callerMemberName ?? "";
            Message = message ?? "";
            Exception = exception;
        }

        public DateTime DateTime { get; }

        public LogLevel Level { get; }

        public Logger Logger { get; }

        public string CallerMemberName { get; }

        public string Message { get; }

        /// <summary>Null when the entry carries no exception.</summary>
        public Exception Exception { get; }
    }
}
