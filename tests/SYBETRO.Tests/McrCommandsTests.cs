/*
 * Checks the build-time macro commands end to end: each listed command, given one non-default
 * argument per parameter, must hand the host one macro that declares every argument as an mvar
 * variable and then uses it. Further tests cover arguments left out when they equal their default,
 * outputs written back by the host, texts that follow the UI culture, static flags that switch
 * menus and command loading, auto-update paused around the mirroring macro, and the help file
 * found next to the runtime macros.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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
                // The defaults all and 0 let the language test pass one argument equal to its
                // default and one that differs.
                CommandInfo.CreateParam("mode", EParameterDirection.IN, EParameterType.STRING).StringDefaultValue = "all";
                CommandInfo.CreateParam("count", EParameterDirection.IN, EParameterType.Int).IntDefaultValue = 0;
                CommandInfo.CreateParam("language", EParameterDirection.OUT, EParameterType.STRING);
            }

            /// <summary>
            /// args[2] is the output; the macro names its variable, so the host writes the language
            /// straight into it.
            /// </summary>
            protected override Command PrepareMacroContent(IList<MsclArg> args) =>
                Command.Custom("CONFIG LANGUAGE GET ( " + args[2].MsclVal.Name + " )", trackExecution: false);
        }

        /// <summary>Commands whose macros leave input arguments unused (ALIGN_PROCESS2018: "not used anymore"; the two test commands).</summary>
        static readonly string[] InputsUnused = { "SYBETROParsedCmdAlignMacroSYBETRO_2018", "SYBETROParsedCmd_BuildTimeTest", "SYBETROParsedCmd_BuildTimeTestSequenceMacro" };

        /// <summary>
        /// Only the class name goes into each row, and the test looks the command up again, so
        /// every run inits a fresh instance.
        /// </summary>
        public static IEnumerable<object[]> Listed() => BuildtimeCommands.GetCommands().Select(c => new object[] { c.GetType().Name });

        static Host Started()
        {
            var host = Host.Start();
            host.Clear();
            return host;
        }

        /// <summary>One argument per declared parameter, never its default; outputs are variables out0, out1 ...</summary>
        internal static string Arguments(Host host, CComCmdInfo info, List<string> values)
        {
            var args = new List<string>();
            // Walks the parameters in declared order and adds each literal to values, outputs
            // included, so that values lines up with the DECLARE lines checked later.
            for (int i = 0; i < info.ParamEnumGet().ParamsGetNb(); i++)
            {
                info.ParamEnumGet().ParamGet(i, out IIMCommandParameter p);
                string v;
                switch (p.ParamTypeGet())
                {
                    // Values are shifted by the parameter index: an Int at index 2 gets 43, a
                    // DOUBLE at index 1 gets 3.5 written with a dot in any culture, and a string
                    // at index 3 gets "v3".
                    case EParameterType.Int: v = (41 + i).ToString(); break;
                    case EParameterType.DOUBLE: v = (2.5 + i).ToString(CultureInfo.InvariantCulture); break;
                    case EParameterType.STRING_ARRAY: v = $"{{ \"a{i}\", \"b{i}\" }}"; break;
                    case EParameterType.EPT_INT_ARR: v = $"{{ {i}, 7 }}"; break;
                    case EParameterType.EPT_DBL_ARR: v = $"{{ {i}.5, 7.5 }}"; break;
                    default: v = $"\"v{i}\""; break;
                }
                values.Add(v);
                // Only edInOut parameters are passed as a variable, declared first as out plus the
                // index and holding the same literal; the others go in as the literal itself.
                if (p.ParamDirGet() == EParameterDirection.edInOut)
                {
                    host.Run($"DECLARE out{i} {v}");
                    v = "out" + i;
                }
                args.Add(v);
            }
            // For an Int, a string and an in-out string this gives 41, "v1", out2.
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
            // The longest text the host received is taken as the command's own macro.
            var macro = host.Received.OrderByDescending(r => r.Text.Length).First();
            var declared = Regex.Matches(macro.Text, @"^DECLARE (mvar_\d+) (.*)$", RegexOptions.Multiline).Cast<Match>().ToList();
            Assert.Equal(values.Count, declared.Count);
            // ScriptArguments must hold one empty quoted pair per parameter, matching the count of
            // DECLARE lines.
            Assert.Equal(values.Count, Regex.Matches(macro.ScriptArguments ?? "", "\"\"").Count);
            // The body is what follows the last DECLARE, so a variable's own DECLARE line does not
            // count as a use.
            string body = values.Count == 0 ? macro.Text : macro.Text.Substring(declared.Last().Index + declared.Last().Length);
            for (int i = 0; i < values.Count; i++)
            {
                // Spaces are dropped on both sides, so { 0, 7 } matches however the macro spaces
                // its array.
                Assert.Equal(values[i].Replace(" ", ""), declared[i].Groups[2].Value.Trim().Replace(" ", ""));
                // Outputs are always checked for use; inputs are skipped only for the commands in
                // InputsUnused.
                if (argText.Contains("out" + i) || !InputsUnused.Contains(className))
                    Assert.Contains(declared[i].Groups[1].Value, body);
            }
        }

        [Fact]
        public void ArgumentsEqualToTheirDefaultAreLeftOutAndOutputsComeBackFromTheHost()
        {
            var host = Started();
            host.Project.Language = "German";
            var cmd = new LanguageCmd();
            Assert.True(cmd.Init());
            host.Run("DECLARE lang \"none\"");

            string printed = host.Run(cmd, "\"all\", 3, lang");

            Assert.Contains("TEST LANGUAGE -> ECRC_OK (0)", printed);
            // mode is passed as all, its default, and is left out, so only count and language
            // remain as the two empty pairs.
            Assert.Equal("\"\" \"\"", host.Received.Single().ScriptArguments);
            Assert.Equal(new[] { "German" }, host.Variable("lang"));
            host.Project.Language = "English";
        }

        [Fact]
        public void TextsFollowTheUiLanguage()
        {
            // The UI culture belongs to the thread the other tests also run on, so it is restored
            // in finally.
            var previous = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Each culture gets a new command and its own Init before the texts are read.
                var texts = new[] { "de-DE", "en-US" }.Select(culture =>
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                    var cmd = new SYBETROParsedCmdCNC_CMM_CREATE_SEQUENCE_AUTOMATICALLY();
                    Assert.True(cmd.Init());
                    return cmd.CommandInfo.MenuLocation + " | " + cmd.CommandInfo.Description;
                }).ToList();

                Assert.StartsWith(Mscl.CmdMenuPrefix + @"Pelrebex-3d Makros\CNC-KMG Einrichtung\", texts[0]);
                Assert.Contains("| Erstellt den Messablauf", texts[0]);
                Assert.StartsWith(Mscl.CmdMenuPrefix + @"Pelrebex-3d macros\CNC CMM Setup\", texts[1]);
                Assert.Contains("| Creates the measurement sequence", texts[1]);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }

        [Fact]
        public void FlagsSwitchTheFlushAndGapMenusAndTheRegressionTestCommands()
        {
            try
            {
                var mirroring = new SYBETROParsedCmdMirroring();
                var test = new SYBETROParsedCmd_BuildTimeTest();
                Assert.True(mirroring.Init() && test.Init());
                Assert.Equal("", mirroring.MenuLocationGet());
                Assert.False(test.Loaded);

                // Both static flags are set together and reset in finally. The same mirroring
                // instance now reports the menu without a new Init, while Loaded needs a fresh
                // command.
                CPolyWorksBase.UseIxvivanFlushAndGap = CPolyWorksBase.EnableRegTestMode = true;
                test = new SYBETROParsedCmd_BuildTimeTest();
                Assert.True(test.Init());
                Assert.Equal(Mscl.CmdMenuPrefix + @"Spalt Bündigkeit\Spiegeln", mirroring.MenuLocationGet());
                Assert.True(test.Loaded);
            }
            finally
            {
                CPolyWorksBase.UseIxvivanFlushAndGap = CPolyWorksBase.EnableRegTestMode = false;
            }
        }

        [Fact]
        public void MirroringPausesAutoUpdateForItsMacro()
        {
            var host = Started();
            // With auto-update on, the host is expected to get three macros: one switching it off,
            // the mirror macro, then one setting it back to On.
            host.Project.AutoUpdate = "On";
            var cmd = new SYBETROParsedCmdMirroring();
            Assert.True(cmd.Init());

            host.Run(cmd, "");

            var texts = host.Received.Select(r => r.Text).ToList();
            Assert.Equal(3, texts.Count);
            Assert.Contains("PROJECT UPDATE AUTO_UPDATE ( \"Off\" )", texts[0]);
            Assert.Contains("EDIT OBJECT MIRROR ABOUT_PLANE", texts[1]);
            Assert.Equal("PROJECT UPDATE AUTO_UPDATE ( \"On\" )", texts[2].Trim());
            Assert.Equal("On", host.Project.AutoUpdate);
        }

        [Fact]
        public void TheHelpFileIsFoundInTheRuntimeMacrosFolderByTheNameWithoutPrefix()
        {
            Started();
            // An empty file is enough; the test checks only that DocuFileName points at it, and
            // deletes it afterwards.
            string pdf = Path.Combine(Base.Init.SYBETRO.RuntimeMacrosDir, "SV_MIRRORING.pdf");
            File.WriteAllText(pdf, "");
            try
            {
                var cmd = new SYBETROParsedCmdMirroring();
                Assert.True(cmd.Init());
                Assert.Equal(pdf, cmd.CommandInfo.DocuFileName);
            }
            finally
            {
                File.Delete(pdf);
            }
        }
    }
}
