/*
 * Finds macro files under a directory, extracts an XML command header from their leading '#'
 * comment lines, and turns each header into a CComCmdInfo paired with the file's path.
 * ParseCommands compiles the optional schema once, walks the files in name order, and calls
 * ReadHeader and then ParseHeader for each one. Any exception for a single file is logged, and
 * that file is left out, so one bad header does not stop the others. ParseHeader reads
 * CmdNamePrefix and CmdMenuPrefix when it runs, so set them before calling. ArgDirection and
 * ArgType map header attribute text onto the plug-in's parameter enums.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using IMPluginLib;
using MsclEngine.COM;

namespace MsclEngine
{
    /// <summary>
    /// A macro file that declares a plug-in command in its header.
    /// </summary>
    public class McrCommand
    {
        public McrCommand(CComCmdInfo cmdInfo, string filePath)
        {
            CmdInfo = cmdInfo;
            FilePath = filePath;
            Directory = Path.GetDirectoryName(filePath);
        }

        public CComCmdInfo CmdInfo { get; }

        public string FilePath { get; }

        /// <summary>The directory of the macro file.</summary>
        public string Directory { get; }
    }

    public static partial class Mscl
    {
        /// <summary>
        /// The file extension is lower-cased before it is compared with these entries, so every
        /// entry must be lower case.
        /// </summary>
        private static readonly string[] MacroExtensions = { ".pwmacro", ".mcr", ".msc" };

        /// <summary>
        /// One command per macro file (*.pwmacro, *.mcr, *.msc) in <paramref name="dir"/> and its
        /// subdirectories that starts with a command header:
        /// <code>
        /// # &lt;MsclCommandInfo IsSequence="true"&gt;
        /// #   &lt;Name&gt;MY COMMAND&lt;/Name&gt;
        /// #   &lt;MenuLocation&gt;Menu\Entry&lt;/MenuLocation&gt; &lt;MenuLocation_de&gt;...&lt;/MenuLocation_de&gt;
        /// #   &lt;Description&gt;...&lt;/Description&gt; &lt;Description_de&gt;...&lt;/Description_de&gt;
        /// #   &lt;OldNames&gt;&lt;Name&gt;OLD NAME&lt;/Name&gt;&lt;/OldNames&gt;
        /// #   &lt;Override&gt;true&lt;/Override&gt;
        /// #   &lt;Arguments&gt;
        /// #     &lt;Arg desc="..." desc_de="..." dir="IN|OUT" type="STRING|INT|DBL|..._ARR" default_value="..." optional="true" values="a,b"/&gt;
        /// #   &lt;/Arguments&gt;
        /// # &lt;/MsclCommandInfo&gt;
        /// </code>
        /// The header is validated against the schema <paramref name="xsdPath"/> when that file exists;
        /// a file with an invalid header is skipped (and logged). The command name is
        /// <see cref="CmdNamePrefix"/> + Name, the menu <see cref="CmdMenuPrefix"/> + MenuLocation;
        /// texts are German ("_de") when the UI language is German. A missing directory gives an empty list.
        /// </summary>
        public static IList<McrCommand> ParseCommands(string dir, string xsdPath)
        {
            var result = new List<McrCommand>();
            if (string.IsNullOrEmpty(dir) || !System.IO.Directory.Exists(dir))
                return result;

            XmlSchemaSet schemas = null;
            // If the schema file exists but cannot be compiled, schemas is reset to null and
            // headers are parsed without validation instead of being rejected.
            if (File.Exists(xsdPath))
            {
                try
                {
                    schemas = new XmlSchemaSet();
                    schemas.Add(null, xsdPath);
                    schemas.Compile();
                }
                catch (Exception ex)
                {
                    schemas = null;
                    Logger?.Error($"Macro header schema \"{xsdPath}\" cannot be used, headers are not validated: {ex.Message}");
                }
            }

            // Sorting by path makes the order of the result independent of the order in which the
            // file system enumerates files.
            var files = System.IO.Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => MacroExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                try
                {
                    string header = ReadHeader(file);
                    // A file without a header gives null and is skipped without a log entry;
                    // FormatException, XML and schema errors and bad default values all reach the
                    // catch below.
                    if (header != null)
                        result.Add(new McrCommand(ParseHeader(header, schemas), file));
                }
                catch (Exception ex)
                {
                    Logger?.Warn($"Macro \"{file}\" is not loaded as a command, its header is invalid: {ex.Message}");
                }
            }
            return result;
        }

        /// <summary>The header XML without the leading '#' characters; null when the file has no header.</summary>
        private static string ReadHeader(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            string text;
            try
            {
                // The strict decoder throws on bytes that are not valid UTF-8, and then ISO-8859-1
                // is used, which decodes any byte. GetString keeps a byte order mark, which is why
                // it is trimmed below.
                text = new UTF8Encoding(false, true).GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
                text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            }

            var header = new StringBuilder();
            bool inHeader = false;
            foreach (string rawLine in text.TrimStart('\uFEFF').Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
            {
                string line = rawLine.Trim();
                // Any run of leading '#' is removed, so "##  <Name>X</Name>" gives
                // "<Name>X</Name>".
                string content = line.TrimStart('#').Trim();
                if (!inHeader)
                {
                    // Lines before the header are skipped, so the header does not have to be the
                    // first thing in the file; only the first header is read, because the method
                    // returns at its closing tag.
                    if (!line.StartsWith("#") || !content.StartsWith("<MsclCommandInfo"))
                        continue;
                    inHeader = true;
                }
                else if (line.Length > 0 && !line.StartsWith("#"))
                {
                    // Inside the header, blank lines are allowed and add empty XML lines, but a
                    // non-blank line without '#' means the closing tag never appeared in comment
                    // lines.
                    throw new FormatException("the header ends without </MsclCommandInfo>");
                }
                header.AppendLine(content);
                // A header written on one line, "# <MsclCommandInfo>…</MsclCommandInfo>", is
                // returned after that single line.
                if (content.Contains("</MsclCommandInfo>"))
                    return header.ToString();
            }
            // Reaching the end of the file while inside the header is an error, not a missing
            // header.
            if (inHeader)
                throw new FormatException("the header ends without </MsclCommandInfo>");
            return null;
        }

        private static CComCmdInfo ParseHeader(string xml, XmlSchemaSet schemas)
        {
            var settings = new XmlReaderSettings();
            if (schemas != null)
            {
                settings.Schemas = schemas;
                settings.ValidationType = ValidationType.Schema;
            }
            XElement root;
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
                root = XElement.Load(reader);

            bool german = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de";
            // When the UI is German, the "_de" element is preferred and the plain element is the
            // fallback; for example, with no Description_de, Description is used. A missing
            // element gives null.
            string Text(string element) => ((german ? (string)root.Element(element + "_de") : null) ?? (string)root.Element(element))?.Trim();

            string name = Text("Name");
            if (string.IsNullOrEmpty(name))
                throw new FormatException("<Name> is missing");
            var info = new CComCmdInfo(CmdNamePrefix + name, Text("Description") ?? "");
            string menu = Text("MenuLocation");
            if (!string.IsNullOrEmpty(menu))
                info.MenuLocationSet(CmdMenuPrefix + menu);
            // A missing IsSequence attribute gives false; "TRUE" also counts as true.
            info.IsSequence = string.Equals((string)root.Attribute("IsSequence"), "true", StringComparison.OrdinalIgnoreCase);
            foreach (var oldName in root.Elements("OldNames").Elements("Name"))
                info.DeprecatedNameAdd(oldName.Value.Trim());

            foreach (var arg in root.Elements("Arguments").Elements("Arg"))
            {
                string Attr(string a) => (string)arg.Attribute(a);
                // The type is upper-cased here so that ArgType and the prefix checks below accept
                // "int" or "Dbl"; ArgDirection does its own upper-casing.
                string type = (Attr("type") ?? "").ToUpperInvariant();
                var param = info.CreateParam((german ? Attr("desc_de") : null) ?? Attr("desc") ?? "", ArgDirection(Attr("dir")), ArgType(type));
                string def = Attr("default_value");
                if (def != null)
                {
                    // The type prefix picks the parser, so INT, INTEGER and INT_ARR all parse an
                    // integer. Invariant culture means " 2.5 " gives 2.5, while "2,5" throws and
                    // the file is skipped. String defaults are kept untrimmed.
                    if (type.StartsWith("INT"))
                        param.IntDefaultValue = int.Parse(def.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    else if (type.StartsWith("DBL") || type.StartsWith("DOUBLE"))
                        param.DoubleDefaultValue = double.Parse(def.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                    else
                        param.StringDefaultValue = def;
                }
                // The values list is passed on exactly as written, for example "a,b".
                if (Attr("values") != null)
                    param.ValuesSet(Attr("values"));
            }
            return info;
        }

        private static EParameterDirection ArgDirection(string dir)
        {
            // A missing dir attribute becomes "" and fails the whole header.
            switch ((dir ?? "").ToUpperInvariant())
            {
                case "IN": return EParameterDirection.IN;
                case "OUT": return EParameterDirection.OUT;
                default: throw new FormatException($"unknown argument direction \"{dir}\"");
            }
        }

        private static EParameterType ArgType(string type)
        {
            // The caller has already upper-cased the type, so only upper-case spellings are
            // listed.
            switch (type)
            {
                case "STRING": case "STR": return EParameterType.STRING;
                case "STRING_ARR": case "STR_ARR": return EParameterType.STRING_ARRAY;
                case "INT": case "INTEGER": return EParameterType.Int;
                case "INT_ARR": return EParameterType.EPT_INT_ARR;
                case "DBL": case "DOUBLE": return EParameterType.DOUBLE;
                case "DBL_ARR": return EParameterType.EPT_DBL_ARR;
                default: throw new FormatException($"unknown argument type \"{type}\"");
            }
        }
    }
}
