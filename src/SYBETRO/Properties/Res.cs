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

        public static CultureInfo Culture { get; set; }

        public static string Error => Get(nameof(Error));

        public static string plgMahrMeasureAll => Get(nameof(plgMahrMeasureAll));

        public static string SYBETROIsOldInfoMessage => Get(nameof(SYBETROIsOldInfoMessage));

        public static string SYBETROIsOldMessage => Get(nameof(SYBETROIsOldMessage));

        private static string Get(string name) => ResourceManager.GetString(name, Culture);
    }
}
