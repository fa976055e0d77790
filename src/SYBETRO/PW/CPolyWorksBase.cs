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

        /// <summary>The IXVIVAN flush and gap menus are offered.</summary>
        public static bool UseIxvivanFlushAndGap { get; set; }

        /// <summary>The regression-test commands are loaded.</summary>
        public static bool EnableRegTestMode { get; set; }
    }
}
