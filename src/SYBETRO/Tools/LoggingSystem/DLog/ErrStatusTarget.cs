using System.Collections.Generic;
using System.Linq;

namespace SYBETRO.Tools.LoggingSystem.DLog
{
    /// <summary>The worst level logged since the last <see cref="ErrStatusTarget.Clear"/>.</summary>
    public enum ErrorState
    {
        NoError = 0,
        Warning = 1,
        Error = 2,
    }

    /// <summary>
    /// Every log entry passes here as well (macro commands SYBETRO ERR_STATE ...): it keeps the error
    /// state since the last <see cref="Clear"/> and, while <see cref="CollectMessages"/> is on, collects
    /// the entries from Info up (errors and warnings also as plain message lists).
    /// </summary>
    public static class ErrStatusTarget
    {
        private static readonly object Sync = new object();
        private static readonly List<LogEvent> Collected = new List<LogEvent>();
        private static ErrorState _state = ErrorState.NoError;

        /// <summary>On: entries are collected until <see cref="Clear"/>. Off: collecting stops, what was collected stays.</summary>
        public static bool CollectMessages { get; set; }

        /// <summary>The messages of the collected errors, oldest first.</summary>
        public static IEnumerable<string> CollectedErrors => MessagesOf(LogLevel.Error);

        /// <summary>The messages of the collected warnings, oldest first.</summary>
        public static IEnumerable<string> CollectedWarnings => MessagesOf(LogLevel.Warn);

        /// <summary>A copy of the collected entries (Info, Warn, Error), oldest first.</summary>
        public static ICollection<LogEvent> CollectedMessages
        {
            get
            {
                lock (Sync)
                {
                    return Collected.ToList();
                }
            }
        }

        public static ErrorState GetErrorState()
        {
            lock (Sync)
            {
                return _state;
            }
        }

        /// <summary>Resets the error state and forgets the collected entries.</summary>
        public static void Clear()
        {
            lock (Sync)
            {
                _state = ErrorState.NoError;
                Collected.Clear();
            }
        }

        internal static void Write(LogEvent logEvent)
        {
            lock (Sync)
            {
                if (logEvent.Level == LogLevel.Error)
                {
                    _state = ErrorState.Error;
                }
                else if (logEvent.Level == LogLevel.Warn && _state < ErrorState.Warning)
                {
                    _state = ErrorState.Warning;
                }

                if (CollectMessages && logEvent.Level.Ordinal >= LogLevel.Info.Ordinal)
                {
                    Collected.Add(logEvent);
                }
            }
        }

        private static IEnumerable<string> MessagesOf(LogLevel level)
        {
            lock (Sync)
            {
                return Collected.Where(e => e.Level == level).Select(e => e.Message).ToList();
            }
        }
    }
}
