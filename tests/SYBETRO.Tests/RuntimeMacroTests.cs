using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
                CommandInfo = new CComCmdInfo("TEST SEQUENCE LANGUAGE", "test") { IsSequence = true };
                CommandInfo.CreateParam("language", EParameterDirection.OUT, EParameterType.STRING);
            }

            protected override Command PrepareMacroContent(IList<MsclArg> args) =>
                Command.Custom("CONFIG LANGUAGE GET ( " + args[0].MsclVal.Name + " )", false);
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
                string macro = host.Received.OrderByDescending(r => r.Text.Length).First().Text;
                if (macro.Contains("<MsclCommandInfo"))
                    File.WriteAllText(Path.Combine(dir, $"{headers++}.pwmacro"), macro);
            }
            File.WriteAllText(Path.Combine(dir, "type.pwmacro"), "# <MsclCommandInfo><Name>BAD TYPE</Name><Arguments><Arg dir=\"IN\" type=\"FLOAT\"/></Arguments></MsclCommandInfo>");
            // The parser itself takes any Override; the schema does not.
            File.WriteAllText(Path.Combine(dir, "override.pwmacro"), "# <MsclCommandInfo><Name>BAD OVERRIDE</Name><Override>maybe</Override></MsclCommandInfo>");

            var commands = Mscl.ParseCommands(dir, SyvoZo.COM_SDK.IntegratedCommand.XsdPath);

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

            string printed = host.Run(dispatcher.HostCommmand, "seqLang");

            Assert.Contains("TEST SEQUENCE LANGUAGE -> ECRC_OK (0)", printed);
            Assert.Contains("CONFIG LANGUAGE GET", host.Received.Single().Text);
            Assert.Equal(new[] { host.Project.Language }, host.Variable("seqLang"));
        }

        [Fact]
        public void TheAutoStartMacroAndTheToolbarReachTheHostAfterLoading()
        {
            var host = Host.Start();
            host.Clear();
            var config = SYBETROConfig.Default.AutoStart;
            string macro = Path.Combine(Path.GetTempPath(), "autostart.pwmacro");
            config.MacroPath = macro;
            config.Delay = 1;
            File.WriteAllText(Base.ToolbarMacroPath, "# toolbar\n");
            try
            {
                Base.InitAutoStartMacroDelayed();
                Base.InitToolbarDelayed();
                var expected = new[] { $"MACRO EXEC ( \"{macro}\" )", $"MACRO EXEC ( \"{Base.ToolbarMacroPath}\" )" };
                Assert.Empty(host.Received.Select(r => r.Text.Trim()).Intersect(expected));

                // They run once the host pumps its messages again.
                var watch = Stopwatch.StartNew();
                while (host.Received.Count < 2 && watch.ElapsedMilliseconds < 5000)
                    Application.DoEvents();

                Assert.Equal(expected.OrderBy(t => t), host.Received.Select(r => r.Text.Trim()).OrderBy(t => t));
            }
            finally
            {
                config.MacroPath = new SYBETROConfig.AutoStartSection().MacroPath;
                config.Delay = new SYBETROConfig.AutoStartSection().Delay;
                File.Delete(Base.ToolbarMacroPath);
            }
        }
    }
}
