using System.Drawing;
using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>A window that shows a web page (set <c>webBrowser1.Url</c>).</summary>
    public class WebBrowserForm : Form
    {
        public WebBrowser webBrowser1 = new WebBrowser { Dock = DockStyle.Fill };

        public WebBrowserForm()
        {
            ClientSize = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(webBrowser1);
        }
    }
}
