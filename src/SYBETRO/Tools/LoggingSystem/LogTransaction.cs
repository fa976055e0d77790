using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYBETRO.Tools.LoggingSystem
{
    /// <summary>
    /// A unit of work: the errors and warnings logged on this thread meanwhile are collected and, at
    /// its end, shown in one message owned by <c>owner</c>.
    /// </summary>
    public sealed class LogTransaction : IDisposable
    {
        [ThreadStatic] private static LogTransaction _current;

        private readonly LogTransaction _outer;
        private readonly string _title;
        private readonly IWin32Window _owner;
        private readonly bool _showMessages;
        private readonly List<string> _messages = new List<string>();

        public LogTransaction(string title, IWin32Window owner, bool showMessages = true)
        {
            _title = title;
            _owner = owner;
            _showMessages = showMessages;
            _outer = _current;
            _current = this;
        }

        /// <summary>Called for every log entry.</summary>
        internal static void Collect(string level, string message)
        {
            if (level == "ERROR" || level == "WARN")
            {
                _current?._messages.Add(level + ": " + message);
            }
        }

        public void Dispose()
        {
            _current = _outer;
            if (_showMessages && _messages.Count > 0 && SYBETROTools.EnableMessages)
            {
                MessageBox.Show(_owner, string.Join(Environment.NewLine, _messages), _title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
