/*
 * A modal dialog that edits one expression string and can show what Expression.ResolveExpressions
 * gives for the current text before the user accepts it; the edited text reaches the caller only
 * through the ref parameter and only when OK closes the dialog.
 */
using System.Windows.Forms;
using SYBETRO.Expressions;

namespace SYBETRO.SYBETROControls
{
    /// <summary>
    /// Edits a SYBETRO expression; "Test" shows what it resolves to now.
    /// </summary>
    public class ExpressionTestForm : Form
    {
        private readonly TextBox _expression = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _resolved = new TextBox { Dock = DockStyle.Top, ReadOnly = true };

        private ExpressionTestForm(string expression)
        {
            Text = "SYBETRO Expression";
            ClientSize = new System.Drawing.Size(500, 90);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var test = new Button { Text = "Test" };
            // Test resolves the text as it stands in the box, so the preview reflects edits not
            // yet accepted and changes nothing in the caller's variable.
            test.Click += (s, e) => _resolved.Text = Expression.ResolveExpressions(_expression.Text);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancel, ok, test });
            // Docking runs from the last added control to the first, so the buttons take the
            // bottom, then _expression takes the top and _resolved sits just beneath it.
            Controls.AddRange(new Control[] { _resolved, _expression, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
            _expression.Text = expression;
        }

        /// <summary>Shows the dialog; on OK <paramref name="expression"/> is the edited text.</summary>
        public static DialogResult ShowExpressionDialog(ref string expression)
        {
            using (var form = new ExpressionTestForm(expression))
            {
                var result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    expression = form._expression.Text;
                }

                return result;
            }
        }
    }
}
