using MsclEngine;

namespace SYBETRO.Tools
{
    /// <summary>Operations through the PolyWorks workspace manager.</summary>
    public static class WorkspaceManagerTools
    {
        /// <summary>
        /// Loads the user configuration <paramref name="file"/> in the workspace manager: it runs there
        /// as a macro (MACRO EXEC), like the configuration sets of PW_CONFIG LOAD, which are MSCL too.
        /// </summary>
        public static void LoadPwConfig(string file)
        {
            Command load = Command.MacroExec(file);
            load.Workspace = true;
            load.Execute();
        }
    }
}
