// Stand-in for the export writers of the SYBETRO++ format library (the formats are not described
// here). Each writes the plainest text form of the measurement document: a header line
// "# <header>", then one object a line with its name, nominal X Y Z and measured X Y Z (empty when
// not measured): DCG separated by ';', the master values (.xls) by tabs under a column-title line,
// as a spreadsheet program opens it. TextPrompt is the document-header dialog.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MsclEngine;
using SYBETRO.PW;
using SYBETRO.Tools.Math;

namespace SYBETRO.IO.Writers
{
    public static class MeasurementDocumentWriter
    {
        /// <summary>False when the type is unknown or the header dialog was cancelled.</summary>
        public static bool Write(string file, EExportType.Type type, bool showHeaderDialog, IList<PwProjectObject> objects)
        {
            Command.ProjectPropertiesNameGet(out MString project).Execute();
            string header = showHeaderDialog ? TextPrompt.Ask("Document header", "Header of the measurement document:", project.Value) : project.Value;
            if (header == null || type == EExportType.Type.Unknown)
                return false;
            string sep = type == EExportType.Type.DCG ? ";" : "\t";
            var lines = new List<string> { "# " + header };
            if (type == EExportType.Type.MasterValueXls)
                lines.Add(string.Join(sep, "Name", "X", "Y", "Z", "Measured X", "Measured Y", "Measured Z"));
            lines.AddRange(objects.Select(o => string.Join(sep, new[] { o.Name }.Concat(Values(o.Nominal)).Concat(Values(o.Measured)))));
            File.WriteAllLines(file, lines);
            return true;
        }

        internal static IEnumerable<string> Values(Vec3D v) =>
            v == null ? new[] { "", "", "" } : new[] { v.x, v.y, v.z }.Select(d => d.ToString("R", CultureInfo.InvariantCulture));
    }

    /// <summary>Asks for one line of text; null when cancelled.</summary>
    public class TextPrompt : Form
    {
        public TextBox Input { get; } = new TextBox { Dock = DockStyle.Top };

        public static string Ask(string title, string label, string text)
        {
            using (var form = new TextPrompt { Text = title })
            {
                form.Controls.Add(new Label { Text = label, Dock = DockStyle.Top });
                form.Input.Text = text;
                return form.ShowDialog() == DialogResult.OK ? form.Input.Text : null;
            }
        }

        private TextPrompt()
        {
            ClientSize = new Size(360, 90);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
            buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            Controls.Add(Input);
            Controls.Add(buttons);
        }
    }
}
