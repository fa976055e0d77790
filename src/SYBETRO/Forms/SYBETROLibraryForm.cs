using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyvoZo.COM_SDK;

namespace SYBETRO.Forms
{
    /// <summary>The macro library window of SYBETRO++: the build-time and runtime macro commands; one at a time.</summary>
    public class SYBETROLibraryForm : Form
    {
        private static SYBETROLibraryForm _singleInstance;

        public SYBETROLibraryForm()
        {
            Text = "SYBETRO Library";
            ClientSize = new Size(800, 500);
            var list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
            list.Columns.Add("Command", 350);
            list.Columns.Add("Description", 430);
            foreach (IntegratedCommand cmd in Base.GetBuildAndRunTimeCommands?.Invoke() ?? new List<IntegratedCommand>())
            {
                list.Items.Add(new ListViewItem(new[] { cmd.CmdNameGet(), cmd.CommandInfo?.Description }));
            }
            Controls.Add(list);
        }

        /// <summary>The open library window, or a new one once the last was closed.</summary>
        public static SYBETROLibraryForm SingleInstance =>
            _singleInstance == null || _singleInstance.IsDisposed ? _singleInstance = new SYBETROLibraryForm() : _singleInstance;
    }
}
