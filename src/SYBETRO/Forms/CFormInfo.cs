// Minimal window: SYBETROCommands.cs needs the type to compile. SYBETRO SUPPORT, which opens it,
// is not registered yet (README, "Left out").
using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>The info (about) window of SYBETRO++: product name and version.</summary>
    public class CFormInfo : Form
    {
        public CFormInfo()
        {
            Text = "SYBETRO++";
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = "SYBETRO++ " + Base.Init.SYBETRO.Version,
            });
        }
    }
}
