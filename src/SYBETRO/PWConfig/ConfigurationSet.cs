using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SYBETRO.PWConfig
{
    /// <summary>
    /// A set of PolyWorks options that can be loaded into PolyWorks: a file in the PWConfig folder of
    /// the plug-in's SYBETRO++ folder, one MSCL command per option and line ('#' starts a comment).
    /// </summary>
    public class ConfigurationSet
    {
        /// <summary>The sets by lower-case file name (without extension); null without a PWConfig folder.</summary>
        public static Dictionary<string, ConfigurationSet> AllConfigurationSets { get; } = LoadAll(Path.Combine(Base.Init.SYBETRO.AllUsersDir, "PWConfig"));

        public string Name { get; private set; }

        public List<string> Options { get; private set; }

        /// <summary>Loading sets is offered when there are sets to load.</summary>
        public static bool IsAllowed() => AllConfigurationSets?.Count > 0;

        private static Dictionary<string, ConfigurationSet> LoadAll(string dir)
        {
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).ToDictionary(f => Path.GetFileNameWithoutExtension(f).ToLower(), f => new ConfigurationSet
                {
                    Name = Path.GetFileNameWithoutExtension(f),
                    Options = File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList()
                })
                : null;
        }
    }
}
