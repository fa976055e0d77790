using MsclEngine;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.MsclMacros
{
    /// <summary>
    /// The MSCL engine's log: its entries go to the SYBETRO++ log.
    /// </summary>
    public class MsclLoggerImpl : IMsclLogger
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        public void Debug(string message) => Log.Debug(message);

        public void Info(string message) => Log.Info(message);

        public void Warn(string message) => Log.Warn(message);

        public void Error(string message) => Log.Error(message);
    }
}
