// Minimal window: SYBETROCommands.cs needs the type to compile. SYBETRO LIBRARY and SYBETRO
// RUNTIME_MACROS_INFO, which open it, are not registered yet (README, "Left out").
using System.Windows.Forms;

namespace SYBETRO.Forms
{
    /// <summary>The macro library window of SYBETRO++; one at a time.</summary>
    public class SYBETROLibraryForm : Form
    {
        private static SYBETROLibraryForm _singleInstance;

        public SYBETROLibraryForm()
        {
            Text = "SYBETRO Library";
        }

        /// <summary>The open library window, or a new one once the last was closed.</summary>
        public static SYBETROLibraryForm SingleInstance =>
            _singleInstance == null || _singleInstance.IsDisposed ? _singleInstance = new SYBETROLibraryForm() : _singleInstance;
    }
}
