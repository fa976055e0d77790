using System;
using System.Diagnostics;
using System.Windows.Forms;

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
