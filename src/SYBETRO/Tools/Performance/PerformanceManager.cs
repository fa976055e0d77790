using System.Collections.Generic;
using System.Diagnostics;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.Tools.Performance
{
    /// <summary>
    /// Named stopwatches: <see cref="Start"/> and <see cref="Stop"/> with the same key log the time
    /// between them (debug level), e.g. the run time of each SYBETRO command.
    /// </summary>
    public static class PerformanceManager
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly Dictionary<string, Stopwatch> Running = new Dictionary<string, Stopwatch>();

        /// <summary>Starts (or restarts) the stopwatch <paramref name="key"/>.</summary>
        public static void Start(string key)
        {
            lock (Running)
            {
                Running[key] = Stopwatch.StartNew();
            }
        }

        /// <summary>Stops the stopwatch <paramref name="key"/> and logs its time; a key never started is ignored.</summary>
        public static void Stop(string key)
        {
            Stopwatch watch;
            lock (Running)
            {
                if (!Running.TryGetValue(key, out watch))
                {
                    return;
                }

                Running.Remove(key);
            }

            Log.Debug($"{key}: {watch.ElapsedMilliseconds} ms");
        }
    }
}
