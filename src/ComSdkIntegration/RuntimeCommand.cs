/*
 * Wraps a macro file as a runnable command. The constructor takes the command info, macro path and
 * directory from an McrCommand and derives two PDF documentation names from the file name. On
 * execution, the macro runs only if its file exists, with arguments built by PrepareArguments from
 * Args; the run's status becomes either a no-error or a failed return code.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using SyvoZo.Annotations;
using SyvoZo.COM_SDK;
using SyvoZo.COM_SDK.McrCommands;
using MsclEngine;

namespace SyvoZo.COM_SDK.McrCommands
{
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class RuntimeCommand : IntegratedCommand
    {
        public RuntimeCommand(McrCommand mcrCommand) : base(mcrCommand.CmdInfo)
        {
            MacroPath = mcrCommand.FilePath;
            FirstDocuDirectory = mcrCommand.Directory;
            // For a path ending in x.mcr this yields x.pdf and x.mcr.pdf.
            AdditionalDocuNames = new[] { Path.GetFileNameWithoutExtension(MacroPath)+".pdf", Path.GetFileName(MacroPath)+".pdf" };
        }

        protected override IMPluginLib.ECommandReturnCodes ExecuteInternal(IMPluginLib.IIMCommandArgumentEnum argEnum)
        {
            if (!ExecuteMacro(MacroPath))
            {
                return IMPluginLib.ECommandReturnCodes.eCommandFailed;
            }

            return IMPluginLib.ECommandReturnCodes.eNoError;
        }

        private bool ExecuteMacro(string macroPath)
        {
            // A missing file is logged and reported as failure without building or running a
            // command.
            if (!File.Exists(macroPath))
            {
                Log.Error($"Macro file does not exists: {macroPath}");
                return false;
            }
            Command command = new Command { DisableAdvancedErrorChecking = true };
            var arguments = PrepareArguments(Args, command);
            // ReturnStatus makes Execute hand back a bool, which ExecuteInternal maps to a return
            // code.
            bool execStatus = command.Append(Command.MacroExecExt(macroPath, arguments)).Execute(Command.ExecutionOptions.ReturnStatus);
            return execStatus;
        }

        protected override void InitInternal()
        {
        }

        string MacroPath { get; set; }

        [UsedImplicitly] // Used by debugger
        string DebuggerDisplay => $@"MacroFile: {Path.GetFileName(MacroPath)}, CommandName: {CmdNameGet()}";

        private static readonly SYBETRO.Tools.LoggingSystem.DLog.Logger Log = SYBETRO.Tools.LoggingSystem.DLog.LogManager.GetCurrentClassLogger();
    }
}
