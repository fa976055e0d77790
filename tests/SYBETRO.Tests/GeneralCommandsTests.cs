using System;
using System.IO;
using System.Linq;
using PolyWorks;
using SYBETRO.Tools;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>
    /// The general commands (configuration, error state, messages, log path, user name, shared
    /// variables, process execution), each run as a macro line through the stand-in host.
    /// </summary>
    public class GeneralCommandsTests : IDisposable
    {
        readonly Host host;

        public GeneralCommandsTests()
        {
            host = Host.Start();
            host.Clear();
            // Starts each test at error level 0, because the level stays until CLEAR.
            Run("SYBETRO ERR_STATE CLEAR ( )");
        }

        public void Dispose()
        {
            // Both lines run in one call, and collecting stops before the clear.
            Run("SYBETRO ERR_STATE COLLECT_MESSAGES ( 0 )\nSYBETRO ERR_STATE CLEAR ( )");
            Properties.Settings.Default.Language = "en";
            SYBETROTools.EnableMessages = true;
            // Logging is set up again here, as LOG_PATH in a test may have sent the log to a
            // temporary folder.
            Base.InitializeLogging();
            host.Clear();
        }

        string Run(string lines) => host.Run(lines);

        /// <summary>Runs one command line and returns its return code as the host printed it.</summary>
        int Code(string line)
        {
            string printed = Run(line);
            // The command name is the text before the first '(', for example "SYBETRO CONFIG
            // SET_VALUE". The host prints "name -> code name (number)" for it, so "... -> ECRC_OK
            // (0)" gives 0. Single throws if that line is missing or printed twice.
            string name = line.Substring(0, line.IndexOf('(')).Trim();
            string result = printed.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Single(l => l.StartsWith(name + " -> "));
            return int.Parse(result.Substring(result.LastIndexOf('(') + 1).TrimEnd(')'));
        }

        /// <summary>
        /// The configuration file and the default log are read from the SYBETRO++ folder of local
        /// application data.
        /// </summary>
        static string UserDataFile(string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYBETRO++", name);

        static string NewTempDir()
        {
            // A GUID in the name keeps the folders of separate runs apart.
            string dir = Path.Combine(Path.GetTempPath(), "sybetro-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ConfigValueIsSetByNameReadBackAndSaved()
        {
            try
            {
                // The key is section.property, and the value is text parsed into the property's
                // type.
                Assert.Equal(0, Code("SYBETRO CONFIG SET_VALUE ( \"IxvivanFlushAndGap.FgAngle\", \"12.5\" )"));
                // Reading with a lower-case key works, so the key lookup ignores case.
                Assert.Equal(0, Code("SYBETRO CONFIG GET_VALUE ( \"ixvivanflushandgap.fgangle\", angle )"));
                Assert.Equal(new[] { "12.5" }, host.Variable("angle"));
                Assert.Equal(12.5, SYBETROConfig.Default.IxvivanFlushAndGap.FgAngle);
                // SET_VALUE also saves, so the XML file already holds the new angle.
                Assert.Contains("<FgAngle>12.5</FgAngle>", File.ReadAllText(UserDataFile("SYBETROConfig.xml")));

                // An enum key takes a member name. Without the Valvivia PMP automation installed, the
                // next SYBETRO command turns that mode back to LocalCoordSystem and saves it.
                Assert.Equal(0, Code("SYBETRO CONFIG SET_VALUE ( \"Measurement.InspectionMode\", \"ValviviaPmpAutomation\" )"));
                Assert.Contains("<InspectionMode>ValviviaPmpAutomation</InspectionMode>", File.ReadAllText(UserDataFile("SYBETROConfig.xml")));
                Assert.Equal(0, Code("SYBETRO CONFIG GET_VALUE ( \"Measurement.InspectionMode\", mode )"));
                // This GET_VALUE is the next SYBETRO command, so it already sees LocalCoordSystem.
                Assert.Equal(new[] { "LocalCoordSystem" }, host.Variable("mode"));
                Assert.Contains("<InspectionMode>LocalCoordSystem</InspectionMode>", File.ReadAllText(UserDataFile("SYBETROConfig.xml")));
            }
            finally
            {
                // The values were saved to the user's file, so they are reset and saved again.
                SYBETROConfig.Default.IxvivanFlushAndGap.FgAngle = 0;
                SYBETROConfig.Default.Measurement.InspectionMode = PW.EInspectionMode.LocalCoordSystem;
                SYBETROConfig.Default.Save();
            }
        }

        [Fact]
        public void UnknownConfigKeyOrUnfittingValueFailsAndChangesNothing()
        {
            // v holds a known value, so the failed reads can be shown to leave it unchanged.
            Run("DECLARE v \"before\"");

            Assert.Equal(1, Code("SYBETRO CONFIG GET_VALUE ( \"General.NoSuchKey\", v )"));
            // A section name without a property fails like an unknown property.
            Assert.Equal(1, Code("SYBETRO CONFIG GET_VALUE ( \"General\", v )"));
            Assert.Equal(new[] { "before" }, host.Variable("v"));
            Assert.Equal(1, Code("SYBETRO CONFIG SET_VALUE ( \"NoSection.Key\", \"1\" )"));
            // "steep" does not parse as a double, so the call fails and FgAngle stays 0.0.
            Assert.Equal(1, Code("SYBETRO CONFIG SET_VALUE ( \"IxvivanFlushAndGap.FgAngle\", \"steep\" )"));
            Assert.Equal(0.0, SYBETROConfig.Default.IxvivanFlushAndGap.FgAngle);
            // The failures are logged as errors.
            Assert.Equal(0, Code("SYBETRO ERR_STATE GET_VALUE ( state )"));
            // Level 2 is the error level, as the next test shows.
            Assert.Equal(new[] { "2" }, host.Variable("state"));
        }

        [Fact]
        public void ErrorStateIsTheWorstLevelSinceClear()
        {
            // Levels are 0 for none, 1 for warning and 2 for error. The warning after the error
            // leaves the level at 2, because the worst level is kept until CLEAR.
            Run("SYBETRO ERR_STATE GET_VALUE ( s0 )\n" +
                "SYBETRO MESSAGE WARNING ( \"probe nearly worn\" )\n" +
                "SYBETRO ERR_STATE GET_VALUE ( s1 )\n" +
                "SYBETRO MESSAGE ERROR ( \"probe broken\" )\n" +
                "SYBETRO MESSAGE WARNING ( \"another warning\" )\n" +
                "SYBETRO ERR_STATE GET_VALUE ( s2 )\n" +
                "SYBETRO ERR_STATE CLEAR ( )\n" +
                "SYBETRO ERR_STATE GET_VALUE ( s3 )");

            Assert.Equal(new[] { "0" }, host.Variable("s0"));
            Assert.Equal(new[] { "1" }, host.Variable("s1"));
            Assert.Equal(new[] { "2" }, host.Variable("s2"));
            Assert.Equal(new[] { "0" }, host.Variable("s3"));
        }

        [Fact]
        public void MessagesAreLoggedAndCollectedWhileCollectingIsOn()
        {
            string text = "probe broken " + Guid.NewGuid().ToString("N");
            // Only messages between COLLECT_MESSAGES 1 and 0 are collected, but every message is
            // logged, including the one after collecting stops.
            Run("SYBETRO MESSAGE ERROR ( \"before collecting\" )\n" +
                "SYBETRO ERR_STATE COLLECT_MESSAGES ( 1 )\n" +
                $"SYBETRO MESSAGE ERROR ( \"{text}\" )\n" +
                "SYBETRO MESSAGE WARNING ( \"probe nearly worn\" )\n" +
                "SYBETRO ERR_STATE COLLECT_MESSAGES ( 0 )\n" +
                "SYBETRO MESSAGE ERROR ( \"after collecting\" )");

            Assert.Equal(0, Code("SYBETRO ERR_STATE GET_MESSAGES ( errors, warnings )"));
            Assert.Equal(new[] { text }, host.Variable("errors"));
            Assert.Equal(new[] { "probe nearly worn" }, host.Variable("warnings"));
            string log = File.ReadAllText(UserDataFile(Base.LogFileName));
            // A log line is tab-separated: timestamp, level, the class and method that logged, and
            // the text.
            Assert.Contains($"\tERROR\tCmdSYBETROMessageError.LogMessage\t{text}\t", log);
            Assert.Contains("after collecting", log);

            // After CLEAR nothing is collected, and GET_MESSAGES leaves errors at the "none" just
            // declared instead of emptying it.
            Run("SYBETRO ERR_STATE CLEAR ( )\nDECLARE errors \"none\"");
            Run("SYBETRO ERR_STATE GET_MESSAGES ( errors, warnings )");
            Assert.Equal(new[] { "none" }, host.Variable("errors"));
        }

        [Fact]
        public void EmptyMessageListsLeaveTheirOutputsUnset()
        {
            // The outputs are declared with a marker value, so an output the command leaves unset
            // can be seen.
            Run("SYBETRO ERR_STATE COLLECT_MESSAGES ( 1 )\n" +
                "SYBETRO MESSAGE WARNING ( \"only a warning\" )\n" +
                "DECLARE errors \"untouched\"\n" +
                "DECLARE warnings \"untouched\"\n" +
                "DECLARE lines \"untouched\"");

            Assert.Equal(0, Code("SYBETRO ERR_STATE GET_MESSAGES ( errors, warnings )"));
            Assert.Equal(new[] { "untouched" }, host.Variable("errors"));
            Assert.Equal(new[] { "only a warning" }, host.Variable("warnings"));

            Run("SYBETRO ERR_STATE CLEAR ( )");
            // After CLEAR there are no messages, so even the standard format leaves lines
            // untouched.
            Assert.Equal(0, Code("SYBETRO ERR_STATE GET_MESSAGES_FORMAT ( lines, \"\" )"));
            Assert.Equal(new[] { "untouched" }, host.Variable("lines"));
        }

        [Fact]
        public void CollectedMessagesAreFormattedAndABadFormatDoesNotThrow()
        {
            // In a format, {1} is the level, {2} the class, {3} the method and {4} the text. An
            // empty format gives the standard line: timestamp, level, class.method and text,
            // tab-separated with a trailing tab.
            Run("SYBETRO ERR_STATE COLLECT_MESSAGES ( 1 )\n" +
                "SYBETRO MESSAGE ERROR ( \"probe broken\" )\n" +
                "SYBETRO MESSAGE INFO ( \"measuring done\" )\n" +
                "SYBETRO ERR_STATE GET_MESSAGES_FORMAT ( own, \"{1}|{2}.{3}|{4}\" )\n" +
                "SYBETRO ERR_STATE GET_MESSAGES_FORMAT ( standard, \"\" )");

            Assert.Equal(new[] { "Error|CmdSYBETROMessageError.LogMessage|probe broken", "Info|CmdSYBETROMessageInfo.OnExecute|measuring done" },
                host.Variable("own"));
            string first = host.Variable("standard")[0];
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\tError\tCmdSYBETROMessageError.LogMessage\tprobe broken\t$", first);

            // {9} and the unclosed {1 make an invalid format, yet the command still returns 0 and
            // the line still holds the text.
            Assert.Equal(0, Code("SYBETRO ERR_STATE GET_MESSAGES_FORMAT ( bad, \"{9} {1\" )"));
            Assert.Contains("probe broken", host.Variable("bad")[0]);
        }

        /// <summary>
        /// With "de" the German text is used unless it is blank (a single space counts as blank);
        /// with "en" the English text is used unless it is empty. Errors, warnings and infos all
        /// follow the same choice.
        /// </summary>
        [Theory]
        [InlineData("de", "Probe broken", "Taster defekt", "Taster defekt")]
        [InlineData("de", "Probe broken", " ", "Probe broken")]
        [InlineData("en", "Probe broken", "Taster defekt", "Probe broken")]
        [InlineData("en", "", "Taster defekt", "Taster defekt")]
        public void MessageLanguageFollowsTheSettingWithFallback(string language, string english, string german, string expected)
        {
            Properties.Settings.Default.Language = language;
            Run("SYBETRO ERR_STATE COLLECT_MESSAGES ( 1 )\n" +
                $"SYBETRO MESSAGE ERROR ( \"{english}\", \"{german}\" )\n" +
                $"SYBETRO MESSAGE WARNING ( \"{english}\", \"{german}\" )\n" +
                $"SYBETRO MESSAGE INFO ( \"{english}\", \"{german}\" )\n" +
                "SYBETRO ERR_STATE GET_MESSAGES ( errors, warnings )\n" +
                "SYBETRO ERR_STATE GET_MESSAGES_FORMAT ( all, \"{1}:{4}\" )");

            Assert.Equal(new[] { expected }, host.Variable("errors"));
            Assert.Equal(new[] { expected }, host.Variable("warnings"));
            Assert.Contains("Info:" + expected, host.Variable("all"));
        }

        [Fact]
        public void ObjectErrorGoesToTheHostAndToTheLogWhenTheHostFails()
        {
            Properties.Settings.Default.Language = "de";
            // With "de" the German text goes to the host's MEASURE MACRO_SCRIPT OBJECT ERROR,
            // together with the object name.
            Assert.Equal(0, Code("SYBETRO MESSAGE OBJECT ERROR ( \"Circle 1\", \"Circle not measured\", \"Kreis nicht gemessen\" )"));
            Assert.Equal("MEASURE MACRO_SCRIPT OBJECT ERROR ( \"Circle 1\", \"Kreis nicht gemessen\" )", host.Received.Last().Text.Trim());

            Run("SYBETRO ERR_STATE COLLECT_MESSAGES ( 1 )");
            Assert.Equal(0, Code("SYBETRO ERR_STATE GET_VALUE ( state )"));
            // An object error that the host accepts leaves the error state at 0.
            Assert.Equal(new[] { "0" }, host.Variable("state"));
            // When the host call fails, the command still returns 0 and the text is collected as
            // an error instead; with no German text given, the English one is used.
            host.FailNext();
            Assert.Equal(0, Code("SYBETRO MESSAGE OBJECT ERROR ( \"Circle 2\", \"Circle not measured\" )"));
            Run("SYBETRO ERR_STATE GET_MESSAGES ( errors, warnings )");
            Assert.Equal(new[] { "Circle not measured" }, host.Variable("errors"));
        }

        [Fact]
        public void MessageBoxesAreSwitchedOffAndOn()
        {
            // The command is registered with the host under this name.
            Assert.Contains(host.Commands, c => c.CmdNameGet() == "SYBETRO MESSAGEBOX ENABLE");

            Assert.Equal(0, Code("SYBETRO MESSAGEBOX ENABLE ( 0 )"));
            Assert.False(SYBETROTools.EnableMessages);
            // Any nonzero value, here 2, switches messages on.
            Assert.Equal(0, Code("SYBETRO MESSAGEBOX ENABLE ( 2 )"));
            Assert.True(SYBETROTools.EnableMessages);
        }

        [Fact]
        public void UserNameIsTheAccountOfTheProcess()
        {
            Assert.Equal(0, Code("SYBETRO SYSTEM USER_NAME GET ( user )"));
            Assert.Equal(new[] { Environment.UserName }, host.Variable("user"));
        }

        [Fact]
        public void LogPathSendsTheLogToThatFolder()
        {
            string dir = NewTempDir();
            string text = "after the move " + Guid.NewGuid().ToString("N");

            // Later messages go to the log in dir and no longer to the default log file.
            Assert.Equal(0, Code($"SYBETRO SET LOG_PATH ( \"{dir}\" )"));
            Run($"SYBETRO MESSAGE WARNING ( \"{text}\" )");

            string log = Path.Combine(dir, Base.LogFileName);
            Assert.True(File.Exists(log));
            Assert.Contains(text, File.ReadAllText(log));
            Assert.DoesNotContain(text, File.ReadAllText(UserDataFile(Base.LogFileName)));
        }

        [Fact]
        public void LogPathRefusesAMissingOrInvalidFolder()
        {
            string missing = Path.Combine(NewTempDir(), "missing");

            Assert.Equal(3, Code($"SYBETRO SET LOG_PATH ( \"{missing}\" )"));
            // The message text is compared exactly as the command writes it.
            Assert.Equal("MACRO ECHO ( \"Given directory does not exists.\" )", host.Received.Last().Text.Trim());
            Assert.Equal(3, Code("SYBETRO SET LOG_PATH ( \"\" )"));
            Assert.Equal("MACRO ECHO ( \"Given path is not valid.\" )", host.Received.Last().Text.Trim());
            // A refused path is not created.
            Assert.False(Directory.Exists(missing));
        }

        [Fact]
        public void SharedVariableKeepsItsValueAndGivesTheDefaultForAnUnknownName()
        {
            // The name is fresh for each run because shared variables keep their values. Below,
            // the upper-case name finds the same variable, so lookup ignores case.
            string name = "SearchDist_" + Guid.NewGuid().ToString("N");

            // The third argument is the value given back for an unknown name; without it, the
            // output is an empty string.
            Assert.Equal(0, Code($"SYBETRO SHARED_VARIABLE GET_VALUE ( \"{name}\", d, 4 )"));
            Assert.Equal(new[] { "4" }, host.Variable("d"));
            Run($"SYBETRO SHARED_VARIABLE GET_VALUE ( \"{name}\", none )");
            Assert.Equal(new[] { "" }, host.Variable("none"));

            Assert.Equal(0, Code($"SYBETRO SHARED_VARIABLE SET_VALUE ( \"{name}\", 2.5 )"));
            Run($"SYBETRO SHARED_VARIABLE GET_VALUE ( \"{name.ToUpperInvariant()}\", d, 4 )");
            Assert.Equal(new[] { "2.5" }, host.Variable("d"));
        }

        [Fact]
        public void CommandExecRunsTheProgramAndEchoesItsOutput()
        {
            // Each line on standard output or standard error is echoed to the host with MACRO
            // ECHO, and rc receives the exit code 3.
            Assert.Equal(0, Code("SYBETRO COMMAND EXEC ( \"/bin/sh\", \"-c 'echo measured; echo warm >&2; exit 3'\", rc )"));

            Assert.Equal(new[] { "3" }, host.Variable("rc"));
            var echoes = host.Received.Select(r => r.Text).ToList();
            Assert.Contains(echoes, t => t.StartsWith("MACRO ECHO ( \"measured"));
            Assert.Contains(echoes, t => t.StartsWith("MACRO ECHO ( \"warm"));
        }

        [Fact]
        public void CommandExec2ReturnsTheExitCodeAndTheOutputLines()
        {
            Run("DECLARE lines \"\"");
            // EXEC2 puts the exit code in rc and each standard output line in lines: "a b" and
            // "c".
            Assert.Equal(0, Code("SYBETRO COMMAND EXEC2 ( \"/bin/sh\", \"-c 'echo a b; echo c; exit 2'\", rc, lines )"));
            Assert.Equal(new[] { "2" }, host.Variable("rc"));
            Assert.Equal(new[] { "a b", "c" }, host.Variable("lines"));

            Run("DECLARE quiet \"\"");
            // With output only on standard error, quiet stays "" and the error text is echoed
            // instead; the exit code is 0.
            Assert.Equal(0, Code("SYBETRO COMMAND EXEC2 ( \"/bin/sh\", \"-c 'echo only an error >&2'\", rc, quiet )"));
            Assert.Equal(new[] { "0" }, host.Variable("rc"));
            Assert.Equal(new[] { "" }, host.Variable("quiet"));
            Assert.StartsWith("MACRO ECHO ( \"only an error", host.Received.Last().Text);
        }
    }
}
