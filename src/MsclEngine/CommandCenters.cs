namespace MsclEngine
{
    /// <summary>
    /// A host command centre as the engine uses it: runs MSCL text and gives back macro variables.
    /// </summary>
    public interface ICommandCenter
    {
        /// <summary>Runs <paramref name="commands"/>; true when the host reports success.</summary>
        bool Execute(string commands, string scriptArguments);

        /// <summary>The values of the host variable <paramref name="name"/>; false when there is no such variable.</summary>
        bool VariableValuesGet(string name, out string[] values);
    }

    /// <summary>The command centre of a PolyWorks|Inspector project.</summary>
    public class InspectorCommandCenter : ICommandCenter
    {
        private readonly IMInspectLib.IIMCommandCenter _center;

        public InspectorCommandCenter(IMInspectLib.IIMCommandCenter center) => _center = center;

        public bool Execute(string commands, string scriptArguments) => _center.CommandExecute(commands, scriptArguments) == 1;

        public bool VariableValuesGet(string name, out string[] values) => _center.VariableValuesGet(name, out values) != 0;
    }

    /// <summary>The command centre of a PolyWorks|Modeler project.</summary>
    public class EditCommandCenter : ICommandCenter
    {
        private readonly IMEditLib.IIMCommandCenter _center;

        public EditCommandCenter(IMEditLib.IIMCommandCenter center) => _center = center;

        public bool Execute(string commands, string scriptArguments) => _center.CommandExecute(commands, scriptArguments) == 1;

        public bool VariableValuesGet(string name, out string[] values) => _center.VariableValuesGet(name, out values) != 0;
    }

    /// <summary>The command centre of the PolyWorks workspace manager.</summary>
    public class WorkspaceCommandCenter : ICommandCenter
    {
        private readonly IMWorkspaceManagerLib.IIMCommandCenter _center;

        public WorkspaceCommandCenter(IMWorkspaceManagerLib.IIMCommandCenter center) => _center = center;

        public bool Execute(string commands, string scriptArguments) => _center.CommandExecute(commands, scriptArguments) == 1;

        public bool VariableValuesGet(string name, out string[] values) => _center.VariableValuesGet(name, out values) != 0;
    }
}
