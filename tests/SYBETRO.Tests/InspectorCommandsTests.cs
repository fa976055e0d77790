/*
 * Runs the inspector commands as macro lines through Host against the project's object table. It
 * checks the printed return codes, the output variables and the exact command lines Host received.
 * xUnit makes a fresh instance per test: the constructor clears the host's record and the object
 * table and turns SYBETROTools messages off, and Dispose undoes both. Add places objects with
 * nominal and measured coordinates and an optional custom property. ReceivedLines flattens the
 * received texts into trimmed lines, optionally from a marker on. TempFile writes point clouds for
 * the distance commands.
 */
using System;
using System.IO;
using System.Linq;
using PolyWorks;
using SYBETRO.Tools;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>
    /// The inspector commands on the PolyWorks object model (extraction, comparison, naming
    /// convention, minimum distances), run as macro lines through the stand-in host, whose object
    /// table holds the project's objects.
    /// </summary>
    public class InspectorCommandsTests : IDisposable
    {
        readonly Host host;

        public InspectorCommandsTests()
        {
            host = Host.Start();
            host.Clear();
            host.Project.Objects.Clear();
            // Turned off for each test and back on in Dispose, so the change stays within this
            // class.
            SYBETROTools.EnableMessages = false;
        }

        public void Dispose()
        {
            host.Project.Objects.Clear();
            SYBETROTools.EnableMessages = true;
            host.Clear();
        }

        void Add(string name, bool selected, double[] nominal, double[] measured = null, string property = null, string value = null)
        {
            // A null measured array means the object has no measured value, as "OPEN" in the
            // comparison uses.
            var o = new ProjectObject { Name = name, Selected = selected, Nominal = nominal, Measured = measured };
            if (property != null)
                o.Custom[property] = value;
            host.Project.Objects.Add(o);
        }

        /// <summary>The texts received after the first one that contains <paramref name="marker"/>, one line each.</summary>
        string[] ReceivedLines(string marker = "") =>
            host.Received.SelectMany(r => LinesOf(r.Text)).SkipWhile(l => !l.Contains(marker)).ToArray();

        /// <summary>
        /// Trim also removes a trailing "\r", and a multi-line text becomes several entries.
        /// </summary>
        static string[] LinesOf(string text) => text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();

        static string TempFile(string text)
        {
            // The "N" format gives 32 hex digits without dashes, so each call gets its own file
            // name.
            string file = Path.Combine(Path.GetTempPath(), "sybetro-test-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void RpsAlignmentRunsTheAlignMacroAndReportsItsFailure()
        {
            try
            {
                // SYBETROConfig.Default is shared, so both values are set back to 0 and false in
                // finally.
                SYBETROConfig.Default.Alignment.RpsSafetyFactor = 0.25;
                SYBETROConfig.Default.Alignment.Updateable = true;
                Assert.Contains("SYBETRO EXTRACT RPS_ALIGNMENT -> ECRC_OK (0)", host.Run("SYBETRO EXTRACT RPS_ALIGNMENT ( )"));
                // The safety factor 0.25 and the 1 from Updateable = true show up in the single
                // macro line sent.
                Assert.Equal("SYBETRO MCR ALIGN_PROCESS2018( 0 , 0.25 , 1)", host.Received.Last().Text);

                // After FailNext, the same run is expected to report ECRC_GENERAL_EXECUTION_ERROR
                // (1).
                host.FailNext();
                Assert.Contains("SYBETRO EXTRACT RPS_ALIGNMENT -> ECRC_GENERAL_EXECUTION_ERROR (1)", host.Run("SYBETRO EXTRACT RPS_ALIGNMENT ( )"));
            }
            finally
            {
                SYBETROConfig.Default.Alignment.RpsSafetyFactor = 0;
                SYBETROConfig.Default.Alignment.Updateable = false;
            }
        }

        [Fact]
        public void MeasuredValuesAreExtractedInEachObjectsLocalAlignment()
        {
            Add("A", false, new double[] { 1, 2, 3 });
            // Only B carries the local alignment group LA1. A and C have none.
            Add("B", false, new double[] { 1, 2, 3 }, null, "SYBETRO.LOCAL_ALIGN_GROUP", "LA1");
            Add("C", false, new double[] { 1, 2, 3 });

            Assert.Contains("SYBETRO EXTRACT MEASURED -> ECRC_OK (0)", host.Run("SYBETRO EXTRACT MEASURED ( )"));

            // Starts at the first alignment activation and drops the TREEVIEW and DECLARE lines in
            // between.
            var extract = ReceivedLines("ALIGN DATA_ALIGNMENT ACTIVE").Where(l => !l.StartsWith("TREEVIEW") && !l.StartsWith("DECLARE")).ToArray();
            // Objects without a group are extracted together under "RPS-System". The variable name
            // ends in generated digits, hence the pattern.
            Assert.Matches("^ALIGN DATA_ALIGNMENT ACTIVE \\( \\$mvar_\\d+, \"RPS-System\", \"On\" \\)$", extract[0]);
            Assert.Equal("MEASURE EXTRACT MEASURED ( { \"A\", \"C\" } )", extract[1]);
            // Each group's alignment is activated before its objects are extracted.
            Assert.Matches("^ALIGN DATA_ALIGNMENT ACTIVE \\( \\$mvar_\\d+, \"LA1\", \"On\" \\)$", extract[2]);
            Assert.Equal("MEASURE EXTRACT MEASURED ( { \"B\" } )", extract[3]);
        }

        [Fact]
        public void CompareListsObjectsBeyondTheDeviationAndThoseWithoutMeasured()
        {
            Add("SAME", false, new double[] { 10, 0, 0 }, new double[] { 10, 0, 0.1 });
            Add("AT_LIMIT", false, new double[] { 10, 0, 0 }, new double[] { 10.5, 0, 0 });
            // With limit 0.5: SAME is 0.1 off and AT_LIMIT exactly 0.5, so neither is listed.
            // MOVED is √(0.09 + 0.16008001) ≈ 0.50008, so only a deviation strictly beyond the
            // limit counts.
            Add("MOVED", false, new double[] { 10, 0, 0 }, new double[] { 10, 0.3, 0.4001 });
            Add("OPEN", false, new double[] { 10, 0, 0 });

            Assert.Contains("SYBETRO COMPARE_NOM_MEAS -> ECRC_OK (0)", host.Run("SYBETRO COMPARE_NOM_MEAS ( changed, unmeasured, 0.5 )"));
            Assert.Equal(new[] { "MOVED" }, host.Variable("changed"));
            Assert.Equal(new[] { "OPEN" }, host.Variable("unmeasured"));
        }

        [Fact]
        public void NamingConventionSetsSideMarkersFromTheNominalY()
        {
            // PT_L_01 at y 500 becomes PT_R_01, and "R2 - mirror" at y −20 becomes L2 with its
            // suffix gone. SLOT3, whose strategy property is InvDirection, gains "R". HOLE_R_7 at
            // y 0, the unmarked HOLE7 and the unselected PT_L_02 keep their names.
            Add("PT_L_01", true, new double[] { 0, 500, 0 });
            Add("R2 - mirror", true, new double[] { 0, -20, 0 });
            Add("SLOT3", true, new double[] { 0, 200, 0 }, null, "SYBETRO.MEASURE_STRATEGY", "InvDirection");
            Add("HOLE_R_7", true, new double[] { 0, 0, 0 });
            Add("SL_L_2", true, new double[] { 0, 500, 0 });
            Add("HOLE7", true, new double[] { 0, 500, 0 });
            Add("PT L 3", true, new double[] { 0, 500, 0 });
            Add("PT_L_02", false, new double[] { 0, 500, 0 });

            Assert.Contains("SYBETRO CHECK NAMING_CONVENTION -> ECRC_OK (0)", host.Run("SYBETRO CHECK NAMING_CONVENTION ( )"));

            // Each rename line gives the new name first and the old name second.
            var renames = ReceivedLines().Where(l => l.StartsWith("TREEVIEW OBJECT PROPERTIES NAME (")).ToArray();
            // Renamings of equal weight come in any order.
            Assert.Equal(new[]
            {
                "TREEVIEW OBJECT PROPERTIES NAME ( \"PT_R_01\", \"PT_L_01\" )",
                "TREEVIEW OBJECT PROPERTIES NAME ( \"L2\", \"R2 - mirror\" )",
                "TREEVIEW OBJECT PROPERTIES NAME ( \"SLOT3R\", \"SLOT3\" )",
                "TREEVIEW OBJECT PROPERTIES NAME ( \"SL_R_2\", \"SL_L_2\" )",
                "TREEVIEW OBJECT PROPERTIES NAME ( \"PT R 3\", \"PT L 3\" )",
            }.OrderBy(l => l), renames.OrderBy(l => l));
            // The table keeps its order, and only the names change.
            Assert.Equal(new[] { "PT_R_01", "L2", "SLOT3R", "HOLE_R_7", "SL_R_2", "HOLE7", "PT R 3", "PT_L_02" }, host.Project.Objects.Select(o => o.Name));
        }

        [Fact]
        public void NamingConventionSwapsTwoNamesThroughATemporaryName()
        {
            // Each selected object's target name belongs to the other, so a direct rename would
            // collide.
            Add("PT_L_01", true, new double[] { 0, 500, 0 });
            Add("PT_R_01", true, new double[] { 0, -500, 0 });

            host.Run("SYBETRO CHECK NAMING_CONVENTION ( )");

            var renames = ReceivedLines().Where(l => l.StartsWith("TREEVIEW OBJECT PROPERTIES NAME (")).ToArray();
            Assert.Equal(3, renames.Length);
            // The temporary name is the text inside the first pair of quotes and must parse as a
            // GUID.
            string temp = renames[0].Split('"')[1];
            Assert.True(Guid.TryParse(temp, out _));
            // Three steps: PT_R_01 to the temporary name, PT_L_01 to PT_R_01, then the temporary
            // name to PT_L_01.
            Assert.Equal($"TREEVIEW OBJECT PROPERTIES NAME ( \"{temp}\", \"PT_R_01\" )", renames[0]);
            Assert.Equal("TREEVIEW OBJECT PROPERTIES NAME ( \"PT_R_01\", \"PT_L_01\" )", renames[1]);
            Assert.Equal($"TREEVIEW OBJECT PROPERTIES NAME ( \"PT_L_01\", \"{temp}\" )", renames[2]);
            Assert.Equal(new[] { "PT_R_01", "PT_L_01" }, host.Project.Objects.Select(o => o.Name));
        }

        [Fact]
        public void NamingConventionKeepsANameTakenByAnUnselectedObject()
        {
            Add("PT_L_01", true, new double[] { 0, 500, 0 });
            // The target name PT_R_01 belongs to an unselected object, so no rename is sent.
            Add("PT_R_01", false, new double[] { 0, -500, 0 });
            // Clears the error state first, so the value read afterwards comes only from this run.
            Run("SYBETRO ERR_STATE CLEAR ( )");

            host.Run("SYBETRO CHECK NAMING_CONVENTION ( )");

            Assert.DoesNotContain(ReceivedLines(), l => l.StartsWith("TREEVIEW OBJECT PROPERTIES NAME ("));
            Run("SYBETRO ERR_STATE GET_VALUE ( state )");
            Assert.Equal(new[] { "2" }, host.Variable("state"));
        }

        [Fact]
        public void NamingConventionWithoutSelectionRenamesNothing()
        {
            Add("PT_L_01", false, new double[] { 0, 500, 0 });

            Assert.Contains("SYBETRO CHECK NAMING_CONVENTION -> ECRC_OK (0)", host.Run("SYBETRO CHECK NAMING_CONVENTION ( )"));
            // With nothing selected, neither a refresh nor a rename line is sent.
            Assert.DoesNotContain(ReceivedLines(), l => l.Contains("REFRESH") || l.StartsWith("TREEVIEW OBJECT PROPERTIES NAME ("));
        }

        [Fact]
        public void MinimumDistanceOfTwoPointCloudsMarksTheNearestPair()
        {
            // The first file has a header and commas. The second mixes spaces and semicolons.
            string a = TempFile("X,Y,Z\n0,0,0\n4,0,0\n8,0,0\n");
            string b = TempFile("9 9 9\n5;3;0\n-6 0 0\n");

            string printed = host.Run($"SYBETRO MEASURE DISTANCE MIN ( \"{a}\", \"{b}\", dist, \"P3\", \"P4\" )");

            Assert.Contains("SYBETRO MEASURE DISTANCE MIN -> ECRC_OK (0)", printed);
            // The nearest pair is (4, 0, 0) and (5, 3, 0), at √(1 + 9) = √10 ≈ 3.162. The next is
            // (8, 0, 0) and (5, 3, 0) at √18. The result is compared to 12 decimal places.
            Assert.Equal(Math.Sqrt(10), double.Parse(host.Variable("dist")[0], System.Globalization.CultureInfo.InvariantCulture), 12);
            // The two points are created at the pair's coordinates, named by the last two
            // arguments, in one received text.
            Assert.Equal("FEATURE PRIMITIVE POINT CREATE ( 4, 0, 0, \"Measured\", \"P3\",  )\nFEATURE PRIMITIVE POINT CREATE ( 5, 3, 0, \"Measured\", \"P4\",  )", host.Received.Last().Text);
        }

        [Fact]
        public void MinimumDistanceToALineGivesTheFootPointOfTheNearestPoint()
        {
            // The other two points lie √20 and √82 from the line.
            string cloud = TempFile("2 2 5\n3 1 1\n-4 9 0\n");

            // The line through (0, 0, 1) along (2, 0, 0): (3, 1, 1) is nearest, 1 away, foot (3, 0, 1).
            host.Run($"SYBETRO MEASURE DISTANCE MIN POINT_LINE ( \"{cloud}\", 0, 0, 1, 2, 0, 0, fx, fy, fz, d )");

            // Whole results print without decimals, as "3" rather than "3.0".
            Assert.Equal(new[] { "3", "0", "1", "1" }, new[] { "fx", "fy", "fz", "d" }.Select(v => host.Variable(v).Single()));
        }

        [Fact]
        public void SurfaceSelectionResolvesAllAndTheDefaultLimits()
        {
            // Without arguments, both object sets are "All", RESIZE is 0 and no distance or angle
            // line is sent.
            Assert.Contains("SYBETRO SELECT DATA_POINTS FROM_REFERENCE_SURFACES -> ECRC_OK (0)", host.Run("SYBETRO SELECT DATA_POINTS FROM_REFERENCE_SURFACES ( )"));
            Assert.Equal(new[]
            {
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS DATA_OBJECTS ( \"All\" )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS REFERENCE_OBJECTS ( \"All\" )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS RESIZE ( 0 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES",
            }, ReceivedLines());

            // Clears the record so the second check sees only its own lines.
            host.Clear();
            // The −1 values come out as the defaults 4 and 15, while −2 is sent unchanged as
            // RESIZE.
            host.Run("SYBETRO SELECT DATA_POINTS FROM_REFERENCE_SURFACES ( { \"S1\", \"S2\" }, { \"CAD\" }, -1, -2, -1 )");
            Assert.Equal(new[]
            {
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS DATA_OBJECTS ( \"Specific\" )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS DATA_OBJECTS SPECIFIC ( { \"S1\", \"S2\" } )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS REFERENCE_OBJECTS ( \"Specific\" )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS REFERENCE_OBJECTS SPECIFIC ( { \"CAD\" } )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS MAX_DISTANCE ( 4 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS MAX_ANGLE ( 15 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES OPTIONS RESIZE ( -2 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES",
            }, ReceivedLines());
        }

        [Fact]
        public void SurfaceRangeIsOneMillimetreWideUnlessGiven()
        {
            // A width of 0 is sent as RANGE_WIDTH 1, while 3, 0.5 and 20 pass through. The marker
            // skips any lines before MAX_DISTANCE.
            host.Run("SYBETRO SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE ( , , 3, 0, 0.5, 20 )");

            Assert.Equal(new[]
            {
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE OPTIONS MAX_DISTANCE ( 3 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE OPTIONS MAX_ANGLE ( 20 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE OPTIONS RANGE_WIDTH ( 1 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE OPTIONS OFFSET ( 0.5 )",
                "SELECT DATA_POINTS FROM_REFERENCE_SURFACES RANGE",
            }, ReceivedLines("MAX_DISTANCE"));
        }

        [Fact]
        public void MaskSelectsInTheMethodsMarkingModeAndSetsTheUsersModeBack()
        {
            // Sets the user's marking mode, which the mask command has to restore afterwards.
            host.Run("SELECT ELEMENTS MODE TOGGLE");

            // With "SUB" the mask runs in UNMARK mode, and "NEG" becomes KEEP_SIGN "Negative".
            Assert.Contains("SYBETRO SELECT DATA_POINTS MASK -> ECRC_OK (0)", host.Run("SYBETRO SELECT DATA_POINTS MASK ( , { \"PLANE1\" }, \"SUB\", \"NEG\", 0, 0 )"));
            Assert.Equal(new[]
            {
                "SELECT DATA_POINTS MASK OPTIONS KEEP_SIGN ( \"Negative\" )",
                "SELECT ELEMENTS MODE UNMARK",
                "SELECT DATA_POINTS MASK",
                "SELECT ELEMENTS MODE TOGGLE",
            }, ReceivedLines("KEEP_SIGN"));
            Assert.Equal("Toggle", host.Project.MarkingType);

            host.Clear();
            // With "XOR" and "ALL" the command fails before any SELECT DATA_POINTS line is sent.
            Assert.Contains("SYBETRO SELECT DATA_POINTS MASK -> ECRC_GENERAL_EXECUTION_ERROR (1)", host.Run("SYBETRO SELECT DATA_POINTS MASK ( , { \"PLANE1\" }, \"XOR\", \"ALL\", 0, 0 )"));
            Assert.DoesNotContain(ReceivedLines(), l => l.StartsWith("SELECT DATA_POINTS"));
        }

        [Theory]
        [InlineData("FROM_REFERENCE_SURFACES", "REFERENCE_OBJECTS")]
        [InlineData("FROM_PRIMITIVES", "PRIMITIVES")]
        public void PolygonalBoundaryIsSelectedFromTheGivenObjects(string from, string objects)
        {
            // "{{" and "}}" in the interpolated string produce literal braces in the macro line.
            Assert.Contains($"SYBETRO SELECT POLYGONAL_BOUNDARY {from} -> ECRC_OK (0)", host.Run($"SYBETRO SELECT POLYGONAL_BOUNDARY {from} ( , {{ \"A\" }}, 2, 0 )"));

            Assert.Equal(new[]
            {
                $"SELECT POLYGONAL_BOUNDARY {from} OPTIONS {objects} ( \"Specific\" )",
                $"SELECT POLYGONAL_BOUNDARY {from} OPTIONS {objects} SPECIFIC ( {{ \"A\" }} )",
                $"SELECT POLYGONAL_BOUNDARY {from} OPTIONS MAX_DISTANCE ( 2 )",
                $"SELECT POLYGONAL_BOUNDARY {from}",
            }, ReceivedLines($"OPTIONS {objects}"));
        }

        /// <summary>
        /// Runs a line and discards its printed output.
        /// </summary>
        void Run(string line) => host.Run(line);
    }
}
