using System.Collections.Generic;
using System.Linq;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// A command that declares its arguments, appends the macro content prepared
    /// by the derived class and executes the resulting macro.
    /// </summary>
    public abstract class BuildtimeCommand : IntegratedCommand
    {
        protected string _macroContent;

        protected abstract Command PrepareMacroContent(IList<MsclArg> args);

        /// <summary>
        /// Builds one argument-list token per argument whose value differs from its declared
        /// default; arguments equal to their int, double or string default add nothing, so the
        /// macro falls back to that default.
        /// </summary>
        private string GetArgsAsDummyString(List<MsclArg> args)
        {
            string result = string.Empty;
            args.ForEach(a =>
            {
                if (a.ParamInfo.GetDeafultIntValue().HasValue && a.MsclVal.Equals(a.ParamInfo.GetDeafultIntValue()))
                { //do not use value, use default instead
                }
                else if (a.ParamInfo.GetDeafultDoubleValue().HasValue && a.MsclVal.Equals(a.ParamInfo.GetDeafultDoubleValue()))
                { //do not use value, use default instead
                }
                else if (a.ParamInfo.GetDeafultStringValue() != null && a.MsclVal.Equals(a.ParamInfo.GetDeafultStringValue()))
                { //do not use value, use default instead
                }
                else
                {
                    // Each non-default argument becomes an empty quoted pair, separated by a space
                    // except after the last argument; three non-default args give "" "" "".
                    result += "\"\"" + (args.Last() == a ? "" : " ");
                }
            });
            return result;
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            var cmd = new Command()
            {
                DisableAdvancedErrorChecking = true,
                DisableMacroEcho = true
            };

            foreach (MsclArg arg in Args)
                cmd.Declare(arg.MsclVal);

            // Arguments are declared before the derived macro content is appended, so that content
            // can refer to them.
            cmd.Append(PrepareMacroContent(Args));

            // A failed macro run maps to a general execution error; there is no partial success.
            if (!cmd.Execute(CommandBase.ExecutionOptions.EXEC_NONE, GetArgsAsDummyString(Args)))
                return ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR;

            return ECommandReturnCodes.ECRC_OK;
        }
    }
}
