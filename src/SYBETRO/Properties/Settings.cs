using System.Collections.Specialized;
using System.IO;
using System.Xml.Serialization;

namespace SYBETRO.Properties
{
    /// <summary>
    /// The plug-in's user settings, kept as XML (UserSettings.xml) in the user data folder; a missing
    /// file or key gives the defaults. Same use as an ApplicationSettingsBase (<c>Settings.Default.X</c>,
    /// <c>Save()</c>), whose Mono implementation saves settings that were never set as empty values.
    /// </summary>
    [XmlRoot("UserSettings")]
    public sealed class Settings
    {
        private static readonly object Sync = new object();
        private static Settings _default;

        public static Settings Default
        {
            get
            {
                lock (Sync)
                {
                    return _default ?? (_default = XmlFile.Read<Settings>(FilePath));
                }
            }
        }

        /// <summary>"de" or "en", taken from the PolyWorks language at load.</summary>
        public string Language { get; set; } = "en";

        /// <summary>Show the tips window at load.</summary>
        public bool ShowTips { get; set; } = true;

        /// <summary>The plug-in version that ran last.</summary>
        public string Version { get; set; } = "";

        /// <summary>Defaults of SYBETRO SEND MAIL_SMTP for the arguments a macro leaves empty.</summary>
        public StringCollection SendMailRecipientList { get; set; }
        public StringCollection SendMailCcList { get; set; }
        public StringCollection SendMailBccList { get; set; }
        public StringCollection SendMailAttachmentList { get; set; }
        public string SendMailSMTP { get; set; } = "";
        public int SendMailPort { get; set; } = 25;
        public string SendMailUser { get; set; } = "";
        public string SendMailPassword { get; set; } = "";
        public string SendMailDomain { get; set; } = "";
        public string SendMailFrom { get; set; } = "";

        /// <summary>Start folders of the import and export dialogs (Last_Export_File: a folder ending in "\\").</summary>
        public string Last_Import_File { get; set; } = "";
        public int Last_Import_Index { get; set; } = 1;
        public string Last_Export_File { get; set; } = "";
        public int Last_Export_Index { get; set; } = 1;

        /// <summary>Variants of the plug-in (CPolyWorksBase reads them); off unless the settings file turns them on.</summary>
        public bool UseIxvivanFlushAndGap { get; set; }
        public bool UseValviviaPmpAutomation { get; set; }
        public bool EnableRegTestMode { get; set; }
        public bool UseIxvivanIpp { get; set; }
        public bool EnablePiWeb { get; set; }

        private static string FilePath => Path.Combine(Base.Init.SYBETRO.UserDataDir, "UserSettings.xml");

        public void Save()
        {
            lock (Sync)
            {
                XmlFile.Write(FilePath, this);
            }
        }
    }
}
