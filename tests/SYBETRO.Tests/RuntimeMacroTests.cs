/*
 * Covers runtime macros from three sides. Headers that the build-time commands write into their
 * macros are parsed against the shipped schema, and a sequence command is run through its
 * dispatcher. A copy of the installation, started as a separate process, picks up macros from its
 * runtime folder and runs the auto-start and toolbar macros. StartPolyWorks builds that copy,
 * writes the given files and the script into it, and returns the process's standard output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using PolyWorks;
using SyvoZo.COM_SDK.McrCommands;
using SyvoZo.Sequence;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>Runtime macro headers against the shipped schema, sequence dispatchers and the start-up hooks.</summary>
    public class RuntimeMacroTests
    {
        /// <summary>A sequence command that asks the host for its language into its output.</summary>
        class SequenceLanguageCmd : BuildtimeCommand
        {
            protected override void InitInternal()
            {
                // IsSequence marks it as a sequence command, which is what SequenceDispatcher
                // wraps.
                CommandInfo = new CComCmdInfo("TEST SEQUENCE LANGUAGE", "test") { IsSequence = true };
                CommandInfo.CreateParam("language", EParameterDirection.OUT, EParameterType.STRING);
            }

            protected override Command PrepareMacroContent(IList<MsclArg> args) =>
                Command.Custom("CONFIG LANGUAGE GET ( " + args[0].MsclVal.Name + " )", false);
        }

        /// <summary>
        /// Runs the script in a copy of the installation with the files given (paths in the copy; its user
        /// data folder is data/), as ./start.sh does, and returns what the stand-in PolyWorks printed.
        /// </summary>
        internal static string StartPolyWorks(string script, params (string Path, string Text)[] files)
        {
            // bin is made to end in exactly one slash, so Substring(bin.Length) yields paths
            // relative to the build folder; separators are written as /.
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/", copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Copies only files under SYBETRO++/ or de/ and the dll, exe and config files at the
            // top level.
            foreach (string file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories).Where(f => Regex.IsMatch(f.Substring(bin.Length), @"^(SYBETRO\+\+|de)/|^[^/]+\.(dll|exe|config)$")))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(copy + "/" + file.Substring(bin.Length)));
                File.Copy(file, copy + "/" + file.Substring(bin.Length));
            }
            // The given files are written after the copy, so they can replace copied ones; the
            // script always goes to run.mscl.
            foreach (var (path, text) in files.Append(("run.mscl", script)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(copy, path)));
                File.WriteAllText(Path.Combine(copy, path), text);
            }
            var start = new ProcessStartInfo("mono", "PolyWorks.exe run.mscl") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = copy };
            // Pointing XDG_DATA_HOME into the copy keeps its user data apart from the machine's,
            // which lets the auto-start test supply its own configuration under data/.
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(copy, "data");
            using (var polyWorks = Process.Start(start))
            {
                // Output is read before waiting, so a full pipe cannot hold the child process
                // before it exits.
                var output = polyWorks.StandardOutput.ReadToEndAsync();
                // The child must exit within 60 s or the test fails.
                Assert.True(polyWorks.WaitForExit(60000));
                return output.Result;
            }
        }

        [Fact]
        public void TheShippedSchemaTakesEveryHeaderOfTheRepoAndSkipsBadOnes()
        {
            var host = Host.Start();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            int headers = 0;
            // The headers as the host receives them inside the build-time macros.
            foreach (var cmd in BuildtimeCommands.GetCommands())
            {
                host.Clear();
                Assert.True(cmd.Init());
                host.Run(cmd, McrCommandsTests.Arguments(host, cmd.CommandInfo, new List<string>()));
                // The longest received text is the command's macro; only those with a header are
                // kept, as 0.pwmacro, 1.pwmacro and so on.
                string macro = host.Received.OrderByDescending(r => r.Text.Length).First().Text;
                if (macro.Contains("<MsclCommandInfo"))
                    File.WriteAllText(Path.Combine(dir, $"{headers++}.pwmacro"), macro);
            }
            // This header is expected to be refused by the schema for its FLOAT argument; both bad
            // names contain BAD for the check below.
            File.WriteAllText(Path.Combine(dir, "type.pwmacro"), "# <MsclCommandInfo><Name>BAD TYPE</Name><Arguments><Arg dir=\"IN\" type=\"FLOAT\"/></Arguments></MsclCommandInfo>");
            // The parser itself takes any Override; the schema does not.
            File.WriteAllText(Path.Combine(dir, "override.pwmacro"), "# <MsclCommandInfo><Name>BAD OVERRIDE</Name><Override>maybe</Override></MsclCommandInfo>");

            var commands = Mscl.ParseCommands(dir, SyvoZo.COM_SDK.IntegratedCommand.XsdPath);

            // Equal counts show that every header from the commands was accepted and both bad
            // files were dropped.
            Assert.True(headers > 90);
            Assert.Equal(headers, commands.Count);
            Assert.DoesNotContain(commands, c => c.CmdInfo.Name.Contains("BAD"));
        }

        [Fact]
        public void ASequenceDispatcherRunsItsCommandForTheHost()
        {
            var host = Host.Start();
            host.Clear();
            var cmd = new SequenceLanguageCmd();
            Assert.True(cmd.Init());
            var dispatcher = new SequenceDispatcher(cmd);
            Assert.True(dispatcher.HostCommmand.Init());
            host.Run("DECLARE seqLang \"none\"");

            // seqLang is passed as the output; the dispatcher's command is expected to send one
            // macro and leave the host's language in it.
            string printed = host.Run(dispatcher.HostCommmand, "seqLang");

            Assert.Contains("TEST SEQUENCE LANGUAGE -> ECRC_OK (0)", printed);
            Assert.Contains("CONFIG LANGUAGE GET", host.Received.Single().Text);
            Assert.Equal(new[] { host.Project.Language }, host.Variable("seqLang"));
        }

        [Fact]
        public void MacrosOfTheRuntimeFolderBecomeCommandsThatRunAndReplaceBuiltInOnes()
        {
            var host = Host.Start();
            // Picks the first built-in that inits, is loaded and takes no parameters, so the
            // script can call it with empty brackets.
            var builtIn = BuildtimeCommands.GetCommands().First(c => c.Init() && c.Loaded && c.CommandInfo.ParamEnumGet().ParamsGetNb() == 0);
            // A copy of the installation, with macros of its own.
            string output = StartPolyWorks($"DECLARE twice\nSYBETRO MCR TEST TWICE ( \"ab\", twice )\n{builtIn.CmdNameGet()} ( )\nSYBETRO MCR TEST BAD ( 1 )\n",
                ("SYBETRO++/RuntimeMacros/Twice.pwmacro", "# <MsclCommandInfo>\n#  <Name>TEST TWICE</Name>\n#  <Arguments>\n#   <Arg desc=\"Text\" dir=\"IN\" type=\"STRING\" />\n" +
                    "#   <Arg desc=\"Twice\" dir=\"OUT\" type=\"STRING\" />\n#  </Arguments>\n# </MsclCommandInfo>\nDECLARE text $1\nSET $2 \"${text}${text}\"\n"),
                ("SYBETRO++/RuntimeMacros/Replace.pwmacro", $"# <MsclCommandInfo><Name>{builtIn.CmdNameGet().Substring(Mscl.CmdNamePrefix.Length)}</Name></MsclCommandInfo>\nMACRO ECHO ( \"replaced\" )\n"),
                ("SYBETRO++/RuntimeMacros/Bad.pwmacro", "# <MsclCommandInfo><Name>TEST BAD</Name><Arguments><Arg dir=\"IN\" type=\"FLOAT\"/></Arguments></MsclCommandInfo>\n"));

            // one command more: the new one; the replacing one takes the built-in's place, the bad one is skipped
            Assert.Contains($"{host.Commands.Count + 1} commands", output);
            // The Twice macro stores $1 in text and sets $2 to it twice, so ab comes back as abab.
            Assert.Contains("SYBETRO MCR TEST TWICE -> ECRC_OK (0)\n  twice = abab", output);
            // Replace.pwmacro carries the built-in's name without the command prefix, so running
            // the built-in's name echoes replaced.
            Assert.Contains("replaced", output);
            // The FLOAT argument keeps Bad.pwmacro from becoming a command, so no result line for
            // it appears.
            Assert.DoesNotContain("SYBETRO MCR TEST BAD ->", output);
        }

        [Fact]
        public void TheManagerGivesEachLoadedSequenceCommandADispatcher()
        {
            Host.Start();
            var sequences = Base.GetBuildAndRunTimeCommands().Where(c => c.Loaded && c.CommandInfo.IsSequence).ToList();

            Assert.NotEmpty(sequences);
            // Same commands, in the same order, as the dispatchers the manager keeps.
            Assert.Equal(sequences, Base.GetSequenceCommands().Select(d => d.Command));
        }

        [Fact]
        public void TheAutoStartMacroAndTheToolbarReachTheHostAfterLoading()
        {
            // The macro file is never created; the test only looks for the MACRO EXEC line that
            // names it.
            string macro = Path.Combine(Path.GetTempPath(), "autostart.pwmacro");
            string output = StartPolyWorks("MACRO ECHO ( \"loaded\" )\n",
                ("data/SYBETRO++/SYBETROConfig.xml", $"<SYBETROConfig><AutoStart><MacroPath>{macro}</MacroPath><Delay>1</Delay></AutoStart></SYBETROConfig>"),
                ("SYBETRO++/Toolbar.pwmacro", "# toolbar\n"));

            // They run once the host pumps its messages again, after loading.
            Assert.Matches($@"loaded\n(.*\n)*\[Inspector\] MACRO EXEC \( ""{Regex.Escape(macro)}"" \)", output);
            // The toolbar macro must be executed from the SYBETRO++ folder of the copy, again
            // after the echo.
            Assert.Matches(@"loaded\n(.*\n)*\[Inspector\] MACRO EXEC \( "".*/SYBETRO\+\+/Toolbar\.pwmacro"" \)", output);
        }
    }
}
