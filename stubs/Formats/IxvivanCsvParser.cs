// Stand-in for the IXVIVAN CSV format reader of the SYBETRO++ format library (not the real IXVIVAN
// format): plain text, ';'-separated, invariant-culture numbers. The first line is the header
// "Name;Type;Set;X;Y;Z;I;J;K;Height;Width" (columns in any order, names without regard to case);
// then one object a line: name, type (EObject.TYPE, e.g. FLUSH_AND_GAP), set, nominal position,
// nominal normal, nominal height and width of the measurement zone. Measured values (the .peno
// import's source files) are the optional columns MX;MY;MZ, the measured position (empty: none).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SYBETRO.PW.CustomProperties;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools.Math;

namespace SYBETRO.IO.Parsers
{
    /// <summary>Reads IXVIVAN CSV files into a storage.</summary>
    public class IxvivanCsvParser
    {
        private static readonly string[] Columns = { "Name", "Type", "Set", "X", "Y", "Z", "I", "J", "K", "Height", "Width" };
        private readonly CD3DClass _storage;

        public IxvivanCsvParser(CD3DClass storage) => _storage = storage;

        /// <summary>The index of each of <see cref="Columns"/> when the line is an IXVIVAN header, else null.</summary>
        public static int[] TryParseHeaderLine(string line, out string[] names)
        {
            var found = names = (line ?? "").Split(';').Select(n => n.Trim()).ToArray();
            int[] index = Columns.Select(c => Array.FindIndex(found, n => n.Equals(c, StringComparison.OrdinalIgnoreCase))).ToArray();
            return index.Contains(-1) ? null : index;
        }

        public void LoadFiles(List<string> files) => files.ForEach(LoadFile);

        public void LoadFile(string file)
        {
            string[] lines = File.ReadAllLines(file);
            int[] col = TryParseHeaderLine(lines.FirstOrDefault(), out string[] names) ?? throw new FormatException($"{file}: no IXVIVAN CSV header");
            int[] m = new[] { "MX", "MY", "MZ" }.Select(c => Array.FindIndex(names, n => n.Equals(c, StringComparison.OrdinalIgnoreCase))).ToArray();
            foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] v = line.Split(';');
                string Text(int c) => v[col[c]].Trim();
                double Num(int c) => double.Parse(Text(c), NumberStyles.Float, CultureInfo.InvariantCulture);
                var o = new PwParsedObject
                {
                    Name = Text(0),
                    Type = (EObject.TYPE)Enum.Parse(typeof(EObject.TYPE), Text(1), true),
                    Position = new PwValue<Vec3D>(new Vec3D(Num(3), Num(4), Num(5))),
                    Normal = new PwValue<Vec3D>(new Vec3D(Num(6), Num(7), Num(8))),
                    Height = new PwValue<double>(Num(9)),
                    Width = new PwValue<double>(Num(10)),
                    Measured = m.Contains(-1) || v[m[0]].Trim() == "" ? null : new Vec3D(v[m[0]], v[m[1]], v[m[2]]),
                };
                o.CustomProperties[ObjectCustomProperties.Set.Name] = Text(2);
                _storage.PwObjects.Add(o);
            }
        }
    }
}
