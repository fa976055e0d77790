using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>
    /// A form the user never sees: created (and shown and hidden once, for its handle) on the UI
    /// thread, it runs the callbacks of the TCP/IP receive loops on that thread.
    /// </summary>
    public class UiSyncForm : Form
    {
        public UiSyncForm()
        {
            ShowInTaskbar = false;
            Opacity = 0;
        }
    }
}
