using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO.Tools.LoggingSystem
{
    /// <summary>
    /// A unit of work whose log entries (Info and up) are collected from start to end; at the end
    /// they are shown (owned by PolyWorks) when asked and errors or warnings occurred. The last
    /// transaction's entries stay for <see cref="ShowLastMessages"/>.
    /// </summary>
    public sealed class LogTransaction : IDisposable
    {
        private static readonly object Sync = new object();
        private static LogTransaction _current;
        private static LogTransaction _last;

        private readonly string _title;
        private readonly IWin32Window _owner;
        private readonly bool _showMessages;
        private readonly List<LogEvent> _events = new List<LogEvent>();

        /// <param name="showMessages">Show the entries at the end when errors or warnings occurred.</param>
        public LogTransaction(string title, IWin32Window owner, bool showMessages = true)
        {
            _title = title;
            _owner = owner;
            _showMessages = showMessages;
            lock (Sync)
            {
                _current = this;
            }
        }

        public bool ErrorsOccurred => Events.Any(e => e.Level == LogLevel.Error);

        private LogEvent[] Events
        {
            get { lock (Sync) return _events.ToArray(); }
        }

        public static void StartTransaction(string title, IWin32Window owner) => new LogTransaction(title, owner);

        /// <summary>Ends the open transaction; <paramref name="showMessages"/>: show its entries if errors or warnings occurred.</summary>
        public static void EndTransaction(bool showMessages)
        {
            LogTransaction t;
            lock (Sync)
            {
                t = _current;
                _current = null;
                if (t != null)
                {
                    _last = t;
                }
            }

            if (t != null && showMessages && t.Events.Any(e => e.Level.Ordinal >= LogLevel.Warn.Ordinal))
            {
                t.Show();
            }
        }

        /// <summary>Shows the entries of the last transaction.</summary>
        public static void ShowLastMessages()
        {
            LogTransaction t;
            lock (Sync)
            {
                t = _last;
            }

            t?.Show();
        }

        public void Dispose()
        {
            lock (Sync)
            {
                if (_current != this)
                {
                    return;
                }
            }

            EndTransaction(_showMessages);
        }

        /// <summary>Called for every log entry.</summary>
        internal static void Collect(LogEvent e)
        {
            lock (Sync)
            {
                if (_current != null && e.Level.Ordinal >= LogLevel.Info.Ordinal)
                {
                    _current._events.Add(e);
                }
            }
        }

        private void Show()
        {
            string text = string.Join(Environment.NewLine, Events.Select(e => $"{e.Level.LogName}: {e.Message}"));
            if (SYBETROTools.EnableMessages)
            {
                MessageBox.Show(_owner, text, _title);
            }
        }
    }
}
