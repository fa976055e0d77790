using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SYBETRO.Norms
{
    /// <summary>
    /// A tolerance norm (e.g. ISO 2768-1) as a table: each entry is a path within the norm (table,
    /// class ...), its tolerance values and the controls they apply to, in the layouts that the ISO
    /// tolerance-zones macro splits: the values are the category (1 lengths, 2 angles, 3 form and
    /// position), then nominal limit and tolerance pairs, separated by " "; the controls are joined
    /// by ".". The tables are read from ToleranceNorms.csv in the plug-in's SYBETRO++ folder, one
    /// entry per line: <c>norm|level|...;values;controls</c>.
    /// </summary>
    public class ToleranceNorm
    {
        public class Entry
        {
            /// <summary>The norm's name, then the levels within it.</summary>
            public List<string> Path { get; set; }
            public string Values { get; set; }
            public string Controls { get; set; }
        }

        public string Name { get; private set; }

        public List<Entry> Entries { get; } = new List<Entry>();

        /// <summary>The norms of <paramref name="file"/> (null: the shipped table) by name.</summary>
        public static IDictionary<string, ToleranceNorm> GetAllToleranceNorms(string file)
        {
            var norms = new SortedDictionary<string, ToleranceNorm>();
            foreach (var line in File.ReadAllLines(file ?? System.IO.Path.Combine(Base.Init.SYBETRO.AllUsersDir, "ToleranceNorms.csv")))
            {
                var cells = line.Split(';');
                if (line.StartsWith("#") || cells.Length < 3)
                {
                    continue;
                }

                var path = cells[0].Split('|').Select(s => s.Trim()).ToList();
                if (!norms.TryGetValue(path[0], out var norm))
                {
                    norms[path[0]] = norm = new ToleranceNorm { Name = path[0] };
                }

                norm.Entries.Add(new Entry { Path = path, Values = cells[1].Trim(), Controls = cells[2].Trim() });
            }

            return norms;
        }

        /// <summary>The tolerance values of every entry, and in the same order the controls of each.</summary>
        public void GetAllValuesAndControls(out List<string> values, out List<string> controls)
        {
            values = Entries.Select(e => e.Values).ToList();
            controls = Entries.Select(e => e.Controls).ToList();
        }
    }
}
