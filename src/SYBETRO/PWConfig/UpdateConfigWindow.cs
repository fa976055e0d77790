/*
 * Shows one configuration set's option lines in a checklist and, on OK, runs each still-checked
 * line as its own MSCL command in list order, then closes with OK.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MsclEngine;

namespace SYBETRO.PWConfig
{
    /// <summary>Lists the options of a configuration set; OK sends the checked ones to PolyWorks.</summary>
    public class UpdateConfigWindow : Form
    {
        private readonly CheckedListBox _options = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public UpdateConfigWindow(ConfigurationSet set)
        {
            Text = "Load PolyWorks configuration: " + set.Name;
            ClientSize = new Size(600, 350);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            foreach (var option in set.Options)
            {
                // Every option starts checked, so pressing OK at once sends the whole set.
                _options.Items.Add(option, true);
            }

            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (sender, args) =>
            {
                // CheckedItems keeps the list's order, so the commands run in the file's order.
                foreach (var option in _options.CheckedItems.Cast<string>())
                {
                    Command.Custom(option).Execute();
                }

                // Under ShowDialog this closes the window only after every checked command has
                // run.
                DialogResult = DialogResult.OK;
            };
            // The filling list must come first: docking lays out later controls first, so Cancel
            // sits lowest, OK above it, and the list takes what is left.
            Controls.AddRange(new Control[] { _options, ok, new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel } });
        }
    }
}
