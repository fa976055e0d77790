/*
 * Builds a dialog from a caller-given list of buttons laid out in a grid and shows it modally over
 * the PolyWorks main window. Each click stores that button's ReturnValue in _result and closes the
 * form; ShowDialog reads the field before disposal.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
            var icon = new Label { Text = leftChar, AutoSize = true, Location = new Point(10, 10), Font = new Font(Font.FontFamily, 24, FontStyle.Bold) };
            var text = new Label { Text = message, AutoSize = true, MaximumSize = new Size(500, 0), Location = new Point(60, 18) };
            Controls.AddRange(new Control[] { icon, text });
            // Columns of 0 or less means 1 to 4 columns from the button count: 2 buttons give 2, 7
            // give 4, none gives 1, which keeps the divisions below away from zero.
            int columnCount = columns > 0 ? columns : System.Math.Max(1, System.Math.Min(buttons.Count, 4));
            // Every button takes the widest text plus 30 pixels, at least 90; DefaultIfEmpty makes
            // an empty list give 0 instead of throwing in Max.
            int width = System.Math.Max(90, buttons.Select(b => TextRenderer.MeasureText(b.Text, Font).Width + 30).DefaultIfEmpty().Max());
            int top = System.Math.Max(icon.Bottom, text.Bottom) + 15;
            for (int i = 0; i < buttons.Count; i++)
            {
                var b = buttons[i];
                // Button i goes to column i % columnCount, row i / columnCount; with 3 columns,
                // button 4 lands in column 1 of row 1.
                var button = new Button { Text = b.Text, Size = new Size(width, 28), Location = new Point(10 + i % columnCount * (width + 10), top + i / columnCount * 35) };
                button.Click += (sender, args) =>
                {
                    _result = b.ReturnValue;
                    Close();
                };
                Controls.Add(button);
            }

            // The row count is the ceiling (count + columns − 1) / columns, e.g. 5 buttons in 2
            // columns give 3 rows of 35 pixels.
            ClientSize = new Size(System.Math.Max(text.Right, columnCount * (width + 10)) + 10, top + (buttons.Count + columnCount - 1) / columnCount * 35 + 5);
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
