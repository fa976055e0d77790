/*
 * Tests for the flush-and-gap commands and the Valvivia PMP commands. The flush-and-gap commands
 * send a "SYBETRO MCR SYBETRO ..." macro call built from SYBETROConfig.Default, between switching
 * auto update off and restoring its earlier state. The configuration, the settings and
 * SYBETROTools.EnableMessages are static and shared with other tests, so Dispose puts back fresh
 * sections, the local coordinate inspection mode, the automation switch and the message switch.
 * Dialogs are answered through StringCommandTests.Answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IMPluginLib;
using PolyWorks;
using SYBETRO.PW;
using SYBETRO.Tools;
using SyvoZo.COM_SDK;
using Xunit;

namespace SYBETRO.Tests
{
    /// <summary>The flush-and-gap commands (auto update paused around each) and the Valvivia PMP commands.</summary>
    public class FlushAndGapTests : IDisposable
    {
        readonly Host host;

        public FlushAndGapTests()
        {
            host = Host.Start();
            host.Clear();
            host.Project.AutoUpdate = "On";
            // This is the switch that SYBETRO MESSAGEBOX ENABLE sets; it stays off for the whole
            // class until Dispose turns it back on.
            SYBETROTools.EnableMessages = false;
        }

        public void Dispose()
        {
            host.Clear();
            host.Project.AutoUpdate = "On";
            host.Project.Objects.Clear();
            SYBETROTools.EnableMessages = true;
            SYBETROConfig.Default.IxvivanFlushAndGap = new SYBETROConfig.IxvivanFlushAndGapSection();
            SYBETROConfig.Default.ExportIxvivanCsv = new SYBETROConfig.ExportIxvivanCsvSection();
            SYBETROConfig.Default.Measurement.InspectionMode = EInspectionMode.LocalCoordSystem;
            Properties.Settings.Default.UseValviviaPmpAutomation = false;
        }

        /// <summary>
        /// Takes the number from the host's result line, so "-&gt; ECRC_INPUTERROR (3)" gives 3; if
        /// there is no such line, int.Parse throws.
        /// </summary>
        static int Rc(string printed) => int.Parse(Regex.Match(printed, @"-> \w+ \((\d+)\)").Groups[1].Value);

        /// <summary>
        /// Single throws unless exactly one received text starts with that macro call, so this also
        /// checks that the macro was sent once.
        /// </summary>
        string Macro(string name) => host.Received.Select(r => r.Text.Trim()).Single(t => t.StartsWith("SYBETRO MCR SYBETRO " + name + "("));

        [Fact]
        public void ContourBestFitRestoresAutoUpdateAfterAFailedMacro()
        {
            // The distance is passed as given: 2.5 is the macro's only argument.
            SYBETROConfig.Default.IxvivanFlushAndGap.BestFitDist = 2.5;
            Assert.Equal(0, Rc(host.Run("SYBETRO CONTOUR BEST_FIT ( )")));
            Assert.Equal("SYBETRO MCR SYBETRO CONTOUR BEST_FIT( 2.5)", Macro("CONTOUR BEST_FIT"));
            // The first text sent switches auto update off, before the macro.
            Assert.Contains("PROJECT UPDATE AUTO_UPDATE ( \"Off\" )", host.Received.First().Text);

            host.Clear();
            // Only the macro call fails. The command then reports ECRC_INPUTERROR, and the last
            // text sent still sets auto update back to On.
            host.FailWhen = r => r.Text.Contains("BEST_FIT");
            Assert.Equal((int)ECommandReturnCodes.ECRC_INPUTERROR, Rc(host.Run("SYBETRO CONTOUR BEST_FIT ( )")));
            Assert.Equal("PROJECT UPDATE AUTO_UPDATE ( \"On\" )", host.Received.Last().Text.Trim());
            Assert.Equal("On", host.Project.AutoUpdate);
        }

        [Fact]
        public void CadCheckHandsTheThresholdsInTheMacrosOrder()
        {
            var fg = SYBETROConfig.Default.IxvivanFlushAndGap;
            (fg.TrsMaxLat, fg.TrsMaxNor, fg.TrsMaxStdDev, fg.TrsCsMax, fg.TrsCsMin, fg.BestFitDist, fg.MaxDeviation) = (1, 2, 3, 4, 5, 6, 7);
            Assert.Equal(0, Rc(host.Run("SYBETRO CAD CHECK ( )")));
            Assert.Equal("SYBETRO MCR SYBETRO CAD CHECK( 1 , 2 , 3 , 4 , 5 , 6 , 7)", Macro("CAD CHECK"));
        }

        [Fact]
        public void ExportPolylinesTakesDefaultFromTheSettingsAndYesOrNoAsGiven()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sybetro-polylines-" + Guid.NewGuid().ToString("N"));
            SYBETROConfig.Default.ExportIxvivanCsv.ExportSgs = true;
            try
            {
                // With ExportSgs on, the two "Default" flags, in either letter case, become "No"
                // and "Yes". The folder is passed with a trailing backslash and is created.
                Assert.Equal(0, Rc(host.Run($"SYBETRO EXPORT POLYLINES ( \"{dir}\", \"Default\", \"default\" )")));
                Assert.Equal($"SYBETRO MCR SYBETRO EXPORT POLYLINES( \"No\" , \"Yes\" , \"{dir}\\\")", Macro("EXPORT POLYLINES"));
                Assert.True(Directory.Exists(dir));

                host.Clear();
                host.Run($"SYBETRO EXPORT POLYLINES ( \"{dir}\", \"No\", \"Yes\" )");
                // Given explicitly, the flags reach the macro in reverse order: No, Yes becomes
                // Yes, No.
                Assert.StartsWith("SYBETRO MCR SYBETRO EXPORT POLYLINES( \"Yes\" , \"No\" ,", Macro("EXPORT POLYLINES"));
            }
            finally
            {
                // Directory.Delete without recursion works only while the folder is empty.
                Directory.Delete(dir);
            }
        }

        [Fact]
        public void ExportPolylinesWithoutAFolderAsksForOneAndAbortsOnCancel()
        {
            // An empty folder makes the command ask for one. The helper closes the visible modal
            // dialog, which counts as a cancel, so ECRC_ABORT comes back and no export macro is
            // sent.
            using (StringCommandTests.Answer(f => f.Visible && f.Modal, f => f.Close()))
                Assert.Equal((int)ECommandReturnCodes.ECRC_ABORT, Rc(host.Run("SYBETRO EXPORT POLYLINES ( \"\" )")));
            Assert.DoesNotContain(host.Received, r => r.Text.Contains("EXPORT POLYLINES"));
        }

        [Fact]
        public void CsvCheckRunsOneCheckPerFlushAndGapObjectAndRestoresAutoUpdate()
        {
            string csv = Path.Combine(Path.GetTempPath(), "sybetro-fg-" + Guid.NewGuid().ToString("N") + ".csv");
            // Only the FLUSH_AND_GAP row yields a check; the ttalign row yields none, which the
            // Single in Macro confirms.
            File.WriteAllText(csv, "Name;Type;Set;X;Y;Z;I;J;K;Height;Width\nFG_01;FLUSH_AND_GAP;Door;1.5;-2;3;0;-1;0;10;4\nRPS_1;ttalign;;0;0;0;0;0;1;0;0\n");
            var fg = SYBETROConfig.Default.IxvivanFlushAndGap;
            (fg.Trs3DDev, fg.TrsMaxStdDev, fg.TrsCsMax, fg.TrsCsMin, fg.UseFgAngle, fg.FgAngle, fg.BestFitDist) = (0.5, 0.1, 0.3, -0.3, true, 5, 2);
            host.Project.AutoUpdate = "Off";
            try
            {
                Assert.Equal(0, Rc(host.Run($"SYBETRO CSV CHECK ( {{ \"{csv}\" }} )")));
                // Order of the arguments: the four thresholds, Height 10 and Width 4 from the row,
                // UseFgAngle as "Yes" and FgAngle 5, name and set joined, the set, X Y Z, I J K,
                // and then BestFitDist 2.
                Assert.Equal("SYBETRO MCR SYBETRO CSV CHECK( 0.5 , 0.1 , 0.3 , -0.3 , 10 , 4 , \"Yes\" , 5 , \"FG_01 Door\" , \"Door\" , 1.5 , -2 , 3 , 0 , -1 , 0 , 2)", Macro("CSV CHECK"));
                // Auto update was Off before the command and stays Off, because the earlier state
                // is restored rather than forced to On.
                Assert.Equal("Off", host.Project.AutoUpdate);

                host.FailWhen = r => r.Text.Contains("CSV CHECK(");
                // A failing check macro gives ECRC_UNKNOWN (1), unlike BEST_FIT, which gives
                // ECRC_INPUTERROR.
                Assert.Equal((int)ECommandReturnCodes.ECRC_UNKNOWN, Rc(host.Run($"SYBETRO CSV CHECK ( {{ \"{csv}\" }} )")));
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void PmpMeasureEnableSwitchesTheInspectionMode()
        {
            // The command counts as loaded only with this setting on; the next test shows Loaded
            // is false without it.
            Properties.Settings.Default.UseValviviaPmpAutomation = true;
            var cmd = new CmdSYBETROEnablePmpMeasure();
            Assert.True(cmd.Init() && cmd.Loaded);

            // The argument 1 selects the pmp inspection mode, and 0 selects normal.
            host.Run(cmd, "1");
            Assert.Equal(EInspectionMode.pmp, SYBETROConfig.Default.Measurement.InspectionMode);
            host.Run(cmd, "0");
            Assert.Equal(EInspectionMode.normal, SYBETROConfig.Default.Measurement.InspectionMode);
        }

        [Fact]
        public void WithoutTheAutomationItsModeFallsBackToTheLocalCoordinateSystem()
        {
            var cmd = new CmdSYBETROEnablePmpMeasure();
            Assert.True(cmd.Init());
            Assert.False(cmd.Loaded);
            // With the automation not loaded, the next SYBETRO command run, here CAD CHECK, turns
            // this mode back to LocalCoordSystem.
            SYBETROConfig.Default.Measurement.InspectionMode = EInspectionMode.ValviviaPmpAutomation;
            host.Run("SYBETRO CAD CHECK ( )");
            Assert.Equal(EInspectionMode.LocalCoordSystem, SYBETROConfig.Default.Measurement.InspectionMode);
        }

        [Fact]
        public void ValviviaPmpAutomationMeasuresFromItsWizard()
        {
            Properties.Settings.Default.UseValviviaPmpAutomation = true;
            host.Project.Objects.Add(new ProjectObject { Name = "P1", Nominal = new double[] { 1, 2, 3 } });
            var cmd = new CmdSYBETROValviviaPMPAutomation();
            Assert.True(cmd.Init() && cmd.Loaded);

            // The helper clicks the wizard's accept button once the wizard shows, after which the
            // command sends the extract of measured values for P1.
            using (StringCommandTests.Answer(f => f is Forms.ValviviaPMPAutomatedMeasure && f.Visible, f => ((Button)f.AcceptButton).PerformClick()))
                Assert.Equal(0, Rc(host.Run(cmd, "")));
            Assert.Contains(host.Received, r => r.Text.Contains("MEASURE EXTRACT MEASURED ( { \"P1\" } )"));
        }
    }
}
