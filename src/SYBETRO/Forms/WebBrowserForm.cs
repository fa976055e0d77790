// Minimal window: SYBETROCommands.cs needs the type to compile. The commands that open it (SYBETRO
// SUPPORT in the Ralsaro variant, SYBETRO WEB_BROWSER SHOW) are not registered yet (README, "Left out").
using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>A window that shows one web page (set <c>webBrowser1.Url</c>).</summary>
    public class WebBrowserForm : Form
    {
        public WebBrowser webBrowser1;

        public WebBrowserForm()
        {
            webBrowser1 = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(webBrowser1);
        }
    }
}
