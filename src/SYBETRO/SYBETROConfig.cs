using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SYBETRO
{
    /// <summary>
    /// The user's SYBETRO++ configuration: one class per section, kept as XML (SYBETROConfig.xml) in
    /// the user data folder. A missing file, section or key gives the defaults.
    /// </summary>
    [XmlRoot("SYBETROConfig")]
    public class SYBETROConfig
    {
        private static readonly object Sync = new object();
        private static SYBETROConfig _default;

        /// <summary>How the tips window shows up at start; from CloseAll on it does not.</summary>
        public enum ShowTipsMode
        {
            ShowAll,
            CloseAll
        }

        public static SYBETROConfig Default
        {
            get
            {
                lock (Sync)
                {
                    return _default ?? (_default = XmlFile.Read<SYBETROConfig>(FilePath));
                }
            }
        }

        public GeneralSection General { get; set; } = new GeneralSection();

        public MahrSection Mahr { get; set; } = new MahrSection();

        public RemoteMacroSection RemoteMacro { get; set; } = new RemoteMacroSection();

        private static string FilePath => Path.Combine(Base.Init.SYBETRO.UserDataDir, "SYBETROConfig.xml");

        /// <summary>(Re)reads the file into <see cref="Default"/>.</summary>
        internal static void Load()
        {
            lock (Sync)
            {
                _default = XmlFile.Read<SYBETROConfig>(FilePath);
            }
        }

        public void Save()
        {
            lock (Sync)
            {
                XmlFile.Write(FilePath, this);
            }
        }

        public class GeneralSection
        {
            private bool _advancedErrorCheckingActive;

            /// <summary>A <see cref="SYBETROConfig.ShowTipsMode"/> value.</summary>
            public int ShowTipsMode { get; set; } = (int)SYBETROConfig.ShowTipsMode.ShowAll;

            public bool ShowCommandHistory { get; set; }

            public bool AdvancedErrorCheckingActive
            {
                get => _advancedErrorCheckingActive;
                set
                {
                    if (_advancedErrorCheckingActive == value)
                    {
                        return;
                    }

                    _advancedErrorCheckingActive = value;
                    AdvancedErrorCheckingActiveChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public event EventHandler AdvancedErrorCheckingActiveChanged;
        }

        public class MahrSection
        {
            /// <summary>The device numbers (addresses) of the Mahr gauges to connect.</summary>
            public List<int> Devices { get; set; } = new List<int>();
        }

        /// <summary>The remote-macro server (<see cref="Base.InitRemoteMacro"/>): off unless turned on.</summary>
        public class RemoteMacroSection
        {
            public bool Active { get; set; }

            public int Port { get; set; } = 12401;
        }
    }
}
