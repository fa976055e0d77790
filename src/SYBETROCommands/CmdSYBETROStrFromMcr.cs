/*
 * Macro command that opens the macro-to-string dialog without blocking the macro.
 */
using System.Windows.Forms;
using SYBETRO.Forms;
using SyvoZo.COM_SDK;
using static SyvoZo.COM_SDK.SYBETROCmdV2;
using IMPluginLib;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROStrFromMcr : SYBETROCmdV2
    {
        public CmdSYBETROStrFromMcr()
            : base("SYBETRO STRING FROM_MSCL DIALOG", "SYBETRO++ internal tool to convert a macro to a string that can be used inside a macro")
        {
        }

        protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
        {
            // A 10 ms WinForms timer delays creating and showing the non-modal dialog until the
            // message loop runs, so the command returns OK first. The tick handler stops the
            // timer, so only one dialog is opened.
            var tmr = new Timer() { Interval = 10, Enabled = true };
            tmr.Tick += (sender, args) =>
            {
                var frm = new StringFromMacroDialog();
                frm.Show();
                tmr.Stop();
            };

            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
