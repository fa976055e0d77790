// Minimal window: SYBETROCommands.cs needs the type to compile. SYBETRO TIPS, which opens it, is not
// registered (README, "Left out").
using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>The tips window of SYBETRO++.</summary>
    public class TipsForm : Form
    {
        /// <summary>A new tips window.</summary>
        public static TipsForm NewInstance => new TipsForm();

        public TipsForm()
        {
            Text = "SYBETRO++ Tips";
        }

        /// <summary>Shows the window (modeless).</summary>
        public void ShowTips() => Show();
    }
}
