using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYBETRO.PW;

namespace SYBETRO.Tools.Controls
{
    /// <summary>A message box with any number of buttons, in rows of a given number of columns.</summary>
    public class MultiButtonMessageBox : Form
    {
        public class MessageBoxButton
        {
            public string Text { get; set; }
            public object ReturnValue { get; set; }
        }

        private object _result;

        private MultiButtonMessageBox(string message, List<MessageBoxButton> buttons, string title, int columns, string leftChar)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var buttonTable = new TableLayoutPanel { AutoSize = true, ColumnCount = columns > 0 ? columns : System.Math.Max(1, System.Math.Min(buttons.Count, 4)) };
            foreach (var b in buttons)
            {
                var button = new Button { Text = b.Text, AutoSize = true, MinimumSize = new Size(90, 0) };
                button.Click += (sender, args) =>
                {
                    _result = b.ReturnValue;
                    Close();
                };
                buttonTable.Controls.Add(button);
            }

            var table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(10) };
            table.Controls.Add(new Label { Text = leftChar, AutoSize = true, Font = new Font(Font.FontFamily, 24, FontStyle.Bold) });
            table.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(500, 0), Margin = new Padding(10) });
            table.Controls.Add(buttonTable);
            table.SetColumnSpan(buttonTable, 2);
            Controls.Add(table);
        }

        /// <summary>Shows the box over PolyWorks; the pressed button's return value, null when it was closed without one.</summary>
        public static object ShowDialog(string message, List<MessageBoxButton> buttons, string title, int columns, string leftChar)
        {
            using (var box = new MultiButtonMessageBox(message, buttons, title, columns, leftChar))
            {
                box.ShowDialog(CPolyWorksBase.MainWindow);
                return box._result;
            }
        }
    }
}
