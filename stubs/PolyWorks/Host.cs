// Stand-in for PolyWorks|Inspector, not the real program: the host object handed to the plug-in's
// Load (IMInspect, also its sound centre), its current project, and a small API for tests.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using IMInspectLib;
using IMPluginLib;

namespace PolyWorks
{
    /// <summary>The running stand-in PolyWorks: loads the plug-in once per process.</summary>
    public sealed class Host : IMInspect, IIMSoundCenter
    {
        public const string InspectorCentreName = "Inspector";
        public const string WorkspaceCentreName = "Workspace";
        const string DefaultPluginPath = "SYBETRO.dll";
        const string DefaultPluginClass = "SyvoZo.COM_SDK.SYBETROComPlugin";

        static readonly object StartLock = new object();
        static Host current;
        [ThreadStatic] static TextWriter capture;

        readonly object sync = new object();
        readonly Dictionary<string, List<string>> variables = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        readonly List<ReceivedText> received = new List<ReceivedText>();
        readonly List<string> played = new List<string>();
        readonly List<IIMCommand> commands = new List<IIMCommand>();
        readonly Dictionary<string, IIMCommand> commandsByName = new Dictionary<string, IIMCommand>(StringComparer.OrdinalIgnoreCase);
        readonly LineExecutor executor;
        IIMPlugin plugin;
        int failNext;

        Host()
        {
            Project = new Project(this);
            InspectorCentre = new CommandCenter(this, InspectorCentreName);
            WorkspaceCentre = new CommandCenter(this, WorkspaceCentreName);
            executor = new LineExecutor(this);
        }

        /// <summary>The running host, or null before <see cref="Start"/>.</summary>
        public static Host Current => current;

        public Project Project { get; }
        internal CommandCenter InspectorCentre { get; }
        internal CommandCenter WorkspaceCentre { get; }

        /// <summary>Where the host prints (null: the console); <see cref="Run"/> captures its own lines.</summary>
        public TextWriter Out { get; set; }

        /// <summary>What the plug-in's Load returned.</summary>
        public int LoadResult { get; private set; }

        public IReadOnlyList<IIMCommand> Commands => commands;

        /// <summary>Texts the command centres received, in order.</summary>
        public IReadOnlyList<ReceivedText> Received { get { lock (sync) return received.ToArray(); } }

        /// <summary>Sounds played through the sound centre, in order.</summary>
        public IReadOnlyList<string> Played { get { lock (sync) return played.ToArray(); } }

        /// <summary>When set and true for a received text, that command-centre execution fails (returns 0).</summary>
        public Func<ReceivedText, bool> FailWhen { get; set; }

        /// <summary>
        /// Starts the host and loads the plug-in (from <paramref name="pluginPath"/>, else from the
        /// registration in PolyWorks.exe.config). The plug-in keeps static state, so within a process
        /// every later call returns the same running host.
        /// </summary>
        public static Host Start(string pluginPath = null)
        {
            lock (StartLock)
            {
                if (current != null)
                    return current;
                var host = new Host();
                current = host; // the plug-in reaches it through IMWorkspaceManagerClass during Load
                try
                {
                    host.LoadPlugin(pluginPath ?? Registration("PluginPath", DefaultPluginPath),
                        Registration("PluginClass", DefaultPluginClass));
                }
                catch
                {
                    current = null;
                    throw;
                }
                return host;
            }
        }

        /// <summary>Runs the lines of a script and returns what the host printed for them on this thread.</summary>
        public string Run(string scriptText) => Capture(() =>
        {
            foreach (var line in LineExecutor.Lines(scriptText))
                RunLine(line);
        });

        /// <summary>Calls a command object as a script line would, with the argument text between the brackets.</summary>
        public string Run(IIMCommand cmd, string argText) => Capture(() => executor.Call(cmd, executor.ParseArgs(argText)));

        string Capture(Action run)
        {
            var previous = capture;
            var output = new StringWriter();
            capture = output;
            try
            {
                run();
            }
            finally
            {
                capture = previous;
            }
            return output.ToString();
        }

        /// <summary>The values of a host variable (case-insensitive name, "$" optional), or null when there is none.</summary>
        public string[] Variable(string name)
        {
            lock (sync)
                return variables.TryGetValue(name.Trim().TrimStart('$'), out var values) ? values.ToArray() : null;
        }

        /// <summary>Makes the next <paramref name="count"/> command-centre executions fail.</summary>
        public void FailNext(int count = 1)
        {
            lock (sync) failNext = count;
        }

        /// <summary>Forgets what was received and played, and any configured failure.</summary>
        public void Clear()
        {
            lock (sync)
            {
                received.Clear();
                played.Clear();
                failNext = 0;
            }
            FailWhen = null;
        }

        /// <summary>Unloads the plug-in, as PolyWorks does on closing.</summary>
        public int Unload()
        {
            int result = plugin.Unload();
            Print($"Unload -> {result}");
            return result;
        }

        internal void RunLine(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#')
                return;
            Print("> " + line);
            executor.Execute(line);
        }

        internal void Print(string text)
        {
            var writer = capture ?? Out ?? Console.Out;
            lock (writer)
                writer.WriteLine(text);
        }

        internal void SetVariable(string name, IEnumerable<string> values)
        {
            lock (sync)
                variables[name.Trim().TrimStart('$')] = new List<string>(values);
        }

        internal IIMCommand FindCommand(string normalizedName)
        {
            return commandsByName.TryGetValue(normalizedName, out var cmd) ? cmd : null;
        }

        /// <summary>A command centre received text: record it, print it, run its lines.</summary>
        internal int Receive(string centre, string text, string scriptArguments)
        {
            var record = new ReceivedText(centre, text ?? "", scriptArguments);
            bool fail;
            lock (sync)
            {
                received.Add(record);
                fail = failNext > 0;
                if (fail)
                    failNext--;
            }
            fail = fail || (FailWhen?.Invoke(record) ?? false);

            var lines = LineExecutor.Lines(record.Text);
            foreach (var line in lines)
                if (line.Trim().Length > 0)
                    Print($"[{centre}] {line}");
            if (fail)
            {
                Print($"[{centre}] -> failed (set by the test)");
                return 0;
            }
            foreach (var line in lines)
                executor.Execute(line, true);
            return 1;
        }

        void LoadPlugin(string pluginPath, string pluginClass)
        {
            string exeFolder = Path.GetDirectoryName(ExePath);
            string path = Path.GetFullPath(Path.Combine(exeFolder, pluginPath));
            Print($"Loading {pluginClass} from {path}");
            if (!File.Exists(path))
                throw new FileNotFoundException("No plug-in at " + path, path);
            // By full name only: never scan the plug-in's types.
            var type = Assembly.LoadFrom(path).GetType(pluginClass, true);
            object instance = Activator.CreateInstance(type);
            plugin = (IIMPlugin)instance;
            var commandEnum = (IIMCommandEnum)instance;

            LoadResult = plugin.Load(this);
            Print($"Load -> {LoadResult}");
            int count = commandEnum.CmdsGetNb();
            Print($"{count} commands");
            for (int i = 0; i < count; i++)
            {
                commandEnum.CmdGet(i, out IIMCommand cmd);
                commands.Add(cmd);
                string name = LineExecutor.Normalize(cmd.CmdNameGet());
                if (!commandsByName.ContainsKey(name))
                    commandsByName[name] = cmd;
            }
        }

        /// <summary>Where PolyWorks.exe was loaded from (its code base: test runners may shadow-copy it).</summary>
        static string ExePath
        {
            get
            {
                var assembly = typeof(Host).Assembly;
                return Uri.TryCreate(assembly.EscapedCodeBase, UriKind.Absolute, out var uri) && uri.IsFile
                    ? uri.LocalPath
                    : assembly.Location;
            }
        }

        static string Registration(string key, string fallback)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ExePath);
            string value = config.AppSettings.Settings[key]?.Value;
            return string.IsNullOrWhiteSpace(value) ? fallback : value;
        }

        void IMInspect.ProjectGetCurrent(out IIMInspectProject project) => project = Project;

        void IIMSoundCenter.Play(string soundPath, bool skipDuplicates)
        {
            lock (sync)
                played.Add(soundPath);
            Print($"PLAY {soundPath} (skip duplicates: {skipDuplicates})");
        }
    }

    /// <summary>The current project and the state the host's queries answer from.</summary>
    public sealed class Project : IIMInspectProject
    {
        readonly Host host;
        internal Project(Host host) => this.host = host;

        public string Name { get; set; } = "Project";
        /// <summary>A workspace a user works in has a file: the stand-in's lies in the user's data folder (~/.local/share/PolyWorks/Project.pwk).</summary>
        public string WorkspaceFileName { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PolyWorks", "Project.pwk");
        public string Language { get; set; } = "English";
        /// <summary>"On" or "Off".</summary>
        public string AutoUpdate { get; set; } = "On";
        /// <summary>How a selection marks elements: "Mark", "Unmark" or "Toggle".</summary>
        public string MarkingType { get; set; } = "Mark";
        /// <summary>The current piece's standard properties, by name.</summary>
        public Dictionary<string, string> PieceProperties { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["Piece Name"] = "Piece" };

        /// <summary>The project's objects (features), in tree-view order; tests and STANDIN OBJECT lines fill it.</summary>
        public List<ProjectObject> Objects { get; } = new List<ProjectObject>();

        internal ProjectObject Find(string name) => Objects.Find(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));

        public void CommandCenterCreate(out IIMCommandCenter commandCenter) => commandCenter = host.InspectorCentre;
    }

    /// <summary>An object of the project: name, selection, nominal and measured X, Y, Z (null: none), custom properties.</summary>
    public sealed class ProjectObject
    {
        public string Name { get; set; }
        public bool Selected { get; set; }
        public double[] Nominal { get; set; }
        public double[] Measured { get; set; }
        public Dictionary<string, string> Custom { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>One text a command centre received.</summary>
    public sealed class ReceivedText
    {
        public ReceivedText(string centre, string text, string scriptArguments)
        {
            Centre = centre;
            Text = text;
            ScriptArguments = scriptArguments;
        }

        /// <summary><see cref="Host.InspectorCentreName"/> or <see cref="Host.WorkspaceCentreName"/>.</summary>
        public string Centre { get; }
        public string Text { get; }
        public string ScriptArguments { get; }
        public override string ToString() => Centre + ": " + Text;
    }
}
