/*
 * Tests plan import, measurement document export, Q-DAS and PiWeb export, the I++ plan services
 * and the DME server by running SYBETRO commands through Host. The constructor starts the host,
 * clears its request log and project objects, and switches off messages. Dispose puts back the
 * flags and import options the tests change. Each test writes small input files into its own
 * temporary folder and then checks three things: the command text the host received (filtered by
 * Received), the files written, and the settings stored.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using MsclEngine.COM;
using PolyWorks;
using SYBETRO.Forms;
using SYBETRO.IO.Writers;
using SYBETRO.IppDms;
using SYBETRO.PW;
using SYBETRO.Tools;
using SYBETRO.Tools.Controls;
using SyvoZo.COM_SDK;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>
    /// Import of measurement plans, export of the measurement document, Q-DAS, PiWeb, the I++
    /// service and DME server, through the stand-in host with small files written by each test.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the constructor and Dispose run around
        /// each one.
        /// </summary>
        readonly Host host = Host.Start();
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each instance gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "sybetro-io-" + Guid.NewGuid().ToString("N"));

        public ImportExportTests()
        {
            Directory.CreateDirectory(dir);
            host.Clear();
            host.Project.Objects.Clear();
            SYBETROTools.EnableMessages = false;
            // UseIxvivanIpp is switched on for every test here and off again in Dispose.
            CPolyWorksBase.UseIxvivanIpp = true;
        }

        public void Dispose()
        {
            CPolyWorksBase.UseIxvivanIpp = false;
            // Tests change these import options, so they are reset here; the next test then starts
            // with no DontCreate option set and with Ask for existing objects.
            var import = SYBETROConfig.Default.ImportGeneral;
            import.DontCreateLeftObjects = import.DontCreateRightObjects = import.DontCreateObjectsInYZero = false;
            import.PwObjAlreadyExistsAction = PwObjAlreadyExistsAction.Ask;
            host.Project.Objects.Clear();
            SYBETROTools.EnableMessages = true;
            host.Clear();
        }

        /// <summary>
        /// Because this method is named File, the System.IO.File class must be written out in full
        /// wherever it is used in this class.
        /// </summary>
        string File(string name, string text)
        {
            string path = Path.Combine(dir, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The user-data folder lies under Project_Files next to the workspace file; the exports
        /// and service imports below leave their side files there.
        /// </summary>
        string UserData => Path.Combine(Path.GetDirectoryName(host.Project.WorkspaceFileName), "Project_Files", "user-data");

        /// <summary>
        /// Every received request is split into lines, and each line is trimmed before the prefix
        /// test. For example, a request "A\n  FEATURE X" with start "FEATURE" yields just "FEATURE
        /// X".
        /// </summary>
        string[] Received(string start) => host.Received.SelectMany(r => r.Text.Split('\n')).Select(l => l.Trim()).Where(l => l.StartsWith(start)).ToArray();

        /// <summary>Runs a command that loads only under a flag, created and initialised as the manager does.</summary>
        string Run(CComCmd cmd, string args)
        {
            // Init must succeed before the command can be run through the host.
            Assert.True(cmd.Init());
            return host.Run(cmd, args);
        }

        /// <summary>
        /// For files a and b this sends SYBETRO IMPORT ( { "a", "b" }, "No" ); the doubled braces
        /// are literal braces in the interpolated string.
        /// </summary>
        string Import(params string[] files) => host.Run($"SYBETRO IMPORT ( {{ {string.Join(", ", files.Select(f => "\"" + f + "\""))} }}, \"No\" )");

        /// <summary>
        /// The plan has RefNumber 4711 and Version 1, one feature T1 at (1, -1, 0), and a CAD
        /// reference to part.igs. The service test expects these to name the stored archive
        /// 4711_1.zip.
        /// </summary>
        string IppPlan(string name, string partId = "P-1") => File(name,
            $"<InspectionPlan RefNumber=\"4711\" Version=\"1\" DrawingIndex=\"A\" Owner=\"qs\" PartID=\"{partId}\"><Feature Name=\"T1\" X=\"1\" Y=\"-1\" Z=\"0\"/><Cad File=\"part.igs\"/></InspectionPlan>");

        [Fact]
        public void ImportReadsEachFileTypeByItsContent()
        {
            // part.igs is written first so the plans, the zip and the PLMXML file can all find it
            // beside them.
            File("part.igs", "IGES");
            File("measured.csv", "Name;Type;Set;X;Y;Z;I;J;K;Height;Width;MX;MY;MZ\nT1;Feature;S1;0;0;0;0;0;1;5;4;1.5;-1;0\n");
            string plan = IppPlan("plan.xml");
            // The PENO case takes its nominal from the plan in the service folder, so the plan and
            // its CAD are copied there.
            Directory.CreateDirectory(IppConnection.ServiceDir);
            System.IO.File.Copy(plan, Path.Combine(IppConnection.ServiceDir, "plan.xml"), true);
            System.IO.File.Copy(Path.Combine(dir, "part.igs"), Path.Combine(IppConnection.ServiceDir, "part.igs"), true);
            using (var zip = ZipFile.Open(Path.Combine(dir, "plan.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(plan, "plan.xml");
                zip.CreateEntryFromFile(Path.Combine(dir, "part.igs"), "part.igs");
            }

            // Each case pairs an input file with the start of a command its import must send.
            var cases = new[]
            {
                (File("evlelix.csv", "MAP-Nummer;4711\nName;X;Y;Z\nEV1;1;2;3\n"), "FEATURE PRIMITIVE POINT CREATE ( 1, 2, 3, \"Nominal\", \"EV1\" )"),
                (File("gom.csv", "\"Type\",\"Name\",\"X\",\"Y\",\"Z\",\"I\",\"J\",\"K\"\n\"Feature\",\"G1\",\"1.5\",\"2\",\"3\",\"0\",\"0\",\"1\"\n"), "FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( 1.5, 2, 3, 0, 0, 1, \"Nominal\", \"G1\" )"),
                (File("ixvivan.csv", "Name;Type;Set;X;Y;Z;I;J;K;Height;Width\nFG1;FLUSH_AND_GAP;S1;10;20;30;0;1;0;5;4\n"), "FEATURE PRIMITIVE PLANE CREATE FROM_POINT_AND_NORMAL ( 10, 20, 30, 0, 1, 0, \"Nominal\", \"FG1\" )"),
                (File("plan.ins", "Name;X;Y;Z\nI1;1;2;3\n"), "FEATURE PRIMITIVE POINT CREATE ( 1, 2, 3, \"Nominal\", \"I1\" )"),
                (File("plan.sol", "Name;X;Y;Z\nS1;7;8;9\n"), "FEATURE PRIMITIVE POINT CREATE ( 7, 8, 9, \"Nominal\", \"S1\" )"),
                (File("mdm.xml", "<MDMExport><Feature Name=\"M1\" X=\"1\" Y=\"2\" Z=\"3\"/></MDMExport>"), "FEATURE PRIMITIVE POINT CREATE ( 1, 2, 3, \"Nominal\", \"M1\" )"),
                (File("plm.xml", "<PLMXML><ExternalFile location=\"part.igs\"/></PLMXML>"), "FILE IMPORT_REFERENCE NURBS IGES"),
                (plan, "FEATURE PRIMITIVE POINT CREATE ( 1, -1, 0, \"Nominal\", \"T1\" )"),
                (Path.Combine(dir, "plan.zip"), "FEATURE PRIMITIVE POINT CREATE ( 1, -1, 0, \"Nominal\", \"T1\" )"),
                (File("job.peno", "importer.source = measured.csv;\nimporter.iplan.refnumber = 4711\nimporter.iplan.version = 1\nimporter.iplan.drawingindex = A\nimporter.mhead.owner = qs\n"), "FEATURE PRIMITIVE POINT CREATE ( 1.5, -1, 0, \"Measured\", \"T1\" )"),
            };
            try
            {
                foreach (var (file, created) in cases)
                {
                    // Clearing before each import leaves only that import's requests in Received.
                    host.Clear();
                    Assert.Contains("SYBETRO IMPORT -> ECRC_OK (0)", Import(file));
                    // The text before '(' is the prefix to filter by, for example "FEATURE
                    // PRIMITIVE POINT CREATE"; one of those lines must then start with the full
                    // expected command.
                    Assert.Contains(Received(created.Split('(')[0].Trim()), l => l.StartsWith(created));
                }

                // the PENO import: T1 once, its nominal from the service's plan, its measured point from the CSV; and the plan's CAD
                Assert.Equal(new[] { "FEATURE PRIMITIVE POINT CREATE ( 1, -1, 0, \"Nominal\", \"T1\" )", "FEATURE PRIMITIVE POINT CREATE ( 1.5, -1, 0, \"Measured\", \"T1\" )" }, Received("FEATURE PRIMITIVE"));
                // The loop clears the host on each pass, so these checks see only the last case,
                // the PENO import.
                Assert.Single(Received("FILE IMPORT_REFERENCE"));
                Assert.True(System.IO.File.Exists(Path.Combine(UserData, "part.igs")));
                // The remembered import location is the folder of the files, not a file path.
                Assert.Equal(dir, SYBETRO.Properties.Settings.Default.Last_Import_File);
            }
            finally
            {
                // ImportMeasured is cleared in finally so a failed assert cannot leave it set for
                // later tests.
                CPolyWorksBase.ImportMeasured = false;
            }
        }

        [Fact]
        public void ImportRefusesMixedTypesMissingFilesAndUnknownContent()
        {
            // The first file carries the leading MAP line and the second the quoted GOM header, so
            // the two are of different types.
            string evlelix = File("a.csv", "MAP\nName;X;Y;Z\nA;1;2;3\n"), gom = File("b.csv", "\"Type\",\"Name\",\"X\",\"Y\",\"Z\"\n");

            // Each refusal here ends with ECRC_CANCEL (2): mixed types, a file that does not
            // exist, a CSV with an unknown header, and an empty .txt file.
            Assert.Contains("SYBETRO IMPORT -> ECRC_CANCEL (2)", Import(evlelix, gom));
            Assert.Contains("SYBETRO IMPORT -> ECRC_CANCEL (2)", Import(evlelix, File("c.ins", "Name;X;Y;Z\n")));
            Assert.Contains("SYBETRO IMPORT -> ECRC_CANCEL (2)", Import(Path.Combine(dir, "missing.csv")));
            Assert.Contains("SYBETRO IMPORT -> ECRC_CANCEL (2)", Import(File("other.csv", "x;y\n1;2\n")));
            Assert.Contains("SYBETRO IMPORT -> ECRC_CANCEL (2)", Import(File("u.csv", "Name;X;Y;Z\nU;1;2;3\n"), gom));
            Assert.Contains("SYBETRO IMPORT -> ECRC_CANCEL (2)", Import(File("a.txt", "")));
            // None of the refused imports may have created a feature.
            Assert.Empty(Received("FEATURE"));
        }

        [Fact]
        public void ImportLeavesOutLeftRightAndYZeroObjectsAsConfigured()
        {
            // LEFT lies at y = -5, RIGHT at y = 5 and ZERO at y = 0.
            string file = File("sides.ins", "Name;X;Y;Z\nLEFT;0;-5;0\nRIGHT;0;5;0\nZERO;0;0;0\n");
            var import = SYBETROConfig.Default.ImportGeneral;

            import.DontCreateLeftObjects = true;
            // With left objects left out, this import creates RIGHT and ZERO.
            Import(file);
            import.DontCreateLeftObjects = false;
            import.DontCreateRightObjects = import.DontCreateObjectsInYZero = true;
            // With right and y-zero objects left out, this import creates only LEFT, which gives
            // the order RIGHT, ZERO, LEFT.
            Import(file);

            // Splitting FEATURE PRIMITIVE POINT CREATE ( 0, 5, 0, "Nominal", "RIGHT" ) at quotes
            // gives the prefix, Nominal, ", ", RIGHT and " )"; the name is at index 3.
            Assert.Equal(new[] { "RIGHT", "ZERO", "LEFT" }, Received("FEATURE PRIMITIVE POINT CREATE").Select(l => l.Split('"')[3]));
        }

        [Fact]
        public void ImportReplacesOrSkipsObjectsPolyWorksAlreadyHas()
        {
            // A and B already exist, so they collide with the file's A and B, while C is new.
            host.Project.Objects.Add(new ProjectObject { Name = "A", Nominal = new[] { 0.0, 0, 0 } });
            host.Project.Objects.Add(new ProjectObject { Name = "B", Nominal = new[] { 0.0, 0, 0 } });
            string file = File("ab.ins", "Name;X;Y;Z\nA;1;1;1\nB;2;2;2\nC;3;3;3\n");

            // asked for A: replace, for all
            var answer = DialogCommandTests.Answer<InteractiveSelectObjectActionsForm>(f => true, f =>
            {
                // The form's only check box applies the choice to all objects, so the dialog is
                // answered once, not once for B as well.
                f.Controls.OfType<CheckBox>().Single().Checked = true;
                DialogCommandTests.ButtonOf(f, "Replace").PerformClick();
            });
            Import(file);
            // Waiting after the command ensures the dialog handler has run before the asserts.
            answer.Wait();
            // Replacing selects each existing object by name, and all three points are then
            // created.
            Assert.Equal(new[] { "A", "B" }, Received("TREEVIEW OBJECT SELECT FROM_NAME_PATTERN").Select(l => l.Split('"')[1]));
            Assert.Equal(3, Received("FEATURE PRIMITIVE POINT CREATE").Length);

            host.Clear();
            // With Skip, nothing is deleted and only C is created.
            SYBETROConfig.Default.ImportGeneral.PwObjAlreadyExistsAction = PwObjAlreadyExistsAction.Skip;
            Import(file);
            Assert.Empty(Received("EDIT OBJECT DELETE"));
            Assert.Equal(new[] { "C" }, Received("FEATURE PRIMITIVE POINT CREATE").Select(l => l.Split('"')[3]));
        }

        [Fact]
        public void ExportWritesTheFormatWithItsExtensionAndRefusesUnknownFormats()
        {
            // Only P1 is selected and only P1 has a measured point, but both objects appear in the
            // DCG file.
            host.Project.Objects.Add(new ProjectObject { Name = "P1", Selected = true, Nominal = new[] { 1.0, 2, 3 }, Measured = new[] { 1.5, 2, 3 } });
            host.Project.Objects.Add(new ProjectObject { Name = "P2", Nominal = new[] { 4.0, 5, 6 } });

            // Three exports run in one call: DCG to a .txt name, master values to a name with no
            // extension, and an unknown PDF format.
            string printed = host.Run($"SYBETRO EXPORT ( \"{dir}/out/doc.txt\", \"DCG\", 0 )\nSYBETRO EXPORT ( \"{dir}/out/master\", \"master_value_xls\", 0 )\nSYBETRO EXPORT ( \"{dir}/out/x\", \"PDF\", 0 )");

            // The .txt extension is replaced by .dcg. Each row holds the name, the nominal and
            // then the measured point, so P2's missing measured values leave ";;;".
            Assert.Equal(new[] { "# Project", "P1;1;2;3;1.5;2;3", "P2;4;5;6;;;" }, System.IO.File.ReadAllLines(Path.Combine(dir, "out", "doc.dcg")));
            Assert.Equal("P2\t4\t5\t6\t\t\t", System.IO.File.ReadAllLines(Path.Combine(dir, "out", "master.xls"))[3]);
            Assert.Equal(2, printed.Split('\n').Count(l => l.Contains("SYBETRO EXPORT -> ECRC_OK (0)")));
            Assert.Contains("SYBETRO EXPORT -> ECRC_GENERAL_EXECUTION_ERROR (1)", printed);
            // The unknown format fails and writes nothing.
            Assert.False(System.IO.File.Exists(Path.Combine(dir, "out", "x")));
        }

        [Fact]
        public void ExportWithoutAFileAsksForFileAndFormatAndRemembersTheFormat()
        {
            host.Project.Objects.Add(new ProjectObject { Name = "P1", Nominal = new[] { 1.0, 2, 3 } });
            // The header prompt is confirmed with its default text.
            var header = DialogCommandTests.Answer<TextPrompt>(f => true, f => DialogCommandTests.ButtonOf(f, "OK").PerformClick());
            var save = DialogCommandTests.Answer<Form>(f => f.Text == "Save As", f =>
            {
                // Matching the exact ComboBox type leaves out any subclassed combo boxes on the
                // dialog. The box with two items is the format list, and the other box takes the
                // file name.
                var boxes = f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                boxes.Single(c => c.Items.Count == 2).SelectedIndex = 1; // the master values
                boxes.Single(c => c.Items.Count != 2).Text = Path.Combine(dir, "chosen.xls");
                DialogCommandTests.ButtonOf(f, "Save").PerformClick();
            });

            string printed = host.Run("SYBETRO EXPORT ( \"\", \"DIALOG\", 0 )");

            save.Wait();
            header.Wait();
            Assert.Contains("SYBETRO EXPORT -> ECRC_OK (0)", printed);
            Assert.StartsWith("Name\tX", System.IO.File.ReadAllLines(Path.Combine(dir, "chosen.xls"))[1]);
            // The format chosen at combo index 1 is stored as export index 2.
            Assert.Equal(2, SYBETRO.Properties.Settings.Default.Last_Export_Index);
        }

        [Fact]
        public void ExportAsksForTheHeaderWhenTold()
        {
            host.Project.Objects.Add(new ProjectObject { Name = "P1", Nominal = new[] { 1.0, 2, 3 } });
            var answer = DialogCommandTests.Answer<TextPrompt>(f => true, f =>
            {
                f.Input.Text = "Part 7";
                DialogCommandTests.ButtonOf(f, "OK").PerformClick();
            });

            // A third argument of 1 makes the export ask for the header; "doc" still gets the .dcg
            // extension.
            string printed = host.Run($"SYBETRO EXPORT ( \"{dir}/doc\", \"DCG\", 1 )");

            answer.Wait();
            Assert.Contains("SYBETRO EXPORT -> ECRC_OK (0)", printed);
            // The entered header replaces the project name on the file's first line.
            Assert.Equal("# Part 7", System.IO.File.ReadAllLines(Path.Combine(dir, "doc.dcg"))[0]);
        }

        [Fact]
        public void QdasExportsWithOrWithoutItsDialogAndKeepsThePartNumber()
        {
            host.Project.Objects.Add(new ProjectObject { Name = "P1", Nominal = new[] { 1.0, 2, 3 }, Measured = new[] { 1.5, 2, 3 } });
            string partFile = Path.Combine(UserData, "qdas-part.txt");

            var answer = DialogCommandTests.Answer<TextPrompt>(f => true, f =>
            {
                f.Input.Text = "4711";
                DialogCommandTests.ButtonOf(f, "OK").PerformClick();
            });
            // Mode 1 shows the part number prompt, stores the answer in qdas-part.txt under
            // user-data, and writes no .dfq file.
            string printed = host.Run($"SYBETRO EXPORT QDAS ( \"{dir}/gui.dfq\", 1 )");
            answer.Wait();
            Assert.False(System.IO.File.Exists(Path.Combine(dir, "gui.dfq")));
            Assert.Equal("4711", System.IO.File.ReadAllText(partFile));

            // Mode 2 runs without the dialog and takes the stored part number, which appears as
            // K1001 4711.
            printed += host.Run($"SYBETRO EXPORT QDAS ( \"{dir}/part.dfq\", 2 )");
            Assert.Equal(new[] { "K0100 3", "K1001 4711", "K2001/1 P1 X", "K2101/1 1", "K0001/1 1.5" }, System.IO.File.ReadAllLines(Path.Combine(dir, "part.dfq")).Take(5));
            Assert.Equal(2, printed.Split('\n').Count(l => l.Contains("SYBETRO EXPORT QDAS -> ECRC_OK (0)")));
            // A file that can't be written fails the command.
            Assert.Contains("SYBETRO EXPORT QDAS -> ECRC_GENERAL_EXECUTION_ERROR", host.Run($"SYBETRO EXPORT QDAS ( \"{dir}/missing/part.dfq\", 2 )"));

            answer = DialogCommandTests.Answer<TextPrompt>(f => true, f => DialogCommandTests.ButtonOf(f, "Cancel").PerformClick());
            // In mode 0, cancelling the prompt fails the command and writes no file.
            printed = host.Run($"SYBETRO EXPORT QDAS ( \"{dir}/cancelled.dfq\", 0 )");
            answer.Wait();
            Assert.Contains("SYBETRO EXPORT QDAS -> ECRC_GENERAL_EXECUTION_ERROR", printed);
            Assert.False(System.IO.File.Exists(Path.Combine(dir, "cancelled.dfq")));
        }

        [Fact]
        public void PiWebExportRunsTheDistanceMacroAndWritesThePoints()
        {
            // EnablePiWeb stays on only inside the try and is switched off in finally.
            CPolyWorksBase.EnablePiWeb = true;
            try
            {
                host.Project.Objects.Add(new ProjectObject { Name = "P1", Nominal = new[] { 1.0, 2, 3 } });
                // PolyWorks runs the distance macro; here it fails once
                host.FailWhen = r => r.Text.Contains("CALCULATE DISTANCES");
                // With the distance macro failing, the export ends with an error and leaves no
                // output file.
                string printed = Run(new CmdSYBETROExportPiWeb(), $"\"{dir}/failed.txt\"");
                Assert.Contains("ECRC_GENERAL_EXECUTION_ERROR", printed);
                host.FailWhen = null;

                printed = Run(new CmdSYBETROExportPiWeb(), $"\"{dir}/mesh.txt\"");

                Assert.Contains("-> ECRC_OK (0)", printed);
                // The last distance macro sent names the points file in user-data.
                string macro = Received("SYBETRO MCR SYBETRO EXPORT PIWEB_MESHMODEL CALCULATE DISTANCES").Last();
                Assert.Contains("piweb-points.txt", macro);
                Assert.Equal("1 2 3", System.IO.File.ReadAllText(Path.Combine(UserData, "piweb-points.txt")).Trim());
                Assert.Equal("P1 1 2 3 ", System.IO.File.ReadAllLines(Path.Combine(dir, "mesh.txt"))[1]);
                Assert.False(System.IO.File.Exists(Path.Combine(dir, "failed.txt")));
            }
            finally
            {
                CPolyWorksBase.EnablePiWeb = false;
                // Mono's window belongs to the thread that made it: the next test makes its own
                FormProgressBar.SingleInstance.Dispose();
            }
        }

        [Fact]
        public void ServiceImportsThePickedPlanAndEndsCancelledWithoutOne()
        {
            File("part.igs", "IGES");
            Directory.CreateDirectory(IppConnection.ServiceDir);
            // The service folder is emptied so the plan list shows only this plan, at index 0.
            foreach (var old in Directory.GetFiles(IppConnection.ServiceDir))
                System.IO.File.Delete(old);
            System.IO.File.Copy(IppPlan("plan.xml"), Path.Combine(IppConnection.ServiceDir, "plan.xml"));
            System.IO.File.Copy(Path.Combine(dir, "part.igs"), Path.Combine(IppConnection.ServiceDir, "part.igs"));

            var answer = DialogCommandTests.Answer<PlanListForm>(f => true, f => DialogCommandTests.ButtonOf(f, "Cancel").PerformClick());
            // Cancelling the plan list ends the import with ECRC_CANCEL.
            Assert.Contains("ECRC_CANCEL", Run(new CmdSYBETROImportService(), ""));
            answer.Wait();

            answer = DialogCommandTests.Answer<PlanListForm>(f => true, f =>
            {
                f.Plans.SelectedIndex = 0;
                DialogCommandTests.ButtonOf(f, "OK").PerformClick();
            });
            Assert.Contains("ECRC_OK", Run(new CmdSYBETROImportService(), ""));
            answer.Wait();
            Assert.Single(Received("FEATURE PRIMITIVE POINT CREATE ( 1, -1, 0, \"Nominal\", \"T1\" )"));
            // The stored archive is named after the plan's RefNumber and Version, 4711 and 1.
            Assert.True(System.IO.File.Exists(Path.Combine(UserData, "4711_1.zip")));

            // the inspections of the selected feature's plan, each into a new piece
            host.Clear();
            // The inspection import asks in an "I++ Import" box first; answering Yes lets it open
            // the plan list.
            var yes = DialogCommandTests.Answer<Form>(f => f.Text == "I++ Import", f => DialogCommandTests.ButtonOf(f, "Yes").PerformClick());
            answer = DialogCommandTests.Answer<PlanListForm>(f => true, f =>
            {
                f.Plans.SelectedIndex = 0;
                DialogCommandTests.ButtonOf(f, "OK").PerformClick();
            });
            Assert.Contains("ECRC_OK", Run(new CmdSYBETROImportInspectionService(), ""));
            yes.Wait();
            answer.Wait();
            // The new piece takes its name from the plan's PartID, P-1.
            Assert.Single(Received("PIECE NEW ( \"P-1\" )"));
            Assert.Single(Received("FEATURE PRIMITIVE POINT CREATE ( 1, -1, 0, \"Nominal\", \"T1\" )"));
        }

        [Fact]
        public void TegggiImportLoadsTheCadOfTheEImportFile()
        {
            File("part.igs", "IGES");
            string eImport = File("job.peno", "importer.cad = part.igs\n");

            // The second argument is the target folder: the CAD named in the PENO file is copied
            // there and imported once.
            Assert.Contains("ECRC_OK", Run(new CmdSYBETROImportTelvidexService(), $"\"{eImport}\", \"{dir}/cad\""));
            Assert.True(System.IO.File.Exists(Path.Combine(dir, "cad", "part.igs")));
            Assert.Single(Received("FILE IMPORT_REFERENCE NURBS IGES"));
            // A PENO file that names no CAD fails the command.
            Assert.Contains("ECRC_GENERAL_EXECUTION_ERROR", Run(new CmdSYBETROImportTelvidexService(), $"\"{File("none.peno", "")}\", \"{dir}/cad\""));
        }

        [Fact]
        public void DmeServerStartsOnlyWhenConfiguredAndAnswersTheSession()
        {
            Base.InitIppDmeServer();
            // While the server is not configured as active, initialising leaves DmeServer null.
            Assert.Null(Base.DmeServer);

            SYBETROConfig.Default.IppDmeServer.Active = true;
            // Port 0 lets the OS choose; the test connects to whatever DmeServer.Port reports.
            SYBETROConfig.Default.IppDmeServer.Port = 0;
            try
            {
                Base.InitIppDmeServer();
            }
            finally
            {
                // Active is reset in finally so the setting does not leak into later tests, even
                // if the start throws.
                SYBETROConfig.Default.IppDmeServer.Active = false;
            }

            using (var client = new TcpClient("127.0.0.1", Base.DmeServer.Port))
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
            {
                // The timeout keeps each blocked ReadLine from waiting more than five seconds.
                client.ReceiveTimeout = 5000;
                writer.WriteLine("00001 StartSession()");
                writer.WriteLine("00002 GoTo(X(1))");
                // Following I++ DME, each tagged command is acknowledged with "&". StartSession
                // then completes with "%", while the GoTo on tag 00002 is answered with an error
                // line.
                Assert.Equal(new[] { "00001 &", "00001 %", "00002 &" }, new[] { reader.ReadLine(), reader.ReadLine(), reader.ReadLine() });
                Assert.StartsWith("00002 ! Error(", reader.ReadLine());
            }
        }

        [Fact]
        public void RegressionTestCommandsWriteTheToleranceNormsAndGiveTheMacroFolder()
        {
            // The output holds two command results, one from each command.
            string printed = Run(new CmdSYBETROToleranceWrite(), $"\"{dir}/norms\"") + Run(new CmdSYBETROGetRuntimeDir(), "rt_dir");

            // the number of entries, each entry's values, then each entry's controls, as the ISO macro's arguments 2 and 3 take them
            var lines = System.IO.File.ReadAllLines(Path.Combine(dir, "norms", "ISO 2768-1"));
            Assert.Equal(new[] { "12", "1 0.5 0 3 0.05 6 0.05 30 0.1 120 0.15 400 0.2 1000 0.3 2000 0.5" }, lines.Take(2));
            Assert.Equal(25, lines.Length);
            Assert.StartsWith("X.Y.Z.3D Distance.Diameter.Radius.", lines[13]);
            Assert.StartsWith("X Angle.Y Angle.Z Angle.", lines[24]);
            // GetRuntimeDir stores the runtime macro folder in the script variable rt_dir.
            Assert.Equal(Base.Init.SYBETRO.RuntimeMacrosDir, host.Variable("rt_dir").Single());
            Assert.Equal(2, printed.Split('\n').Count(l => l.Contains("ECRC_OK")));
        }
    }
}
