// Stand-in for a PolyWorks command centre, not the real program: records the MSCL text it receives
// and runs it line by line through the host's line executor; reads the host's macro variables.
namespace PolyWorks
{
    /// <summary>A host command centre (the project's for the plug-in, or the workspace manager's).</summary>
    public sealed class CommandCenter :
        IMInspectLib.IIMCommandCenter, IMEditLib.IIMCommandCenter, IMWorkspaceManagerLib.IIMCommandCenter
    {
        readonly Host host;

        internal CommandCenter(Host host, string name)
        {
            this.host = host;
            Name = name;
        }

        public string Name { get; }

        /// <summary>Returns 1, or 0 when the test made this execution fail.</summary>
        public int CommandExecute(string commands, string scriptArguments) => host.Receive(Name, commands, scriptArguments);

        /// <summary>Returns 1 with the values, or 0 (and no values) when there is no such variable.</summary>
        public int VariableValuesGet(string name, out string[] values)
        {
            values = host.Variable(name ?? "");
            if (values != null)
                return 1;
            values = new string[0];
            return 0;
        }
    }
}
