using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SYBETRO.Properties;
using SYBETRO.PW;
using SYBETRO.Tools.LoggingSystem.DLog;

namespace SYBETRO
{
    /// <summary>
    /// Start-up of the SYBETRO++ base layer: folders, logging, configuration and language, plus the
    /// plug-in's own data (<see cref="Init"/>: version, release date, folders).
    /// </summary>
    public static partial class Base
    {
        private static readonly DLog.Logger Log = LogManager.GetCurrentClassLogger();

        public static InitInfo Init { get; } = new InitInfo(typeof(Base).Assembly);

        /// <summary>Creates the folders, sets up the log and loads the configuration; false when one of them fails.</summary>
        public static bool Initialize()
        {
            try
            {
                Directory.CreateDirectory(Init.SYBETRO.UserDataDir);
                Directory.CreateDirectory(Init.SYBETRO.RuntimeMacrosDir);
                Directory.CreateDirectory(Init.SYBETRO.RalsaroMacrosDir);
                InitializeLogging();
                SYBETROConfig.Load();
                Log.Info($"SYBETRO++ {Init.SYBETRO.Version}, release date {Init.ReleaseDate:yyyy-MM-dd}, valid until {Init.ExpiryDate:yyyy-MM-dd}, plug-in folder {Init.PolyWorks.PlugInDir}, user folder {Init.SYBETRO.UserDataDir}");
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("SYBETRO++ could not be initialized", ex);
                return false;
            }
        }

        /// <summary>The name of the log file.</summary>
        public const string LogFileName = "SYBETRO++.log";

        /// <summary>
        /// Sends the log to SYBETRO++.log in <paramref name="logDir"/> (macro command SYBETRO SET
        /// LOG_PATH); without a folder, in the user data folder.
        /// </summary>
        public static void InitializeLogging(string logDir = null)
        {
            string dir = string.IsNullOrEmpty(logDir) ? Init.SYBETRO.UserDataDir : logDir;
            Directory.CreateDirectory(dir);
            LogManager.LogFile = Path.Combine(dir, LogFileName);
        }

        /// <summary>The alignment wrapper of the commands, set by the first SYBETRO command.</summary>
        public static CPWAlign AlignObject { get; set; }

        /// <summary>The inspection wrapper of the commands, set by the first SYBETRO command.</summary>
        public static CpwInspect MeasureObject { get; set; }

        /// <summary>Applies Settings.Default.Language ("de", otherwise English) to the texts and the UI culture.</summary>
        public static void ReloadLanguage()
        {
            CultureInfo culture = CultureInfo.GetCultureInfo(Settings.Default.Language == "de" ? "de" : "en");
            Res.Culture = culture;
            CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }

        /// <summary>The plug-in's version, release date and folders, read from its assembly.</summary>
        public class InitInfo : IVersionGetter, IPathGetter
        {
            // A release may be used for a year from its build date; in the last 30 days it asks
            // for an update.
            private static readonly TimeSpan ValidityPeriod = TimeSpan.FromDays(365);
            private static readonly TimeSpan WarningPeriod = TimeSpan.FromDays(30);

            internal InitInfo(Assembly assembly)
            {
                string plugInDir = Path.GetDirectoryName(assembly.Location);
                string allUsersDir = Path.Combine(plugInDir, "SYBETRO++");
                string userDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYBETRO++");
                PolyWorks = new PolyWorksInfo(plugInDir);
                SYBETRO = new SYBETROInfo(assembly.GetName().Version, allUsersDir, userDataDir);
                // The build stamps its date as [assembly: AssemblyMetadata("BuildDate", "yyyy-MM-dd")].
                string buildDate = assembly.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "BuildDate")?.Value;
                if (DateTime.TryParseExact(buildDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime releaseDate))
                {
                    ReleaseDate = releaseDate;
                }
            }

            public SYBETROInfo SYBETRO { get; }

            public PolyWorksInfo PolyWorks { get; }

            /// <summary>Null when the assembly carries no readable build date.</summary>
            internal DateTime? ReleaseDate { get; }

            internal DateTime? ExpiryDate => ReleaseDate + ValidityPeriod;

            /// <summary>The user's data folder (configuration, log, dumps).</summary>
            public string SYBETRODataDir => SYBETRO.UserDataDir;

            public Version GetSYBETROVersion() => SYBETRO.Version;

            public Version GetPolyWorksVersion() => PolyWorks.Version;

            /// <summary>The colour scales of the PiWeb mesh model export, shipped with the plug-in.</summary>
            public string MeshModelColorScalesDir => SYBETRO.AllUsersDir + "MeshModelColorScales" + Path.DirectorySeparatorChar;

            /// <summary>
            /// True while today (UTC, like the build date) lies between the release date and the end of
            /// the validity period. Without a release date the plug-in is not allowed.
            /// </summary>
            public bool IsSyvoZoAllowed()
            {
                DateTime today = DateTime.UtcNow.Date;
                return ReleaseDate.HasValue && today >= ReleaseDate.Value && today < ExpiryDate.Value;
            }

            /// <summary>True in the last part of the validity period.</summary>
            public bool ShouldShowPluginUpdateWarning() =>
                IsSyvoZoAllowed() && DateTime.UtcNow.Date >= ExpiryDate.Value - WarningPeriod;
        }

        /// <summary>SYBETRO++'s version and folders; every folder ends with a directory separator.</summary>
        public class SYBETROInfo
        {
            internal SYBETROInfo(Version version, string allUsersDir, string userDataDir)
            {
                Version = version;
                AllUsersDir = AsDir(allUsersDir);
                RuntimeMacrosDir = AsDir(Path.Combine(allUsersDir, "RuntimeMacros"));
                RalsaroMacrosDir = AsDir(Path.Combine(allUsersDir, "RalsaroMacros"));
                UserDataDir = AsDir(userDataDir);
            }

            public Version Version { get; }

            /// <summary>Data shipped with the plug-in: the SYBETRO++ folder beside the plug-in assembly.</summary>
            public string AllUsersDir { get; }

            /// <summary>The data folder of the running release: <see cref="AllUsersDir"/>.</summary>
            public string CurrentSYBETROAllUsersDir => AllUsersDir;

            /// <summary>
            /// The support page of the Ralsaro variant (CPolyWorksBase.RalsaroPlugin). Null in the basic
            /// plug-in, whose support command shows the info window instead.
            /// </summary>
            public string RalsaroSupportUrl { get; set; }

            public string RuntimeMacrosDir { get; }

            public string RalsaroMacrosDir { get; }

            /// <summary>The user's own data: configuration and log.</summary>
            internal string UserDataDir { get; }
        }

        /// <summary>The host side: where PolyWorks loaded the plug-in from.</summary>
        public class PolyWorksInfo
        {
            internal PolyWorksInfo(string plugInDir)
            {
                PlugInDir = AsDir(plugInDir);
            }

            /// <summary>The folder of the plug-in assembly.</summary>
            public string PlugInDir { get; }

            /// <summary>The folder of the running PolyWorks program.</summary>
            public string InstallDir { get; } = AsDir(AppDomain.CurrentDomain.BaseDirectory);

            /// <summary>The file version (major.minor) of PolyWorks.exe in <see cref="InstallDir"/>.</summary>
            public Version Version
            {
                get
                {
                    var info = FileVersionInfo.GetVersionInfo(InstallDir + "PolyWorks.exe");
                    return new Version(info.FileMajorPart, info.FileMinorPart);
                }
            }
        }

        private static string AsDir(string path) => path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
    }
}
