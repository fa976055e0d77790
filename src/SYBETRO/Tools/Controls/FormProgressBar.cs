using System.Drawing;
using System.Windows.Forms;

namespace SYBETRO.Tools.Controls
{
    /// <summary>
    /// The progress window of the macro commands SYBETRO PROGRESSBAR START / UPDATE / END: one shared
    /// instance, shown over PolyWorks from Start to End, with a description, a bar and a progress text.
    /// </summary>
    public class FormProgressBar : Form
    {
        private static FormProgressBar _singleInstance;

        private readonly Label _description = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Top };
        private readonly Label _progress = new Label { Dock = DockStyle.Top };

        private FormProgressBar()
        {
            Text = "SYBETRO++";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 90);
            Controls.AddRange(new Control[] { _progress, _progressBar, _description });
        }

        public static FormProgressBar SingleInstance =>
            _singleInstance == null || _singleInstance.IsDisposed ? _singleInstance = new FormProgressBar() : _singleInstance;

        /// <summary>Shows the window (owned by <paramref name="owner"/>) with an empty bar of <paramref name="max"/> steps.</summary>
        public void Start(string description, int max, IWin32Window owner)
        {
            _description.Text = description;
            _progress.Text = "";
            _progressBar.Value = 0;
            _progressBar.Maximum = max;
            if (!Visible)
            {
                Show(owner);
            }

            Refresh();
        }

        /// <summary>Sets what is given: a value of -1, empty texts and a maximum of 0 leave that part unchanged.</summary>
        public void Progress(int value = -1, string progress = "", string description = "", int max = 0)
        {
            if (max > 0)
            {
                _progressBar.Maximum = max;
            }

            if (value >= 0)
            {
                _progressBar.Value = value;
            }

            if (!string.IsNullOrEmpty(progress))
            {
                _progress.Text = progress;
            }

            if (!string.IsNullOrEmpty(description))
            {
                _description.Text = description;
            }

            Refresh();
        }

        public void End() => Hide();
    }
}
