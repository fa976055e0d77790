using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    /// <summary>
    /// SYBETRO COMMAND EXEC2 ( program, arguments, exitCode, outputLines ): like SYBETRO COMMAND EXEC,
    /// runs a program (hidden, without a shell) and waits for it, but hands its standard output back
    /// as a list of lines instead of echoing it. Output that is empty leaves the lines variable as it
    /// was. What the program writes to standard error is echoed (MACRO ECHO). The program runs in the
    /// host's working folder.
    /// </summary>
    public class CmdSYBETROCommandExec2 : SYBETROSlimCmd
    {
        public CmdSYBETROCommandExec2()
            : base("SYBETRO COMMAND EXEC2", "Starts a program or FileName and returns the exit code and the lines of its output")
        {
        }

        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.CreateParam("FileName", EParameterDirection.IN, EParameterType.STRING);
            cmdInfo.CreateParam("Arguments", EParameterDirection.IN, EParameterType.STRING).StringDefaultValue = "";
            cmdInfo.CreateParam("ExitCode", EParameterDirection.OUT, EParameterType.Int);
            cmdInfo.CreateParam("Output lines", EParameterDirection.OUT, EParameterType.STRING_ARRAY);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
        {
            var psi = new ProcessStartInfo(ComIO.In<MString>(argEnum, 0), ComIO.In<MString>(argEnum, 1).Value ?? "")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };

            string output, error;
            int exitCode;
            using (Process proc = Process.Start(psi))
            {
                // Both streams are read at once, so a program that fills one of them cannot block.
                Task<string> errorTask = proc.StandardError.ReadToEndAsync();
                output = proc.StandardOutput.ReadToEnd();
                error = errorTask.Result;
                proc.WaitForExit();
                exitCode = proc.ExitCode;
            }

            ComIO.OutInt(argEnum, 2, exitCode);
            string[] lines = Lines(output);
            if (lines.Length > 0)
            {
                ComIO.OutStrArr(argEnum, 3, lines);
            }

            if (error.Length > 0)
            {
                Command.MacroEcho(error).Execute();
            }

            return ECommandReturnCodes.ECRC_OK;
        }

        /// <summary>The lines of the text; the line break after the last line ends it, it starts no empty line.</summary>
        private static string[] Lines(string text)
        {
            var lines = text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            if (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }

            return lines.ToArray();
        }
    }
}
