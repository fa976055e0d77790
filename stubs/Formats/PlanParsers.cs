// Stand-ins for the measurement-plan readers of the SYBETRO++ format library (Evlelix CSV, GOM CSV,
// VW INS, IXVIVAN SOL); the real formats are not described anywhere here. Each reads a plain table:
// a header line of column names, then one object a line. Columns: Name; Type (EObject.TYPE, default
// Feature); X, Y, Z (nominal); I, J, K (normal, optional); MX, MY, MZ (measured, optional); any other
// column becomes the custom property "SYBETRO.<column>" (e.g. SET, LOCAL_ALIGN_GROUP, TOL_LOWER).
// The separator is the header's first ';', ',' or tab; quotes around values are dropped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SYBETRO.PW;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools.Math;

namespace SYBETRO.IO.Parsers
{
    /// <summary>Evlelix CSV: a first line "MAP..." (the plan's number), then the table.</summary>
    public class EvlelixCsvParser
    {
        private readonly CD3DClass _storage;

        /// <summary>The inspection mode matters only to the real format's PMP columns.</summary>
        public EvlelixCsvParser(CD3DClass storage, EInspectionMode mode) => _storage = storage;

        public void LoadFiles(List<string> files) => files.ForEach(f => PlainTable.Read(_storage, File.ReadLines(f).Skip(1)));
    }

    /// <summary>GOM CSV: the table, comma-separated with quoted values, header starting "Type".</summary>
    public class GomParser
    {
        public GomParser(CD3DClass storage, List<string> files) => files.ForEach(f => PlainTable.Read(storage, File.ReadLines(f)));
    }

    /// <summary>VW INS file: the table.</summary>
    public class VwInsParser
    {
        private readonly CD3DClass _storage;

        public VwInsParser(CD3DClass storage) => _storage = storage;

        public void LoadFiles(List<string> files) => files.ForEach(f => PlainTable.Read(_storage, File.ReadLines(f)));
    }

    /// <summary>IXVIVAN SOL file: the table.</summary>
    public class IxvivanSolParser
    {
        private readonly CD3DClass _storage;

        public IxvivanSolParser(CD3DClass storage) => _storage = storage;

        public void LoadFiles(List<string> files) => files.ForEach(f => PlainTable.Read(_storage, File.ReadLines(f)));
    }

    internal static class PlainTable
    {
        private static readonly string[] Known = { "NAME", "TYPE", "X", "Y", "Z", "I", "J", "K", "MX", "MY", "MZ" };

        public static void Read(CD3DClass storage, IEnumerable<string> lines)
        {
            var rows = lines.Where(l => l.Trim().Length > 0).ToList();
            char sep = rows.Count == 0 ? ';' : rows[0].FirstOrDefault(c => c == ';' || c == ',' || c == '\t');
            var header = Split(rows.FirstOrDefault() ?? "", sep).Select(h => h.ToUpperInvariant()).ToList();
            foreach (var row in rows.Skip(1))
            {
                var cells = Split(row, sep);
                string Cell(string column) => header.IndexOf(column) is int i && i >= 0 && i < cells.Length && cells[i].Length > 0 ? cells[i] : null;
                Vec3D Point(string a, string b, string c) => Cell(a) == null ? null : new Vec3D(Cell(a), Cell(b), Cell(c));
                var o = new PwParsedObject
                {
                    Name = Cell("NAME") ?? throw new FormatException("A row without a name: " + row),
                    Type = Cell("TYPE") == null ? EObject.TYPE.Feature : (EObject.TYPE)Enum.Parse(typeof(EObject.TYPE), Cell("TYPE"), true),
                    Position = new PwValue<Vec3D>(Point("X", "Y", "Z")),
                    Normal = Point("I", "J", "K") is Vec3D n ? new PwValue<Vec3D>(n) : null,
                    Measured = Point("MX", "MY", "MZ"),
                };
                foreach (var column in header.Where(h => !Known.Contains(h) && Cell(h) != null))
                    o.CustomProperties["SYBETRO." + column] = Cell(column);
                storage.PwObjects.Add(o);
            }
        }

        private static string[] Split(string line, char sep) => line.Split(sep).Select(c => c.Trim().Trim('"')).ToArray();
    }
}
