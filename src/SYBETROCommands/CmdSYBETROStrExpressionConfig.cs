/*
 * Macro command that opens the expression dialog, pre-filled with an optional initial string, and
 * passes the edited expression back to the macro. Confirming with OK writes the text to the out
 * parameter at index 0. Any other dialog result leaves that parameter unset and reports a user
 * abort.
 */
using System.Windows.Forms;
using SYBETRO.SYBETROControls;
using SYBETRO.Expressions;
using SyvoZo.COM_SDK;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROStrExpressionConfig : SYBETROSlimCmd
    {
        public CmdSYBETROStrExpressionConfig():base("SYBETRO STRING EXPRESSION CONFIG", "Opens SYBETRO Expression Dialog to configure a Expression")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // The order in which parameters are added fixes the indices used below: index 0 is the
            // output and index 1 is the initial string.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Expression-String", EParameterDirection.ecp_out, EParameterType.ept_string)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Initial String", EParameterDirection.ecp_in, EParameterType.ept_string) { StringDefaultValue = string.Empty }));
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            string input = ComIO.In<MString>(argEnum, 1);
            // input is passed by ref, so the dialog's edits replace it before it is written out.
            if (ExpressionTestForm.ShowExpressionDialog(ref input) == DialogResult.OK)
            {
                ComIO.OutStr(argEnum, 0, input);
                return ECommandReturnCodes.ECRC_OK;
            }
            return ECommandReturnCodes.ECRC_USER_ABORT;
           
        }
    }
}
