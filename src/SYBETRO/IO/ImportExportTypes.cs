using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SYBETRO
{
    /// <summary>
    /// The file types SYBETRO IMPORT reads, by extension. A ".csv" file's type comes from its first
    /// line (Evlelix "MAP", GOM "Type", IXVIVAN header), which the import command checks.
    /// </summary>
    public static class EImportType
    {
        public enum Type { Unknown, Unknown_SYBETRO, ToleranzTool, GOM, AHT, INS, SOL, LOM, DMS, PENO }

        // Measurement plans: CSV (Evlelix, GOM, IXVIVAN), VW INS, IXVIVAN SOL, LOM (XML: MDM-XML,
        // PLM-XML or I++), I++ DMS archives, and the PENO import configuration.
        private static readonly Dictionary<string, Type> Extensions = new Dictionary<string, Type>
        {
            [".csv"] = Type.Unknown_SYBETRO,
            [".ins"] = Type.INS,
            [".sol"] = Type.SOL,
            [".xml"] = Type.LOM,
            [".zip"] = Type.DMS,
            [".peno"] = Type.PENO,
        };

        /// <summary><paramref name="extension"/> with its dot, lower case.</summary>
        public static bool IsValidExtension(string extension) => Extensions.ContainsKey(extension);

        public static Type GetTypeFromExtension(string extension) => Extensions.TryGetValue(extension, out Type type) ? type : Type.Unknown;

        /// <summary>All import files first, then one entry per extension.</summary>
        public static string GetFilterString() =>
            "Import files|" + string.Join(";", Extensions.Keys.Select(e => "*" + e)) + "|" + string.Join("|", Extensions.Keys.Select(e => $"{e.Substring(1).ToUpperInvariant()} (*{e})|*{e}"));
    }

    /// <summary>
    /// The formats SYBETRO EXPORT writes: DCG (the measurement document as text) and the master
    /// values as a spreadsheet. The macro names a format by its parameter string.
    /// </summary>
    public static class EExportType
    {
        public enum Type { Unknown, DCG, MasterValueXls }

        private static readonly Dictionary<Type, (string Param, string Extension, string Description)> Formats = new Dictionary<Type, (string, string, string)>
        {
            [Type.DCG] = ("DCG", ".dcg", "Measurement document"),
            [Type.MasterValueXls] = ("MASTER_VALUE_XLS", ".xls", "Master values"),
        };

        public static string ToParamString(Type type) => Formats.TryGetValue(type, out var f) ? f.Param : "";

        /// <summary>The format of a parameter string (any case); Unknown when none has it.</summary>
        public static Type FromParamString(string param) =>
            Formats.FirstOrDefault(f => string.Equals(f.Value.Param, param, StringComparison.OrdinalIgnoreCase)).Key;

        /// <summary>The extension with its dot; "" for Unknown.</summary>
        public static string GetExtensionFromType(Type type) => Formats.TryGetValue(type, out var f) ? f.Extension : "";

        /// <summary>The format of one filter entry "description|pattern", as <see cref="GetFilterString"/> writes it.</summary>
        public static Type GetTypeFromFilter(string filter) => Formats.FirstOrDefault(f => Filter(f.Value) == filter).Key;

        public static string GetFilterString() => string.Join("|", Formats.Values.Select(Filter));

        private static string Filter((string Param, string Extension, string Description) f) => $"{f.Description} (*{f.Extension})|*{f.Extension}";
    }
}
