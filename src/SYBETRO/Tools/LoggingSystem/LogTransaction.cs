using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYBETRO.PW;

namespace SYBETRO.Tools.LoggingSystem
{
    /// <summary>
    /// A unit of work (e.g. an import): collects what is logged from its start to its end and, at the
    /// end, shows the messages in a window when errors or warnings occurred.
    /// <see cref="ShowLastMessages"/> shows those of the last ended one again.
    /// </summary>
    public sealed class LogTransaction : IDisposable
    {
        private static readonly object Sync = new object();
        private static LogTransaction _current;
        private static LogTransaction _last;
        private static LogTransaction _started;

        private readonly string _title;
        private readonly IWin32Window _owner;
        private readonly bool _showMessages;
        private readonly List<string> _messages = new List<string>();
        private bool _warningsOccurred;

        /// <param name="showMessages">At the end, show the messages when errors or warnings occurred.</param>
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

        public bool ErrorsOccurred { get; private set; }

        public static void StartTransaction(string title, IWin32Window owner) => _started = new LogTransaction(title, owner);

        public static void EndTransaction(bool showMessages)
        {
            _started?.End(showMessages);
            _started = null;
        }

        public static void ShowLastMessages()
        {
            string[] messages;
            lock (Sync)
            {
                messages = _last?._messages.ToArray() ?? new string[0];
            }

            Show(_last?._title ?? "SYBETRO++", messages, CPolyWorksBase.MainWindow);
        }

        public void Dispose() => End(_showMessages);

        /// <summary>Called for every log entry: the current transaction keeps it.</summary>
        internal static void Collect(string level, string entry)
        {
            lock (Sync)
            {
                if (_current != null)
                {
                    _current._messages.Add(entry);
                    _current.ErrorsOccurred |= level == "ERROR";
                    _current._warningsOccurred |= level == "WARN";
                }
            }
        }

        private void End(bool showMessages)
        {
            string[] messages;
            lock (Sync)
            {
                if (_current == this)
                {
                    _current = null;
                }

                _last = this;
                messages = _messages.ToArray();
            }

            // Like every SYBETRO message box, the window is left out while messages are disabled.
            if (showMessages && (ErrorsOccurred || _warningsOccurred) && SYBETROTools.EnableMessages)
            {
                Show(_title, messages, _owner);
            }
        }

        private static void Show(string title, string[] messages, IWin32Window owner)
        {
            using (var form = new Form { Text = title, ClientSize = new Size(900, 400), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = string.Join(Environment.NewLine, messages) });
                form.ShowDialog(owner);
            }
        }
    }
}
