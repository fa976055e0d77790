/*
 * Macro command that passes an input string through Expression.ResolveExpressions and writes the
 * returned text to an out string parameter.
 */
using SYBETRO.Expressions;
using SyvoZo.COM_SDK;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.SYBETROCommands
{
    public class CmdSYBETROStrExpressionResolve : SYBETROSlimCmd
    {
        public CmdSYBETROStrExpressionResolve():base("SYBETRO STRING EXPRESSION RESOLVE", "Resolves a SYBETRO Expression")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            // Here the input is added first, so ExecuteInternal reads index 0 and writes index 1.
            // This is the reverse of the expression config command.
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Expression String", EParameterDirection.ecp_in, EParameterType.ept_string)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Resolved String", EParameterDirection.ecp_out, EParameterType.ept_string)));
        }

        /// <inheritdoc />
        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            // The raw text is taken from MString.Value. Resolution runs synchronously on the
            // calling thread.
            string input = Expression.ResolveExpressions(ComIO.In<MString>(argEnum, 0).Value);
            ComIO.OutStr(argEnum, 1, input);
            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
