using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>
    /// Turns macro text into one MSCL string literal that can be used inside a macro: "$", quotes,
    /// tabs and line breaks become ${_DOLLAR}, ${_QUOTES}, ${_TAB} and ${_NEWLINE}.
    /// </summary>
    public class StringFromMacroDialog : Form
    {
        public StringFromMacroDialog()
        {
            Text = "Macro to string";
            ClientSize = new System.Drawing.Size(600, 400);
            var macro = new TextBox { Multiline = true, AcceptsTab = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            var result = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Bottom, Height = 150 };
            macro.TextChanged += (s, e) => result.Text = "\"" + macro.Text.Replace("$", "${_DOLLAR}").Replace("\"", "${_QUOTES}")
                .Replace("\t", "${_TAB}").Replace("\r\n", "${_NEWLINE}").Replace("\n", "${_NEWLINE}") + "\"";
            Controls.AddRange(new Control[] { macro, result });
        }
    }
}
