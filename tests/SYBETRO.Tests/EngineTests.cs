using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using PolyWorks;
using SyvoZo.COM_SDK;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The engine rules the commands rest on, run through the stand-in host.</summary>
    public class EngineTests
    {
        /// <summary>One parameter of each type; the outputs are computed from the inputs.</summary>
        class AllTypesCmd : SYBETROCmdV2
        {
            /// <summary>
            /// Default 7 is what an empty first argument takes, as the second run of the first test
            /// shows (4 letters times 7 gives 28).
            /// </summary>
            readonly IntParam count = new IntParam("count", EParameterDirection.IN, 7);
            readonly DoubleParam factor = new DoubleParam("factor", EParameterDirection.IN);
            readonly StringArrayParam words = new StringArrayParam("words", EParameterDirection.IN);
            readonly IntArrayParam counts = new IntArrayParam("counts", EParameterDirection.OUT);
            readonly DoubleArrayParam scaled = new DoubleArrayParam("scaled", EParameterDirection.OUT);
            readonly StringParam joined = new StringParam("joined", EParameterDirection.OUT);

            public AllTypesCmd() : base("TEST ALL_TYPES", "test")
            {
                AddParameters(count, factor, words, counts, scaled, joined);
            }

            /// <summary>
            /// The parameters are read through implicit conversions (words to List&lt;string&gt;,
            /// count to int, factor to double), and the outputs are set through Variable.Value.
            /// With count 3, factor 0.5 and words {"ab","cde"}, the lengths 2 and 3 give counts
            /// {6,9}, scaled {1,1.5} and joined "ab+cde".
            /// </summary>
            protected override ECommandReturnCodes OnExecute(IIMCommandArgumentEnum argEnum)
            {
                List<string> w = words;
                counts.Variable.Value = w.Select(s => s.Length * count).ToList();
                scaled.Variable.Value = w.Select(s => s.Length * (double)factor).ToList();
                joined.Variable.Value = string.Join("+", w);
                return ECommandReturnCodes.ECRC_OK;
            }
        }

        /// <summary>Reads its arguments as other M-types than declared, and writes them back.</summary>
        class ConvertCmd : SYBETROSlimCmd
        {
            public ConvertCmd() : base("TEST CONVERT", "test") { }

            protected override void InitInternal(CComCmdInfo cmdInfo)
            {
                cmdInfo.CreateParam("number", EParameterDirection.IN, EParameterType.DOUBLE);
                cmdInfo.CreateParam("text", EParameterDirection.IN, EParameterType.STRING);
                cmdInfo.CreateParam("number as text", EParameterDirection.OUT, EParameterType.STRING);
                cmdInfo.CreateParam("text as list", EParameterDirection.OUT, EParameterType.STRING_ARRAY);
            }

            /// <summary>
            /// Reads the DOUBLE argument 0 as an MString and the STRING argument 1 as an
            /// MStringList, then writes them to outputs 2 and 3. So 2.5 becomes the text "2.5" and
            /// "x" becomes the one-element list {"x"}.
            /// </summary>
            protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum argEnum)
            {
                ComIO.OutStr(argEnum, 2, ComIO.In<MString>(argEnum, 0));
                ComIO.OutStrArr(argEnum, 3, ComIO.In<MStringList>(argEnum, 1).Value.ToArray());
                return ECommandReturnCodes.ECRC_OK;
            }
        }

        /// <summary>
        /// Every test in this class that needs the host gets it here, so Clear always follows
        /// Host.Start.
        /// </summary>
        static Host Started()
        {
            var host = Host.Start();
            host.Clear();
            return host;
        }

        [Fact]
        public void ArgumentsOfEachTypeAreReadAndOutputsWrittenBack()
        {
            var host = Started();
            var cmd = new AllTypesCmd();
            Assert.True(cmd.Init());

            // The outputs are named by the plain identifiers c, s and j in the argument string;
            // host.Variable reads them back by those names.
            string printed = host.Run(cmd, "3, 0.5, { \"ab\", \"cde\" }, c, s, j");

            Assert.Contains("-> ECRC_OK (0)", printed);
            Assert.Equal(new[] { "6", "9" }, host.Variable("c"));
            Assert.Equal(new[] { "1", "1.5" }, host.Variable("s"));
            Assert.Equal(new[] { "ab+cde" }, host.Variable("j"));

            host.Run("DECLARE w \"abcd\"");
            // The leading comma leaves count empty, and $w passes the declared variable; only the
            // first output, c, is named.
            host.Run(cmd, ", 2, $w, c");
            Assert.Equal(new[] { "28" }, host.Variable("c")); // the omitted count takes its default 7
        }

        [Fact]
        public void ArgumentsAreConvertedToTheTypeAsked()
        {
            var host = Started();
            var cmd = new ConvertCmd();
            Assert.True(cmd.Init());

            host.Run(cmd, "2.5, \"x\", t, l");

            Assert.Equal(new[] { "2.5" }, host.Variable("t"));
            Assert.Equal(new[] { "x" }, host.Variable("l"));
        }

        [Fact]
        public void AFailingCommandIsReportedNotThrown()
        {
            var host = Started();
            var cmd = new ConvertCmd();
            Assert.True(cmd.Init());
            // With a null argument enum the command fails inside Execute; the general error code
            // must come back instead of an exception.
            IIMCommandArgumentEnum noArguments = null;

            Assert.Equal(ECommandReturnCodes.ECRC_GENERAL_EXECUTION_ERROR, cmd.Execute(noArguments));
        }

        [Fact]
        public void ResourcesFollowTheUiLanguageAndFallBackToInvariant()
        {
            // The collection initializer takes culture, key and text triples. "de" has only a
            // description, so the menu location has to come from the invariant entry.
            var resources = new CommandResources
            {
                { CultureInfo.InvariantCulture, "desc", "Deletes" },
                { new CultureInfo("de"), "desc", "Löscht" },
                { CultureInfo.InvariantCulture, "menuLoc", "Edit\\Delete" },
            };
            var previous = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The UI culture is per thread and is put back in finally. de-DE finds the neutral
                // "de" text, while fr-FR has no entry and falls back to invariant.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Assert.Equal("Löscht", resources.Description);
                Assert.Equal("Edit\\Delete", resources.MenuLocation);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                Assert.Equal("Deletes", resources.Description);
                // No parameter description was added, so index 0 gives an empty string.
                Assert.Equal("", resources.GetParamDescription(0));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }

        [Fact]
        public void WrappersAndBuildersWriteMsclAndReadOutputsBack()
        {
            var host = Started();

            // The wrapper's MSCL text names the output variable by file.Name; after Execute, the
            // host's workspace file name has been read back into file.Value.
            var get = Command.ProjectPropertiesWorkspace_FilenameGet(out MString file);
            Assert.Equal($"PROJECT PROPERTIES WORKSPACE_FILENAME GET ( {file.Name} )", get.ToString().Trim());
            Assert.True(get.Execute());
            Assert.Equal(host.Project.WorkspaceFileName, file.Value);

            // Each Arg appends a value and then the separator given with it. A double and an int
            // are written as they are, and a string is quoted. The out argument creates an MDbl
            // whose variable name is written. cmd on the result of End is the built command.
            var built = new CommandBuilder<Command>().Hdr("FEATURE PRIMITIVE POINT CREATE ( ")
                .Arg(1.5, ", ").Arg(2, ", ").Arg("p 1", ", ").Arg(out MDbl d, " ").End().cmd;
            Assert.Equal($"FEATURE PRIMITIVE POINT CREATE ( 1.5, 2, \"p 1\", {d.Name} )", built.ToString().Trim());

            // FailNext makes the host fail its next call, so Execute returns false; the text was
            // still sent, as the last Received entry shows.
            host.FailNext();
            Assert.False(Command.TreeviewFeatureSelectAll().Execute());
            Assert.Equal("TREEVIEW FEATURE SELECT ALL ( )", host.Received.Last().Text.Trim());
        }

        [Fact]
        public void RuntimeMacroHeadersBecomeCommands()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The definition is an XML block in '#' comment lines. dir and type use the spellings
            // IN, OUT, DBL and DOUBLE, and default_value is given as text.
            File.WriteAllText(Path.Combine(dir, "area.pwmacro"), string.Join("\n",
                "# <MsclCommandInfo IsSequence=\"true\">",
                "#   <Name>RECT AREA</Name>",
                "#   <MenuLocation>Math\\Area</MenuLocation>",
                "#   <Description>Area of a rectangle</Description>",
                "#   <Arguments>",
                "#     <Arg desc=\"width\" dir=\"IN\" type=\"DBL\" default_value=\"2.5\"/>",
                "#     <Arg desc=\"area\" dir=\"OUT\" type=\"DOUBLE\"/>",
                "#   </Arguments>",
                "# </MsclCommandInfo>",
                "MACRO ECHO ( \"area\" )"));
            // The type MATRIX yields no command, which is why Assert.Single below finds only RECT
            // AREA.
            File.WriteAllText(Path.Combine(dir, "bad.pwmacro"),
                "# <MsclCommandInfo><Name>BAD</Name><Arguments><Arg desc=\"x\" dir=\"IN\" type=\"MATRIX\"/></Arguments></MsclCommandInfo>");

            // none.xsd is never written into dir.
            var commands = Mscl.ParseCommands(dir, Path.Combine(dir, "none.xsd"));

            var info = Assert.Single(commands).CmdInfo;
            Assert.Equal(Mscl.CmdNamePrefix + "RECT AREA", info.Name);
            Assert.True(info.IsSequence);
            info.ParamEnumGet().ParamGet(0, out IIMCommandParameter width);
            info.ParamEnumGet().ParamGet(1, out IIMCommandParameter area);
            Assert.Equal(2.5, width.DefaultValueGet());
            // OUT has the value 1, the same as edInOut, so an output parameter reports edInOut.
            Assert.Equal(EParameterDirection.edInOut, area.ParamDirGet());
            // A folder that does not exist gives an empty result, here with no schema path at all.
            Assert.Empty(Mscl.ParseCommands(Path.Combine(dir, "missing"), null));
        }
    }
}
