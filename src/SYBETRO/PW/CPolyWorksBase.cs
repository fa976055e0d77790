using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using MsclEngine;

namespace SYBETRO.PW
{
    /// <summary>
    /// Base of the PolyWorks object wrappers. Its statics are the plug-in's variant and feature
    /// settings; the basic plug-in has every variant and feature off.
    /// </summary>
    public class CPolyWorksBase
    {
        /// <summary>The plug-in runs as the Ralsaro variant: other command names, fewer commands.</summary>
        public static bool RalsaroPlugin { get; set; }

        /// <summary>JT import and export are offered.</summary>
        public static bool EnableJt { get; set; }

        /// <summary>Start of every command name; replaces "SYBETRO " in the Ralsaro variant.</summary>
        public static string CmdNamePrefix { get; set; } = "SYBETRO ";

        /// <summary>Start of every menu location; replaces "SYBETRO++\" in the Ralsaro variant.</summary>
        public static string CmdMenuPrefix { get; set; } = "SYBETRO++\\";

        /// <summary>
        /// Start of the names of the macro commands (Mscl.CmdNamePrefix): the header name
        /// "SYBETRO CAD DUPLICATE" is the command "SYBETRO MCR SYBETRO CAD DUPLICATE".
        /// </summary>
        public static string CmdNamePrefixMcr { get; set; } = "SYBETRO MCR ";

        /// <summary>The Valvivia PMP automation is installed (a user setting).</summary>
        public static bool UseValviviaPmpAutomation { get => Properties.Settings.Default.UseValviviaPmpAutomation; set => Properties.Settings.Default.UseValviviaPmpAutomation = value; }

        // Mirrors of the configuration, copied before every SYBETRO command (SYBETROCmd).
        public static bool CreateMirroredObjects { get; set; }
        public static bool LinkSrfPtToReference { get; set; }
        public static bool CreateLayers { get; set; }
        public static bool NoAdditionalPlanesImport { get; set; }
        public static double PlaneSize { get; set; }
        public static double RpsPlaneRadius { get; set; }
        public static double FGHeight { get; set; }
        public static double FGWidth { get; set; }
        public static bool UseFGAngle { get; set; }
        public static double FGAngle { get; set; }
        public static double FGTrs3DDev { get; set; }
        public static double FGTrsMaxStdDev { get; set; }
        public static double FGTrsCsMax { get; set; }
        public static double FGTrsCsMin { get; set; }
        public static double FGBestFitDist { get; set; }
        public static double EqualityToleranceIjk { get; set; }
        public static double EqualityToleranceXyz { get; set; }
        public static EInspectionMode InspectionMode { get; set; }

        /// <summary>Which objects an export or a recovery of objects takes.</summary>
        public enum EExportType
        {
            Selected,
            ImportedFromPwdr,
            ImportedFromData,
            DcsObjectNames,
        }

        public static EExportType ObjectsExportType { get; set; } = EExportType.ImportedFromData;

        public static IVersionGetter VersionGetter { get; set; }

        public static IPathGetter PathGetter { get; set; }

        /// <summary>The PolyWorks main window, owner of the plug-in's dialogs; null while unknown.</summary>
        public static IWin32Window MainWindow { get; set; }

        /// <summary>Takes the main window of the running process (PolyWorks) as <see cref="MainWindow"/>, if it has one.</summary>
        public static void ResolvePolyWorksMainWindow()
        {
            IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;
            MainWindow = handle == IntPtr.Zero ? null : new MainWindowHandle(handle);
        }

        /// <summary>
        /// Prepares the wrappers once, when the first SYBETRO command creates the instance
        /// (Settings.PolyWorksBase). The wrappers of this build need no preparation.
        /// </summary>
        public void InitializePWExtensions()
        {
        }

        private const string FromReferenceSurfaces = "SELECT DATA_POINTS FROM_REFERENCE_SURFACES";

        /// <summary>
        /// Selects the data points near the reference surfaces, the selection then grown by a
        /// positive <paramref name="resize"/> or shrunk by a negative one (0: as it is). In all the
        /// selections "ALL" stands for all objects; a distance of 0 keeps PolyWorks' value, -1 is
        /// 4 mm; an angle of 0 keeps PolyWorks' value, -1 is 15°.
        /// </summary>
        public void SelectSurface(List<string> data, List<string> refs, double maxDist, double resize, double maxAngle)
        {
            var cmd = SelectionOptions(FromReferenceSurfaces, data, "REFERENCE_OBJECTS", refs, maxDist, maxAngle);
            cmd.Append(Option(FromReferenceSurfaces, "RESIZE", resize));
            cmd.Append(Command.Custom(FromReferenceSurfaces));
            cmd.Execute();
        }

        /// <summary>
        /// Selects a range of the data points near the reference surfaces: a band
        /// <paramref name="rangeWidth"/> wide (0: 1 mm), its selection grown by a positive
        /// <paramref name="offset"/> or shrunk by a negative one.
        /// </summary>
        public void SelectSurfaceRange(List<string> data, List<string> refs, double maxDist, double rangeWidth, double offset, double maxAngle)
        {
            string selection = FromReferenceSurfaces + " RANGE";
            var cmd = SelectionOptions(selection, data, "REFERENCE_OBJECTS", refs, maxDist, maxAngle);
            cmd.Append(Option(selection, "RANGE_WIDTH", rangeWidth == 0 ? 1 : rangeWidth));
            cmd.Append(Option(selection, "OFFSET", offset));
            cmd.Append(Command.Custom(selection));
            cmd.Execute();
        }

        /// <summary>
        /// Masks the data point selection with the feature primitives: their points are added to
        /// (ADD), taken from (SUB) or inverted in (INV) the selection, those on both sides of a
        /// primitive (ALL), on its positive (POS) or on its negative side (NEG). The marking mode
        /// is set back afterwards.
        /// </summary>
        public void SelectMask(List<string> data, List<string> primitives, string mask, string keep, double maxDist, double maxAngle)
        {
            string[] methods = { "ADD", "SUB", "INV" }, signs = { "ALL", "POS", "NEG" };
            int method = Array.IndexOf(methods, mask?.ToUpperInvariant()), sign = Array.IndexOf(signs, keep?.ToUpperInvariant());
            if (method < 0 || sign < 0)
            {
                throw new ArgumentException($"Mask method {mask} or keep sign {keep} unknown");
            }

            var marking = new CommandBuilder<Command>().Hdr("SELECT ELEMENTS MODE MARKING_TYPE GET ( ").Arg(out MString markingType, " ").End().cmd;
            marking.Execute(CommandBase.ExecutionOptions.NoOutput);

            string selection = "SELECT DATA_POINTS MASK";
            var cmd = SelectionOptions(selection, data, "PRIMITIVES", primitives, maxDist, maxAngle);
            cmd.Append(Command.Custom($"{selection} OPTIONS KEEP_SIGN ( {MsclText.Literal(new[] { "All", "Positive", "Negative" }[sign])} )"));
            cmd.Append(Command.Custom("SELECT ELEMENTS MODE " + new[] { "MARK", "UNMARK", "TOGGLE" }[method]));
            cmd.Append(Command.Custom(selection));
            if (new[] { "Mark", "Unmark", "Toggle" }.Contains(markingType.Value))
            {
                cmd.Append(Command.Custom("SELECT ELEMENTS MODE " + markingType.Value.ToUpperInvariant()));
            }

            cmd.Execute();
        }

        /// <summary>Selects the polygonal boundary points near the reference surfaces.</summary>
        public void SelectPolygonBndFromRef(List<string> data, List<string> refs, double maxDist, double maxAngle) =>
            SelectPolygonalBoundary("FROM_REFERENCE_SURFACES", data, "REFERENCE_OBJECTS", refs, maxDist, maxAngle);

        /// <summary>Selects the polygonal boundary points near the primitives.</summary>
        public void SelectPolygonBndFromPrim(List<string> data, List<string> primitives, double maxDist, double maxAngle) =>
            SelectPolygonalBoundary("FROM_PRIMITIVES", data, "PRIMITIVES", primitives, maxDist, maxAngle);

        private static void SelectPolygonalBoundary(string from, List<string> data, string objectsOption, List<string> objects, double maxDist, double maxAngle)
        {
            string selection = "SELECT POLYGONAL_BOUNDARY " + from;
            var cmd = SelectionOptions(selection, data, objectsOption, objects, maxDist, maxAngle);
            cmd.Append(Command.Custom(selection));
            cmd.Execute();
        }

        /// <summary>The options of a selection: its data objects and the objects it is made from, the distance and angle limits.</summary>
        private static Command SelectionOptions(string selection, List<string> data, string objectsOption, List<string> objects, double maxDist, double maxAngle)
        {
            var cmd = new Command();
            foreach (var (option, names) in new[] { ("DATA_OBJECTS", data), (objectsOption, objects) })
            {
                bool all = names.Count == 1 && string.Equals(names[0], "ALL", StringComparison.OrdinalIgnoreCase);
                cmd.Append(Command.Custom($"{selection} OPTIONS {option} ( {MsclText.Literal(all ? "All" : "Specific")} )"));
                if (!all)
                {
                    cmd.Append(new CommandBuilder<Command>().Hdr($"{selection} OPTIONS {option} SPECIFIC ( ").Arg(names, " ").End().cmd);
                }
            }

            if (maxDist != 0)
            {
                cmd.Append(Option(selection, "MAX_DISTANCE", maxDist == -1 ? 4 : maxDist));
            }

            if (maxAngle != 0)
            {
                cmd.Append(Option(selection, "MAX_ANGLE", maxAngle == -1 ? 15 : maxAngle));
            }

            return cmd;
        }

        private static Command Option(string selection, string option, double value) =>
            new CommandBuilder<Command>().Hdr($"{selection} OPTIONS {option} ( ").Arg(value, " ").End().cmd;

        private sealed class MainWindowHandle : IWin32Window
        {
            public MainWindowHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
        /// <summary>The IXVIVAN flush and gap menus are offered (a user setting).</summary>
        public static bool UseIxvivanFlushAndGap { get => Properties.Settings.Default.UseIxvivanFlushAndGap; set => Properties.Settings.Default.UseIxvivanFlushAndGap = value; }

        /// <summary>I++ DMS files and the inspection-plan service can be imported (a user setting).</summary>
        public static bool UseIxvivanIpp { get => Properties.Settings.Default.UseIxvivanIpp; set => Properties.Settings.Default.UseIxvivanIpp = value; }

        /// <summary>The PiWeb mesh export is offered (a user setting).</summary>
        public static bool EnablePiWeb { get => Properties.Settings.Default.EnablePiWeb; set => Properties.Settings.Default.EnablePiWeb = value; }

        /// <summary>The VW measure methods are in use; then the PMP import asks nothing.</summary>
        public static bool EnableVwMeasureMethods { get; set; }

        /// <summary>The import dialogs are shown modeless (SYBETRO IMPORT's second argument).</summary>
        public static bool ShowModelessDialogs { get; set; }

        /// <summary>Imports create the measured values too (set by the PENO import).</summary>
        public static bool ImportMeasured { get; set; }

        /// <summary>The regression-test commands are loaded (a user setting).</summary>
        public static bool EnableRegTestMode { get => Properties.Settings.Default.EnableRegTestMode; set => Properties.Settings.Default.EnableRegTestMode = value; }
    }
}
