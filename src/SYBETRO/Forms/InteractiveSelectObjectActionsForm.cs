using System.Drawing;
using System.Windows.Forms;
using SYBETRO.PW;

namespace SYBETRO.Forms
{
    /// <summary>
    /// Asks, during one import, what to do with an object whose name PolyWorks already has: replace
    /// it or skip the imported one; "for all" keeps the answer for the rest of the import.
    /// </summary>
    public class InteractiveSelectObjectActionsForm : Form
    {
        private readonly Label _question = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly CheckBox _forAll = new CheckBox { Text = "Do this for all existing objects", Dock = DockStyle.Top };
        private PwObjAlreadyExistsAction? _answerForAll;

        public InteractiveSelectObjectActionsForm()
        {
            Text = "Object already exists";
            ClientSize = new Size(380, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
            buttons.Controls.Add(new Button { Text = "Replace", DialogResult = DialogResult.Yes });
            buttons.Controls.Add(new Button { Text = "Skip", DialogResult = DialogResult.No });
            Controls.Add(buttons);
            Controls.Add(_forAll);
            Controls.Add(_question);
        }

        /// <summary>Replace or skip the existing object <paramref name="name"/>; closing the window skips it.</summary>
        public PwObjAlreadyExistsAction Ask(string name)
        {
            if (_answerForAll.HasValue)
                return _answerForAll.Value;
            _question.Text = $"PolyWorks already has an object named \"{name}\".";
            var answer = ShowDialog() == DialogResult.Yes ? PwObjAlreadyExistsAction.Replace : PwObjAlreadyExistsAction.Skip;
            if (_forAll.Checked)
                _answerForAll = answer;
            return answer;
        }
    }
}
