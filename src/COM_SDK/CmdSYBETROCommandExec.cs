/*
 * Registers a host command that launches a program with an argument string and waits for it to
 * exit. It returns the process exit code. While the method blocks, standard output and standard
 * error are collected asynchronously into separate buffers. Once the process finishes, each
 * non-empty buffer is echoed to the host through MacroEcho, output first and errors last.
 */
using System.Diagnostics;
using System.Text;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using static MsclEngine.COM.ComIO;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROCommandExec : SYBETROSlimCmd
    {
        public CmdSYBETROCommandExec() : base("SYBETRO COMMAND EXEC", "Starts a program or FileName and returns the exit code")
        {
        }

        /// <summary>
        /// Index 0 is the program, 1 is its whole argument string, and 2 is the exit code output.
        /// </summary>
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("FileName", EParameterDirection.eIn, EParameterType.eString)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Arguments", EParameterDirection.eIn, EParameterType.eString)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("ExitCode", EParameterDirection.eOut, EParameterType.eInt)));
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            MString p_filename = In<MString>(iIMComArgEnum, 0);
            MString p_args = In<MString>(iIMComArgEnum, 1);


            ProcessStartInfo psi = new ProcessStartInfo((string) p_filename, (string) p_args);
            // UseShellExecute must be false for the streams to be redirected. The child gets no
            // window and runs with the root of drive C as its working directory, so relative paths
            // in the arguments resolve against that folder.
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;

            psi.WorkingDirectory = "C:\\";
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;

            using (Process proc = Process.Start(psi))
            {
                StringBuilder sbOutput = new StringBuilder();
                StringBuilder sbError = new StringBuilder();

                // Each handler runs once per line. A null Data marks the end of the stream and is
                // skipped, so the buffers only hold real lines.
                proc.OutputDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                    {
                        sbOutput.AppendLine(e.Data);
                    }
                };

                proc.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                    {
                        sbError.AppendLine(e.Data);
                    }
                };

                // Reading starts before the wait. This keeps either pipe from filling up and
                // stalling the child while this thread blocks.
                proc.BeginErrorReadLine();
                proc.BeginOutputReadLine();
                // With redirected streams, the parameterless WaitForExit also waits for both
                // streams to reach their end. So both buffers are complete when they are checked
                // below.
                proc.WaitForExit();

                if (sbOutput.Length > 0)
                {
                    ((CommandBase) Command.MacroEcho(sbOutput.ToString())).Execute();
                }

                // A nonzero exit code does not change the command's return value. The caller has
                // to read ExitCode to notice a failure.
                MInt o_exitCode = ComIO.Out<MInt>(iIMComArgEnum);
                o_exitCode.Value = proc.ExitCode;
                o_exitCode.Write(iIMComArgEnum, 2);

                if (sbError.Length > 0)
                {
                    ((CommandBase) Command.MacroEcho(sbError.ToString())).Execute();
                }
            }

            return ECommandReturnCodes.eSuccess;
        }
    }
}
