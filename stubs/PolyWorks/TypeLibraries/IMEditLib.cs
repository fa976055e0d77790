// Stand-in for the PolyWorks|Modeler type library (IMEditLib): only what the plug-in and
// its engine call. Not the real type library.
namespace IMEditLib
{
    public interface IMEdit : IMPluginLib.IIMHost
    {
        void ProjectGetCurrent(out IIMEditProject project);
    }

    public interface IIMEditProject
    {
        void CommandCenterCreate(out IIMCommandCenter commandCenter);
    }

    /// <summary>Runs MSCL text in the host and gives access to the host's macro variables.</summary>
    public interface IIMCommandCenter
    {
        /// <summary>Runs the commands; returns 1 on success, 0 on failure.</summary>
        int CommandExecute(string commands, string scriptArguments);
        /// <summary>Values of a host variable; returns 0 when there is no such variable.</summary>
        int VariableValuesGet(string name, out string[] values);
    }

    public interface IIMSoundCenter
    {
        void Play(string soundPath, bool skipDuplicates);
    }
}
