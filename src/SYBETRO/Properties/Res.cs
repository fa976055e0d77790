/*
 * Exposes each localized string of the plug-in as a static property whose getter looks the text up
 * on every read through one shared ResourceManager. The property name, via nameof, is the resource
 * key, and the static Culture chooses which satellite is consulted. Nothing is cached here, so
 * setting Culture changes what every later read returns without reloading anything.
 */
using System.Globalization;
using System.Resources;

namespace SYBETRO.Properties
{
    /// <summary>
    /// The plug-in's texts, English (Res.resx) and German (Res.de.resx). <see cref="Culture"/> picks
    /// the language (Base.ReloadLanguage); null means the current UI culture.
    /// </summary>
    public static class Res
    {
        // For a net48 project the SDK names an embedded .resx after the root namespace and its folder
        // (src/SYBETRO/Properties/Res.resx), the German satellite likewise (de/SYBETRO.resources.dll).
        private static readonly ResourceManager ResourceManager = new ResourceManager("SYBETRO.SYBETRO.Properties.Res", typeof(Res).Assembly);

        /// <summary>
        /// Shared by every caller and thread; a null value makes the ResourceManager use the
        /// calling thread's CultureInfo.CurrentUICulture at each lookup, so the language then
        /// follows that thread rather than a fixed choice.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// nameof turns the property name into the key, so the resx entry must be spelled exactly
        /// "Error"; renaming the property without renaming the entry makes the getter return null.
        /// </summary>
        public static string Error => Get(nameof(Error));

        public static string plgMahrMeasureAll => Get(nameof(plgMahrMeasureAll));

        public static string SYBETROIsOldInfoMessage => Get(nameof(SYBETROIsOldInfoMessage));

        public static string SYBETROIsOldMessage => Get(nameof(SYBETROIsOldMessage));

        public static string plgConfigSetValue => Get(nameof(plgConfigSetValue));

        public static string plgConfigGetValue => Get(nameof(plgConfigGetValue));

        public static string plgConfigItemName => Get(nameof(plgConfigItemName));

        public static string plgConfigItemValue => Get(nameof(plgConfigItemValue));

        public static string plgErrStateClear => Get(nameof(plgErrStateClear));

        public static string plgErrStateGet => Get(nameof(plgErrStateGet));

        public static string plgErrStateValue => Get(nameof(plgErrStateValue));

        public static string plgShowConfig => Get(nameof(plgShowConfig));

        public static string plgMnuConfig => Get(nameof(plgMnuConfig));

        public static string plgMnuSupport => Get(nameof(plgMnuSupport));

        public static string plgShowTips => Get(nameof(plgShowTips));

        public static string plgMnuTips => Get(nameof(plgMnuTips));

        /// <summary>The tips of the tips window, one a line.</summary>
        public static string Tips => Get(nameof(Tips));

        /// <summary>
        /// Like every property here, it is evaluated on each access, so a caller that stores the
        /// returned text keeps the old language after Culture changes.
        /// </summary>
        public static string plgShowRuntimeMacrosInfo => Get(nameof(plgShowRuntimeMacrosInfo));

        public static string plgMnuRuntimeMacrosInfoRoot => Get(nameof(plgMnuRuntimeMacrosInfoRoot));

        public static string plgMnuRuntimeMacrosInfo => Get(nameof(plgMnuRuntimeMacrosInfo));

        public static string SYBETROLibary => Get(nameof(SYBETROLibary));

        public static string PWUserConfig => Get(nameof(PWUserConfig));

        public static string LoadConfigQestion => Get(nameof(LoadConfigQestion));

        public static string Warning => Get(nameof(Warning));

        public static string plgPerformRPSAlignment => Get(nameof(plgPerformRPSAlignment));

        public static string plgNbOfIterations => Get(nameof(plgNbOfIterations));

        public static string plgMnuRPSExtract => Get(nameof(plgMnuRPSExtract));

        public static string plgMeasurement => Get(nameof(plgMeasurement));

        public static string plgMnuMeasurementExtract => Get(nameof(plgMnuMeasurementExtract));

        /// <summary>
        /// The whole identifier, underscores included, is the key that is looked up, so the resx
        /// entry must carry this exact name.
        /// </summary>
        public static string CmdSYBETROCheckNamingConvention_ExecuteInternal_No_object_selected => Get(nameof(CmdSYBETROCheckNamingConvention_ExecuteInternal_No_object_selected));

        public static string plgContourBestFit => Get(nameof(plgContourBestFit));

        public static string plgExportPolyLines => Get(nameof(plgExportPolyLines));

        public static string plgCheckCAD => Get(nameof(plgCheckCAD));

        public static string plgCheckCSV => Get(nameof(plgCheckCSV));

        public static string DescrParamCsvCheck => Get(nameof(DescrParamCsvCheck));

        public static string MsgSelectCSVPath => Get(nameof(MsgSelectCSVPath));

        public static string IXVIVAN => Get(nameof(IXVIVAN));

        public static string IXVIVANFilter => Get(nameof(IXVIVANFilter));

        public static string ErrorOn => Get(nameof(ErrorOn));

        public static string Loading => Get(nameof(Loading));

        public static string Import => Get(nameof(Import));

        /// <summary>
        /// Short keys such as this one are looked up independently of the longer message keys, so a
        /// German entry missing for one key falls back to the English text for that key alone.
        /// </summary>
        public static string Csv => Get(nameof(Csv));

        public static string File => Get(nameof(File));

        public static string plgPMPImport => Get(nameof(plgPMPImport));

        public static string plgStrArrFileImport => Get(nameof(plgStrArrFileImport));

        public static string plgMnuImport => Get(nameof(plgMnuImport));

        public static string MsgPleaseCheckFormat => Get(nameof(MsgPleaseCheckFormat));

        public static string InfoUseSYBETROAlign => Get(nameof(InfoUseSYBETROAlign));

        public static string InfoUseSYBETROAlignForLocalAlignment => Get(nameof(InfoUseSYBETROAlignForLocalAlignment));

        public static string WarnUseSYBETROAlignForLocalAlignment => Get(nameof(WarnUseSYBETROAlignForLocalAlignment));

        public static string MsgPMPInstalledAndSet => Get(nameof(MsgPMPInstalledAndSet));

        public static string MsgPMPInstalledAndNotSet => Get(nameof(MsgPMPInstalledAndNotSet));

        public static string QstCopyPmpFiles => Get(nameof(QstCopyPmpFiles));

        public static string Information => Get(nameof(Information));

        public static string plgExportPMPFile => Get(nameof(plgExportPMPFile));

        public static string plgExportFileName => Get(nameof(plgExportFileName));

        public static string plgExportFormat => Get(nameof(plgExportFormat));

        public static string plgShowHeaderDialog => Get(nameof(plgShowHeaderDialog));

        public static string plgMnuExport => Get(nameof(plgMnuExport));

        public static string plgExportPiWeb => Get(nameof(plgExportPiWeb));

        public static string plgMnuplgExportPiWeb => Get(nameof(plgMnuplgExportPiWeb));

        public static string PiWebExportProgress => Get(nameof(PiWebExportProgress));

        public static string plgPMPImportService => Get(nameof(plgPMPImportService));

        public static string plgMnuImportService => Get(nameof(plgMnuImportService));

        public static string plgMnuImportServiceInspection => Get(nameof(plgMnuImportServiceInspection));

        /// <summary>
        /// Unlike most keys this one starts with a lower-case letter; GetString matches names
        /// case-sensitively while ResourceManager.IgnoreCase stays at its default of false, so the
        /// resx entry must use the same case.
        /// </summary>
        public static string importMeasQuestion => Get(nameof(importMeasQuestion));

        /// <summary>
        /// GetString searches the resource set for Culture (or CurrentUICulture when it is null),
        /// then its parent cultures, e.g. de-DE then de, and finally the neutral English resources
        /// embedded in this assembly. A key found nowhere yields null, while a base name that
        /// matches no embedded resource makes it throw MissingManifestResourceException.
        /// </summary>
        private static string Get(string name) => ResourceManager.GetString(name, Culture);
    }
}
