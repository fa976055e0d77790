using System.Globalization;

namespace MsclEngine
{
    /// <summary>
    /// Log output of the MSCL engine; implemented by the plug-in.
    /// </summary>
    public interface IMsclLogger
    {
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
    }

    /// <summary>
    /// Messages of the MSCL engine to the user; implemented by the plug-in.
    /// </summary>
    public interface IMsclMessageSystem
    {
        /// <summary>Reports <paramref name="message"/> when <paramref name="condition"/> is false.</summary>
        void Assert(bool condition, string message);
    }

    /// <summary>
    /// Global state of the MSCL engine: the host's command centres, logging and naming settings.
    /// </summary>
    public static partial class Mscl
    {
        /// <summary>The inspector's or modeler's command centre: used by <see cref="Command"/> and <see cref="ICMD"/>.</summary>
        internal static ICommandCenter PluginCenter { get; private set; }

        /// <summary>The workspace manager's command centre: used by <see cref="WCMD"/>.</summary>
        internal static ICommandCenter WorkspaceCenter { get; private set; }

        public static IMsclLogger Logger { get; private set; }

        public static IMsclMessageSystem MessageSystem { get; private set; }

        /// <summary>When true, every executed MSCL text is written to the log (info level).</summary>
        public static bool ShowCommandHistory { get; set; }

        /// <summary>
        /// When true, an execution also fails when a declared variable cannot be read back from the
        /// host (see <see cref="Command.DisableAdvancedErrorChecking"/>).
        /// </summary>
        public static bool AdvancedErrorCheckingActive { get; set; }

        /// <summary>
        /// When true (the default), string values written into MSCL text are made safe: <c>"</c> and
        /// line breaks become <c>${_QUOTES}</c> and <c>${_NEWLINE}</c>, so a value cannot end its string
        /// or its line. <c>$</c> is kept, so <c>${var}</c> still expands (write <c>${_DOLLAR}</c> for a
        /// plain "$"). When false, values are written as they are.
        /// </summary>
        public static bool SafeArgumentValue { get; set; } = true;

        /// <summary>Prefix of the macro command names, e.g. "SYBETRO MCR ". Never null.</summary>
        public static string CmdNamePrefix
        {
            get => _cmdNamePrefix;
            set => _cmdNamePrefix = value ?? "";
        }
        private static string _cmdNamePrefix = "";

        /// <summary>Prefix of the macro command menu locations. Never null.</summary>
        public static string CmdMenuPrefix
        {
            get => _cmdMenuPrefix;
            set => _cmdMenuPrefix = value ?? "";
        }
        private static string _cmdMenuPrefix = "";

        public static CultureInfo CultureInfoInvariant => CultureInfo.InvariantCulture;

        public static CultureInfo CultureInfoDe { get; } = new CultureInfo("de");

        public static void Initialize(ICommandCenter plugin, ICommandCenter workspace, IMsclLogger logger, IMsclMessageSystem messageSystem)
        {
            PluginCenter = plugin;
            WorkspaceCenter = workspace;
            Logger = logger;
            MessageSystem = messageSystem;
        }
    }
}
