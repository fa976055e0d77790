using System.Windows.Forms;
using SYBETRO.PW;

namespace SYBETRO.Forms
{
    /// <summary>
    /// The wizard of the Valvivia PMP automation: Measure extracts the measured values of all
    /// features in the <see cref="EInspectionMode.ValviviaPmpAutomation"/> mode (Base.MeasureObject)
    /// and closes with OK; Cancel closes without measuring.
    /// </summary>
    public class ValviviaPMPAutomatedMeasure : Form
    {
        public ValviviaPMPAutomatedMeasure()
        {
            Text = "Valvivia PMP Automation";
            StartPosition = FormStartPosition.CenterParent;
            var measure = new Button { Text = "Measure", Dock = DockStyle.Bottom };
            measure.Click += (s, e) =>
            {
                Base.MeasureObject.Measure(EInspectionMode.ValviviaPmpAutomation);
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Extracts the measured values of all features with the Valvivia PMP automation." });
            Controls.Add(measure);
            Controls.Add(cancel);
            AcceptButton = measure;
            CancelButton = cancel;
        }
    }
}
