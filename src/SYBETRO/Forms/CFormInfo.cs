using System.Drawing;
using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>The info (support) window of SYBETRO++: version, release, and the folders support asks for.</summary>
    public class CFormInfo : Form
    {
        public CFormInfo()
        {
            Text = "SYBETRO++";
            ClientSize = new Size(520, 200);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Read-only text, so it can be copied into a support request.
            Controls.Add(new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                Dock = DockStyle.Fill,
                Text = string.Join("\r\n",
                    "SYBETRO++ " + Base.Init.SYBETRO.Version,
                    $"Release {Base.Init.ReleaseDate:yyyy-MM-dd}, valid until {Base.Init.ExpiryDate:yyyy-MM-dd}",
                    "Plug-in folder: " + Base.Init.PolyWorks.PlugInDir,
                    "User folder (configuration, log): " + Base.Init.SYBETRO.UserDataDir),
            });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
