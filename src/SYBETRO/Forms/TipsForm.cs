using System;
using System.Drawing;
using System.Windows.Forms;
using SYBETRO.Properties;

namespace SYBETRO.Forms
{
    /// <summary>The tips window of SYBETRO++: one tip at a time (Res.Tips, one a line), modeless.</summary>
    public class TipsForm : Form
    {
        private readonly string[] _tips = Res.Tips.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        private readonly Label _tip = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };
        private int _index;

        /// <summary>A new tips window.</summary>
        public static TipsForm NewInstance => new TipsForm();

        public TipsForm()
        {
            Text = "SYBETRO++ Tips";
            ClientSize = new Size(480, 160);
            var showAtStart = new CheckBox { Text = "Show tips at start", Checked = Settings.Default.ShowTips, Dock = DockStyle.Bottom };
            var next = new Button { Text = "Next tip", Dock = DockStyle.Bottom };
            next.Click += (s, e) => _tip.Text = _tips[_index = (_index + 1) % _tips.Length];
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom };
            close.Click += (s, e) => Close();
            FormClosed += (s, e) =>
            {
                Settings.Default.ShowTips = showAtStart.Checked;
                Settings.Default.Save();
            };
            Controls.AddRange(new Control[] { _tip, showAtStart, next, close });
            _tip.Text = _tips[0];
        }

        /// <summary>Shows the window (modeless).</summary>
        public void ShowTips() => Show();

        /// <summary>Shows the window once the host's message loop runs, i.e. after the plug-in's start.</summary>
        public void ShowTipsDelayed()
        {
            var timer = new Timer { Interval = 10, Enabled = true };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                ShowTips();
            };
        }
    }
}
