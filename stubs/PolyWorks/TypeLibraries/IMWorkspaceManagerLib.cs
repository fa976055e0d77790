// Stand-in for the PolyWorks workspace manager type library (IMWorkspaceManagerLib): only what
// the plug-in and its engine call. Not the real type library.
namespace IMWorkspaceManagerLib
{
    public interface IIMWorkspaceManager
    {
        void CommandCenterCreate(out IIMCommandCenter commandCenter);
    }

    /// <summary>Runs MSCL text in the workspace manager and gives access to its macro variables.</summary>
    public interface IIMCommandCenter
    {
        /// <summary>Runs the commands; returns 1 on success, 0 on failure.</summary>
        int CommandExecute(string commands, string scriptArguments);
        /// <summary>Values of a host variable; returns 0 when there is no such variable.</summary>
        int VariableValuesGet(string name, out string[] values);
    }
}
