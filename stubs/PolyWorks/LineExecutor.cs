// Stand-in for PolyWorks' macro (MSCL) interpreter, not the real program: runs one line at a time —
// DECLARE, calls of the loaded plug-in's commands (script lines only: inside a macro the plug-in
// hands over, they would depend on its control flow), MACRO ECHO and a few host queries. Every other
// line only counts as success. No control flow (IF, WHILE ...) is interpreted. MACRO EXEC of an
// existing file runs its lines the same way (SET assigns like DECLARE; "${name}" in a text is the
// variable's value), $1, $2 ... standing for its arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IMPluginLib;

namespace PolyWorks
{
    internal sealed class LineExecutor
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] ReturnCodeNames = { "ECRC_OK", "ECRC_GENERAL_EXECUTION_ERROR", "ECRC_CANCEL", "ECRC_INPUTERROR" };

        /// <summary>Host commands answered from the host's own state, by name (add more here).</summary>
        static readonly Dictionary<string, Action<Host, List<Arg>>> HostCommands =
            new Dictionary<string, Action<Host, List<Arg>>>(StringComparer.OrdinalIgnoreCase)
            {
                ["MACRO ECHO"] = (host, args) => host.Print(string.Join(", ", args.SelectMany(a => a.Values))),
                ["CONFIG LANGUAGE GET"] = Answer(p => p.Language),
                ["PROJECT PROPERTIES NAME GET"] = Answer(p => p.Name),
                ["PROJECT PROPERTIES WORKSPACE_FILENAME GET"] = Answer(p => p.WorkspaceFileName),
                ["PROJECT UPDATE AUTO_UPDATE GET"] = Answer(p => p.AutoUpdate),
                ["SELECT ELEMENTS MODE MARKING_TYPE GET"] = Answer(p => p.MarkingType),
                ["SELECT ELEMENTS MODE MARK"] = (host, args) => host.Project.MarkingType = "Mark",
                ["SELECT ELEMENTS MODE UNMARK"] = (host, args) => host.Project.MarkingType = "Unmark",
                ["SELECT ELEMENTS MODE TOGGLE"] = (host, args) => host.Project.MarkingType = "Toggle",
                ["PIECE PROPERTIES STANDARD GET"] = (host, args) =>
                {
                    if (args.Count < 3 || args[2].Name == null || args[1].Values.Count == 0)
                        return;
                    host.Project.PieceProperties.TryGetValue(args[1].Values[0], out string value);
                    host.SetVariable(args[2].Name, value == null ? new string[0] : new[] { value });
                    host.Print($"  {args[2].Name} = {value}");
                },
                ["PROJECT UPDATE AUTO_UPDATE"] = (host, args) =>
                {
                    if (args.Count > 0 && args[0].Values.Count > 0)
                        host.Project.AutoUpdate = args[0].Values[0];
                },
                // The project's objects (Project.Objects): features with selection, nominal and measured X, Y, Z, custom properties.
                ["TREEVIEW FEATURE COUNT GET"] = (host, args) => Set(host, args, 0, host.Project.Objects.Count.ToString(Inv)),
                ["TREEVIEW FEATURE NAME GET"] = (host, args) =>
                    Set(host, args, 1, int.TryParse(Value(args, 0), out int i) && i >= 1 && i <= host.Project.Objects.Count ? new[] { host.Project.Objects[i - 1].Name } : new string[0]),
                ["TREEVIEW FEATURE NAME SELECTED GET"] = (host, args) => Set(host, args, 0, host.Project.Objects.Where(o => o.Selected).Select(o => o.Name).ToArray()),
                ["TREEVIEW OBJECT PROPERTIES DIMENSION NOMINAL GET"] = (host, args) => Set(host, args, 1, Dimension(host, args, o => o.Nominal)),
                ["TREEVIEW OBJECT PROPERTIES DIMENSION MEASURED GET"] = (host, args) => Set(host, args, 1, Dimension(host, args, o => o.Measured)),
                ["TREEVIEW OBJECT PROPERTIES CUSTOM GET"] = (host, args) =>
                    Set(host, args, 1, host.Project.Find(Value(args, 2))?.Custom.TryGetValue(Value(args, 0) ?? "", out string v) == true ? v : ""),
                ["TREEVIEW OBJECT PROPERTIES NAME"] = (host, args) =>
                {
                    var o = host.Project.Find(Value(args, 1));
                    if (o != null && Value(args, 0) != null)
                        o.Name = Value(args, 0);
                },
                // Stand-in only, to fill the object table from a script:
                // STANDIN OBJECT ADD ( "name", "On"|"Off", { nx, ny, nz }, { mx, my, mz } or { }, "property", "value", ... )
                ["STANDIN OBJECT ADD"] = (host, args) => host.Project.Objects.Add(new ProjectObject
                {
                    Name = Value(args, 0),
                    Selected = Value(args, 1) == "On",
                    Nominal = Numbers(args, 2),
                    Measured = Numbers(args, 3),
                    Custom = Enumerable.Range(0, Math.Max(0, args.Count - 4) / 2).ToDictionary(k => Value(args, 4 + 2 * k), k => Value(args, 5 + 2 * k)),
                }),
                ["STANDIN OBJECT CLEAR"] = (host, args) => host.Project.Objects.Clear(),
            };

        static string Value(List<Arg> args, int i) => i < args.Count && args[i].Values.Count > 0 ? args[i].Values[0] : null;

        static double[] Numbers(List<Arg> args, int i) =>
            i < args.Count && args[i].Values.Count == 3 ? args[i].Values.Select(v => double.Parse(v, Inv)).ToArray() : null;

        /// <summary>Dimension "X", "Y" or "Z" of the named object's nominal or measured point; none when it has no such point.</summary>
        static string[] Dimension(Host host, List<Arg> args, Func<ProjectObject, double[]> point)
        {
            double[] p = point(host.Project.Find(Value(args, 2)) ?? new ProjectObject());
            int axis = "XYZ".IndexOf((Value(args, 0) ?? "?").ToUpperInvariant());
            return p == null || axis < 0 ? new string[0] : new[] { p[axis].ToString("R", Inv) };
        }

        static void Set(Host host, List<Arg> args, int i, params string[] values)
        {
            if (i >= args.Count || args[i].Name == null)
                return;
            host.SetVariable(args[i].Name, values);
            host.Print($"  {args[i].Name} = {string.Join(", ", values)}");
        }

        readonly Host host;

        public LineExecutor(Host host) => this.host = host;

        public static string[] Lines(string text) => (text ?? "").Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);

        /// <summary>Upper case, single spaces: the form command names are looked up in.</summary>
        public static string Normalize(string name) =>
            string.Join(" ", (name ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToUpperInvariant();

        public void Execute(string line, bool fromPlugin = false)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#')
                return;
            foreach (string keyword in new[] { "DECLARE", "SET" })
            {
                if (line.StartsWith(keyword, StringComparison.OrdinalIgnoreCase) && (line.Length == keyword.Length || char.IsWhiteSpace(line[keyword.Length])))
                {
                    Declare(line.Substring(keyword.Length));
                    return;
                }
            }

            int open = line.IndexOf('(');
            string head = Normalize(open < 0 ? line : line.Substring(0, open));
            string argText = open < 0 ? "" : line.Substring(open + 1);
            int close = argText.LastIndexOf(')');
            if (close >= 0)
                argText = argText.Substring(0, close);

            var cmd = fromPlugin ? null : host.FindCommand(head);
            if (head == "MACRO EXEC")
                RunFile(ParseArgs(argText));
            else if (cmd != null)
                Call(cmd, ParseArgs(argText));
            else if (HostCommands.TryGetValue(head, out var answer))
                answer(host, ParseArgs(argText));
            // anything else was only received: success
        }

        /// <summary>The lines of the macro file (first argument), $1, $2 ... replaced by the other arguments: a value, or the caller's variable by name.</summary>
        void RunFile(List<Arg> args)
        {
            string path = Value(args, 0);
            if (path == null || !File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
                Execute(Regex.Replace(line, @"\$(\d+)", m => int.Parse(m.Groups[1].Value) is int i && i > 0 && i < args.Count ? args[i].Name ?? "\"" + Value(args, i) + "\"" : m.Value), true);
        }

        static Action<Host, List<Arg>> Answer(Func<Project, string> get) => (host, args) =>
        {
            if (args.Count == 0 || args[0].Name == null)
                return;
            string value = get(host.Project);
            host.SetVariable(args[0].Name, new[] { value });
            host.Print($"  {args[0].Name} = {value}");
        };

        void Declare(string rest)
        {
            rest = rest.Trim();
            int space = rest.IndexOfAny(new[] { ' ', '\t' });
            string name = space < 0 ? rest : rest.Substring(0, space);
            if (name.Length == 0)
                return;
            var values = new List<string>();
            foreach (var token in Tokens(space < 0 ? "" : rest.Substring(space)))
                values.AddRange(token.StartsWith("$") ? host.Variable(token) ?? new string[0]
                    : new[] { Regex.Replace(token.Trim('"'), @"\$\{(\w+)\}", m => string.Join(", ", host.Variable(m.Groups[1].Value) ?? new string[0])) });
            host.SetVariable(name, values);
        }

        /// <summary>Values of a DECLARE: "strings" (kept with their quotes here), numbers, $vars, a { list }; commas optional.</summary>
        static IEnumerable<string> Tokens(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]) || text[i] == ',' || text[i] == '{' || text[i] == '}')
                {
                    i++;
                    continue;
                }
                int start = i;
                if (text[i] == '"')
                {
                    int end = text.IndexOf('"', i + 1);
                    i = end < 0 ? text.Length : end + 1;
                }
                else
                {
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != ',' && text[i] != '}')
                        i++;
                }
                yield return text.Substring(start, i - start);
            }
        }

        internal List<Arg> ParseArgs(string text)
        {
            var args = new List<Arg>();
            if (text.Trim().Length == 0)
                return args;
            var current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in text)
            {
                if (c == '"')
                    quoted = !quoted;
                else if (!quoted && (c == '{' || c == '}'))
                    depth += c == '{' ? 1 : -1;
                if (c == ',' && !quoted && depth == 0)
                {
                    args.Add(ParseArg(current.ToString()));
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            args.Add(ParseArg(current.ToString()));
            return args;
        }

        Arg ParseArg(string text)
        {
            text = text.Trim();
            var arg = new Arg();
            if (text.Length == 0)
                arg.Omitted = true;
            else if (text[0] == '{')
                arg.Values.AddRange(Tokens(text).Select(v => v.Trim('"'))); // a { list }
            else if (text[0] == '"')
            {
                int end = text.IndexOf('"', 1);
                arg.Values.Add(end < 0 ? text.Substring(1) : text.Substring(1, end - 1));
            }
            else if (text[0] == '$' || IsName(text))
            {
                arg.Name = text.TrimStart('$');
                arg.Values.AddRange(host.Variable(arg.Name) ?? new string[0]);
            }
            else
                arg.Values.Add(text); // a number, or any other literal
            return arg;
        }

        static bool IsName(string text) =>
            (char.IsLetter(text[0]) || text[0] == '_') && text.All(c => char.IsLetterOrDigit(c) || c == '_');

        internal void Call(IIMCommand cmd, List<Arg> args)
        {
            string name = cmd.CmdNameGet().Trim();
            try
            {
                var paramEnum = cmd.ParamEnumGet();
                int count = paramEnum?.ParamsGetNb() ?? 0;
                var parameters = new IIMCommandParameter[count];
                var argEnum = new ArgumentEnum();
                for (int i = 0; i < count; i++)
                {
                    paramEnum.ParamGet(i, out parameters[i]);
                    var type = parameters[i].ParamTypeGet();
                    var values = i < args.Count && !args[i].Omitted ? args[i].Values : ValuesOf(parameters[i].DefaultValueGet());
                    argEnum.Add(type, Convert(values, type));
                }

                var rc = cmd.Execute(argEnum);
                host.Print($"{name} -> {CodeName((int)rc)} ({(int)rc})");

                for (int i = 0; i < count && i < args.Count; i++)
                {
                    if (parameters[i].ParamDirGet() != EParameterDirection.edInOut || args[i].Name == null)
                        continue;
                    argEnum.ArgGet(i, out var arg);
                    var values = ValuesOf(arg?.ValueGet());
                    host.SetVariable(args[i].Name, values);
                    host.Print($"  {args[i].Name} = {string.Join(", ", values)}");
                }
            }
            catch (Exception ex)
            {
                host.Print($"{name} -> {CodeName(1)} (1)");
                host.Print("  " + ex);
            }
        }

        static string CodeName(int code) => code >= 0 && code < ReturnCodeNames.Length ? ReturnCodeNames[code] : code.ToString(Inv);

        /// <summary>An argument or default value as MSCL values: scalar → one, array → each element, null → none.</summary>
        static List<string> ValuesOf(object value)
        {
            var values = new List<string>();
            if (value == null)
                return values;
            if (value is string s)
                values.Add(s);
            else if (value is IEnumerable items)
                foreach (var item in items)
                    values.Add(Format(item));
            else
                values.Add(Format(value));
            return values;
        }

        static string Format(object value)
        {
            if (value is double d)
                return d.ToString("R", Inv);
            if (value is IFormattable f)
                return f.ToString(null, Inv);
            return value?.ToString() ?? "";
        }

        /// <summary>Values to the parameter's type; null when empty or not convertible.</summary>
        static object Convert(List<string> values, EParameterType type)
        {
            if (values.Count == 0)
                return null;
            switch ((int)type)
            {
                case 1: return ToInt(values[0]);
                case 2: return ToDouble(values[0]);
                case 3: return values.ToArray();
                case 4: return ArrayOf<int>(values, ToInt);
                case 5: return ArrayOf<double>(values, ToDouble);
                default: return values[0];
            }
        }

        static object ToInt(string s) => int.TryParse(s.Trim(), NumberStyles.Integer, Inv, out int i) ? (object)i : null;

        static object ToDouble(string s) => double.TryParse(s.Trim(), NumberStyles.Float, Inv, out double d) ? (object)d : null;

        static object ArrayOf<T>(List<string> values, Func<string, object> convert)
        {
            var array = new T[values.Count];
            for (int i = 0; i < array.Length; i++)
            {
                object item = convert(values[i]);
                if (item == null)
                    return null;
                array[i] = (T)item;
            }
            return array;
        }

        /// <summary>One parsed argument: its values and, for $var or a bare name, the variable's name.</summary>
        internal sealed class Arg
        {
            public string Name;
            public bool Omitted;
            public readonly List<string> Values = new List<string>();
        }
    }
}
