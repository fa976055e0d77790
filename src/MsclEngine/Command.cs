using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace MsclEngine
{
    /// <summary>
    /// MSCL text that can be executed in a host command centre.
    /// </summary>
    public abstract class CommandBase
    {
        [Flags]
        public enum ExecutionOptions
        {
            /// <summary>Default: the text is logged when <see cref="Mscl.ShowCommandHistory"/> is on.</summary>
            EXEC_NONE = 0,
            /// <summary>The text is not logged in the command history.</summary>
            NoOutput = 1,
            EO_RECORD_NONE = NoOutput,
            /// <summary>Nothing is logged, not even a failure.</summary>
            Silent = 2,
            /// <summary>A failure is reported to the user through <see cref="Mscl.MessageSystem"/>.</summary>
            ShowError = 4,
            /// <summary>
            /// The macro's status is the expected result for the caller: a failure is only logged at
            /// debug level.
            /// </summary>
            ReturnStatus = 8,
            /// <summary>Accepted for the callers; this engine runs no interactive-command check.</summary>
            SkipInteractiveCommandCheck = 16,
            /// <summary>The text is logged even when <see cref="Mscl.ShowCommandHistory"/> is off.</summary>
            EO_RECORD_ALL = 32,
        }

        /// <summary>The first command's name up to its argument list, e.g. <c>PROJECT PROPERTIES NAME GET ( </c>.</summary>
        public string CommandHeader { get; internal set; } = "";

        public bool Execute() => Execute(ExecutionOptions.EXEC_NONE, "");

        public bool Execute(ExecutionOptions options) => Execute(options, "");

        /// <summary>Runs the text with the given script arguments; true on success.</summary>
        public abstract bool Execute(ExecutionOptions options, string scriptArguments);
    }

    /// <summary>
    /// A sequence of MSCL commands plus the variables they use. Executing sends
    /// <c>DECLARE</c> lines for the declared variables and then the commands to the plug-in's
    /// command centre (or the workspace manager's for <see cref="WCMD"/> commands), then reads every
    /// declared variable back into its <see cref="MVar"/>.
    /// </summary>
    public class Command : CommandBase
    {
        private readonly List<MVar> _declared = new List<MVar>();
        private readonly List<string> _lines = new List<string>();

        /// <summary>True: runs in the workspace manager's command centre.</summary>
        internal bool Workspace { get; set; }

        /// <summary>
        /// Turns off the check that every declared variable comes back from the host (active with
        /// <see cref="Mscl.AdvancedErrorCheckingActive"/>), so only the host's status decides success.
        /// </summary>
        public bool DisableAdvancedErrorChecking { get; set; }

        /// <summary>The text of this command is never written to the command history.</summary>
        public bool DisableMacroEcho { get; set; }

        /// <summary>Adds the other command's variables and text; an empty command also takes its target centre.</summary>
        public Command Append(Command other)
        {
            if (other == null)
                return this;
            if (_lines.Count == 0)
                Workspace = other.Workspace;
            if (CommandHeader == "")
                CommandHeader = other.CommandHeader;
            DisableAdvancedErrorChecking |= other.DisableAdvancedErrorChecking;
            DisableMacroEcho |= other.DisableMacroEcho;
            foreach (var v in other._declared)
                Declare(v);
            _lines.AddRange(other._lines);
            return this;
        }

        /// <summary>Declares <paramref name="v"/> in the macro (with its value, if it has one) and reads it back after execution.</summary>
        public void Declare(MVar v)
        {
            if (!_declared.Any(d => ReferenceEquals(d, v)))
                _declared.Add(v);
        }

        /// <summary>A new command with the text and variables of both.</summary>
        public static Command operator +(Command a, Command b)
        {
            return new Command().Append(a).Append(b);
        }

        /// <summary>The MSCL commands (without the DECLARE lines).</summary>
        public override string ToString() => string.Join("\n", _lines);

        internal void AddLine(string line, string header)
        {
            if (CommandHeader == "")
                CommandHeader = header ?? "";
            _lines.Add(line);
        }

        /// <summary>The text sent to the host: DECLARE lines, then the commands.</summary>
        private string Script()
        {
            var sb = new StringBuilder();
            foreach (var v in _declared)
                sb.Append("DECLARE ").Append(v.Name).Append(v.HasValue ? " " + v.ValueToDeclareString() : "").Append('\n');
            return sb.Append(ToString()).ToString();
        }

        public override bool Execute(ExecutionOptions options, string scriptArguments)
        {
            var center = Workspace ? Mscl.WorkspaceCenter : Mscl.PluginCenter;
            string script = Script();
            bool quiet = DisableMacroEcho || (options & (ExecutionOptions.NoOutput | ExecutionOptions.Silent)) != 0;
            if ((options & ExecutionOptions.EO_RECORD_ALL) != 0 || (Mscl.ShowCommandHistory && !quiet))
                Mscl.Logger?.Info(script);

            string error = null;
            if (center == null)
                error = "no command centre (Mscl.Initialize was not called)";
            else if (!center.Execute(script, scriptArguments ?? ""))
                error = "the host reported a failure";

            if (center != null)
            {
                foreach (var v in _declared)
                {
                    if (center.VariableValuesGet(v.Name, out string[] values))
                        v.SetValue(values ?? new string[0]);
                    else if (error == null && Mscl.AdvancedErrorCheckingActive && !DisableAdvancedErrorChecking)
                        error = $"the host did not return the variable {v.Name}";
                }
            }

            if (error == null)
                return true;

            string message = $"MSCL execution failed: {error}\n{script}";
            if ((options & ExecutionOptions.ShowError) != 0)
                Mscl.MessageSystem?.Assert(false, message);
            if ((options & ExecutionOptions.Silent) == 0)
            {
                if ((options & ExecutionOptions.ReturnStatus) != 0)
                    Mscl.Logger?.Debug(message);
                else
                    Mscl.Logger?.Warn(message);
            }
            return false;
        }

        #region Building commands

        /// <summary>
        /// One MSCL command: <paramref name="name"/> followed by the arguments, e.g.
        /// <c>TREEVIEW FEATURE SELECT ( 1, "On" )</c>. MVar arguments are written by name and declared;
        /// null writes an empty slot.
        /// </summary>
        internal static Command Of(string name, bool workspace, params object[] args)
        {
            var cmd = new Command { Workspace = workspace };
            foreach (var v in args.OfType<MVar>())
                cmd.Declare(v);
            string header = name + " ( ";
            cmd.AddLine(args.Length == 0 ? header + ")" : header + string.Join(", ", args.Select(MsclText.Literal)) + " )", header);
            return cmd;
        }

        /// <summary>
        /// A command named after the calling wrapper: PascalCase words become upper-case tokens
        /// separated by spaces, "_" joins words inside one token, e.g.
        /// <c>ProjectPropertiesWorkspace_FilenameGet</c> → <c>PROJECT PROPERTIES WORKSPACE_FILENAME GET</c>.
        /// </summary>
        private static Command Gen(object[] args = null, [CallerMemberName] string method = "")
        {
            return Of(Regex.Replace(method, "(?<=[a-z0-9])(?=[A-Z])", " ").ToUpperInvariant(), false, args ?? new object[0]);
        }

        /// <summary>
        /// MSCL text taken as it is. <paramref name="trackExecution"/> false keeps the text out of the
        /// command history (<see cref="DisableMacroEcho"/>).
        /// </summary>
        public static Command Custom(string text, bool trackExecution = true)
        {
            var cmd = new Command { DisableMacroEcho = !trackExecution };
            cmd.AddLine(text ?? "", "");
            return cmd;
        }

        /// <summary><see cref="Custom"/> with the text of the file <paramref name="path"/>.</summary>
        public static Command CustomFromFile(string path, bool trackExecution = true)
        {
            return Custom(File.ReadAllText(path), trackExecution);
        }

        public static Command MacroEcho(string str) => Gen(new object[] { str });

        /// <summary>Runs the macro file <paramref name="path"/>.</summary>
        public static Command MacroExec(string path) => Gen(new object[] { path });

        /// <summary>
        /// Runs the macro file <paramref name="path"/> with arguments: MVar arguments are passed as
        /// variables (by name, declared), all other values as literals.
        /// </summary>
        public static Command MacroExecExt(string path, List<object> args)
        {
            return Of("MACRO EXEC", false, new object[] { path }.Concat(args ?? new List<object>()).ToArray());
        }

        public static Command EditObjectDelete() => Gen();

        public static Command FeaturePrimitivePointCreate(double dVal0, double dVal1, double dVal2, string str0, string str1, string str2) => Gen(new object[] { dVal0, dVal1, dVal2, str0, str1, str2 });

        public static Command FileSave_Project() => Gen();

        public static Command MeasureMacro_ScriptObjectError(string str0, string str1) => Gen(new object[] { str0, str1 });

        public static Command MeasureObjectOptionsMeasurement_MethodGet(out MString mStr) => Gen(new object[] { mStr = new MString() });

        public static Command PieceNew(string str) => Gen(new object[] { str });

        public static Command ProjectPropertiesNameGet(out MString mStr) => Gen(new object[] { mStr = new MString() });

        public static Command ProjectPropertiesWorkspace_FilenameGet(out MString mStr) => Gen(new object[] { mStr = new MString() });

        public static Command ProjectUpdateAuto_Update(string str) => Gen(new object[] { str });

        public static Command ProjectUpdateAuto_UpdateGet(out MString mStr) => Gen(new object[] { mStr = new MString() });

        public static Command TreeviewComparison_PointSelectAll() => Gen();

        public static Command TreeviewFeatureSelect(int iVal, string str) => Gen(new object[] { iVal, str });

        public static Command TreeviewFeatureSelectAll() => Gen();

        public static Command TreeviewFeatureSelectNone() => Gen();

        public static Command TreeviewObjectPropertiesCustomGet(string str, out MString mStr) => Gen(new object[] { str, mStr = new MString() });

        public static Command TreeviewObjectSelectNone() => Gen();

        public static Command TreeviewReference_TargetSelectAll() => Gen();

        public static Command TreeviewRefresh(string str) => Gen(new object[] { str });

        public static Command WindowRefresh(string str0, string str1, string str2) => Gen(new object[] { str0, str1, str2 });

        #endregion
    }
}
