using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using SYBETRO.PW;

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

        public AutoStartSection AutoStart { get; set; } = new AutoStartSection();

        public MahrSection Mahr { get; set; } = new MahrSection();

        public RemoteMacroSection RemoteMacro { get; set; } = new RemoteMacroSection();
        public ImportGeneralSection ImportGeneral { get; set; } = new ImportGeneralSection();

        public ValviviaPmpSection ValviviaPmp { get; set; } = new ValviviaPmpSection();

        public RalsaroSection Ralsaro { get; set; } = new RalsaroSection();

        public IppDmeServerSection IppDmeServer { get; set; } = new IppDmeServerSection();

        public ExportGeneralSection ExportGeneral { get; set; } = new ExportGeneralSection();

        public AlignmentSection Alignment { get; set; } = new AlignmentSection();

        public MeasurementSection Measurement { get; set; } = new MeasurementSection();

        public IxvivanFlushAndGapSection IxvivanFlushAndGap { get; set; } = new IxvivanFlushAndGapSection();

        public ExportIxvivanCsvSection ExportIxvivanCsv { get; set; } = new ExportIxvivanCsvSection();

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

        /// <summary>
        /// Sets the key <paramref name="name"/> ("Section.Key", e.g. "General.ShowCommandHistory"; case
        /// does not matter) from its text (invariant culture: "True", "0.25", an enum name) and saves
        /// the configuration. An unknown key or a text that does not fit the key's type throws an
        /// ArgumentException and changes nothing.
        /// </summary>
        public void SetPropertyValue(string name, string value)
        {
            (object section, PropertyInfo key) = Find(name);
            object typed;
            try
            {
                typed = TypeDescriptor.GetConverter(key.PropertyType).ConvertFromInvariantString(value ?? "");
            }
            catch (Exception ex) when (!(ex is ArgumentException))
            {
                throw new ArgumentException($"\"{value}\" is no value of the configuration key {name} ({key.PropertyType.Name}).", nameof(value), ex);
            }

            key.SetValue(section, typed);
            Save();
        }

        /// <summary>
        /// The value of the key <paramref name="name"/> ("Section.Key") as text (invariant culture); ""
        /// for an empty text key. An unknown key throws an ArgumentException.
        /// </summary>
        public string GetPropertyValue(string name)
        {
            (object section, PropertyInfo key) = Find(name);
            object value = key.GetValue(section);
            return value == null ? "" : TypeDescriptor.GetConverter(key.PropertyType).ConvertToInvariantString(value);
        }

        private (object Section, PropertyInfo Key) Find(string name)
        {
            string[] parts = (name ?? "").Split('.');
            PropertyInfo section = parts.Length == 2 ? Property(GetType(), parts[0]) : null;
            PropertyInfo key = section == null ? null : Property(section.PropertyType, parts[1]);
            if (key == null || !key.CanWrite || key.PropertyType.IsClass && key.PropertyType != typeof(string))
            {
                throw new ArgumentException($"Unknown configuration key \"{name}\" (expected \"Section.Key\").", nameof(name));
            }

            return (section.GetValue(this), key);
        }

        private static PropertyInfo Property(Type type, string name) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => string.Equals(p.Name, name.Trim(), StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);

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

            public double EqualityToleranceIjk { get; set; }

            public double EqualityToleranceXyz { get; set; }

            /// <summary>The EXTRACT commands are in the menu.</summary>
            public bool EnableExtractionMenu { get; set; }
        }

        public class ImportGeneralSection
        {
            public bool CreateMirroredObjects { get; set; }

            public bool LinkSrfPtToReference { get; set; }

            public bool CreateLayers { get; set; }

            public bool NoAdditionalPlanesImport { get; set; }

            public double PlaneSize { get; set; }

            /// <summary>Objects lying only left (Y &lt; 0), only right (Y &gt; 0) or on Y = 0 are not created.</summary>
            public bool DontCreateLeftObjects { get; set; }

            public bool DontCreateRightObjects { get; set; }

            public bool DontCreateObjectsInYZero { get; set; }

            public PwObjAlreadyExistsAction PwObjAlreadyExistsAction { get; set; } = PwObjAlreadyExistsAction.Ask;
        }

        public class ValviviaPmpSection
        {
            /// <summary>An import of Evlelix CSV files under the PMP automation asks about the inspection mode and copying.</summary>
            public bool ShowPmpImportQuestion { get; set; } = true;
        }

        public class RalsaroSection
        {
            /// <summary>The sub-folder of the Ralsaro macros the runtime macros are copied into.</summary>
            public string RuntimeMacrosPlugInDir { get; set; } = "SYBETRO++";
        }

        public class IppDmeServerSection
        {
            /// <summary>The I++ DME server is started with the plug-in.</summary>
            public bool Active { get; set; }

            public int Port { get; set; } = 1294;
        }

        public class ExportGeneralSection
        {
            public bool ExportOnlySelectedObjects { get; set; }

            public bool ExportOnlyImportedObjects { get; set; }
        }

        public class AlignmentSection
        {
            public double RpsPlaneRadius { get; set; }

            /// <summary>0..1: the RPS alignment reduces each target's tolerance by this part.</summary>
            public double RpsSafetyFactor { get; set; }

            public bool Updateable { get; set; }
        }

        public class MeasurementSection
        {
            public EInspectionMode InspectionMode { get; set; } = EInspectionMode.LocalCoordSystem;
        }

        public class IxvivanFlushAndGapSection
        {
            public double FgHeight { get; set; }

            public double FgWidth { get; set; }

            public bool UseFgAngle { get; set; }

            public double FgAngle { get; set; }

            public double Trs3DDev { get; set; }

            public double TrsMaxStdDev { get; set; }

            public double TrsCsMax { get; set; }

            public double TrsCsMin { get; set; }

            public double BestFitDist { get; set; }

            public double TrsMaxLat { get; set; }

            public double TrsMaxNor { get; set; }

            public double MaxDeviation { get; set; }
        }

        /// <summary>What SYBETRO EXPORT POLYLINES writes when a macro says "Default".</summary>
        public class ExportIxvivanCsvSection
        {
            public bool ExportSgs { get; set; }

            public bool ExportIges { get; set; }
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

        /// <summary>The macro run once after the plug-in has loaded (<see cref="Base.InitAutoStartMacroDelayed"/>): none while empty.</summary>
        public class AutoStartSection
        {
            public string MacroPath { get; set; } = "";

            /// <summary>Milliseconds from the end of loading.</summary>
            public int Delay { get; set; } = 1000;
        }
    }
}
