/*
 * Opens the Valvivia PMP automated measurement wizard from a menu entry under SYBETRO++. It loads
 * under the same flag as the PMP measure enable command.
 */
using IMPluginLib;
using MsclEngine.COM;
using SYBETRO.Forms;
using SYBETRO.PW;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// Command for Valvivia PMP Measure CMD 
    /// </summary>
    public class CmdSYBETROValviviaPMPAutomation : SYBETROCmd
    {
        /// <inheritdoc />
        public override bool ShouldLoad => CPolyWorksBase.UseValviviaPmpAutomation;

        /// <inheritdoc />
        protected override void InitInternal()
        {
            CommandInfo = new CComCmdInfo("SYBETRO VALVIVIA_PMP AUTOMATION" ,
                $"It starts wizard with automation process for Valvivia PMP measure");

            CommandInfo.MenuLocationSet("SYBETRO++\\Valvivia PMP Automation");
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            var form = new ValviviaPMPAutomatedMeasure();
            // ShowDialog is modal, so the command returns only after the wizard closes. It reports
            // CCRC_eOK whatever the dialog result is.
            form.ShowDialog();
            return ECommandReturnCodes.CCRC_eOK;
        }

    }
}
