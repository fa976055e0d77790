using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using PolyWorks;
using SYBETRO.PW;
using SyvoZo.COM_SDK.McrCommands;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The build-time macro commands (BuildtimeCommands.GetCommands) run through the stand-in host.</summary>
    public class McrCommandsTests
    {
        /// <summary>Asks the host for its language into the output argument.</summary>
        class LanguageCmd : BuildtimeCommand
        {
            protected override void InitInternal()
            {
                CommandInfo = new CComCmdInfo("TEST LANGUAGE", "test");
                CommandInfo.CreateParam("mode", EParameterDirection.IN, EParameterType.STRING).StringDefaultValue = "all";
                CommandInfo.CreateParam("count", EParameterDirection.IN, EParameterType.Int).IntDefaultValue = 0;
                CommandInfo.CreateParam("language", EParameterDirection.OUT, EParameterType.STRING);
            }

            protected override Command PrepareMacroContent(IList<MsclArg> args) =>
                Command.Custom("CONFIG LANGUAGE GET ( " + args[2].MsclVal.Name + " )", trackExecution: false);
        }

        /// <summary>Commands whose macros leave input arguments unused (ALIGN_PROCESS2018: "not used anymore"; the two test commands).</summary>
        static readonly string[] InputsUnused = { "SYBETROParsedCmdAlignMacroSYBETRO_2018", "SYBETROParsedCmd_BuildTimeTest", "SYBETROParsedCmd_BuildTimeTestSequenceMacro" };

        public static IEnumerable<object[]> Listed() => BuildtimeCommands.GetCommands().Select(c => new object[] { c.GetType().Name });

        static Host Started()
        {
            var host = Host.Start();
            host.Clear();
            return host;
        }

        /// <summary>One argument per declared parameter, never its default; outputs are variables out0, out1 ...</summary>
        static string Arguments(Host host, CComCmdInfo info, List<string> values)
        {
            var args = new List<string>();
            for (int i = 0; i < info.ParamEnumGet().ParamsGetNb(); i++)
            {
                info.ParamEnumGet().ParamGet(i, out IIMCommandParameter p);
                string v;
                switch (p.ParamTypeGet())
                {
                    case EParameterType.Int: v = (41 + i).ToString(); break;
                    case EParameterType.DOUBLE: v = (2.5 + i).ToString(CultureInfo.InvariantCulture); break;
                    case EParameterType.STRING_ARRAY: v = $"{{ \"a{i}\", \"b{i}\" }}"; break;
                    case EParameterType.EPT_INT_ARR: v = $"{{ {i}, 7 }}"; break;
                    case EParameterType.EPT_DBL_ARR: v = $"{{ {i}.5, 7.5 }}"; break;
                    default: v = $"\"v{i}\""; break;
                }
                values.Add(v);
                if (p.ParamDirGet() == EParameterDirection.edInOut)
                {
                    host.Run($"DECLARE out{i} {v}");
                    v = "out" + i;
                }
                args.Add(v);
            }
            return string.Join(", ", args);
        }

        [Theory]
        [MemberData(nameof(Listed))]
        public void EachListedCommandHandsItsMacroToTheHost(string className)
        {
            var host = Started();
            var cmd = BuildtimeCommands.GetCommands().Single(c => c.GetType().Name == className);
            Assert.True(cmd.Init());
            var values = new List<string>();
            string argText = Arguments(host, cmd.CommandInfo, values);

            string printed = host.Run(cmd, argText);

            Assert.Contains($"{cmd.CmdNameGet()} -> ECRC_OK (0)", printed);
            var macro = host.Received.OrderByDescending(r => r.Text.Length).First();
            var declared = Regex.Matches(macro.Text, @"^DECLARE (mvar_\d+) (.*)$", RegexOptions.Multiline).Cast<Match>().ToList();
            Assert.Equal(values.Count, declared.Count);
            Assert.Equal(values.Count, Regex.Matches(macro.ScriptArguments ?? "", "\"\"").Count);
            string body = values.Count == 0 ? macro.Text : macro.Text.Substring(declared.Last().Index + declared.Last().Length);
            for (int i = 0; i < values.Count; i++)
            {
                Assert.Equal(values[i].Replace(" ", ""), declared[i].Groups[2].Value.Trim().Replace(" ", ""));
                if (argText.Contains("out" + i) || !InputsUnused.Contains(className))
                    Assert.Contains(declared[i].Groups[1].Value, body);
            }
        }
    }
}
