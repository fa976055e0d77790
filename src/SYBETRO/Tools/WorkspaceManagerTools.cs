// Minimal piece: SYBETROCommands.cs needs the type to compile. SYBETRO LOAD_USERCONFIG, its only
// caller, is not registered yet (README, "Left out"): the workspace-manager command that loads a
// PolyWorks user configuration is not known in this repository.
using System;

namespace SYBETRO.Tools
{
    /// <summary>Operations through the PolyWorks workspace manager.</summary>
    public static class WorkspaceManagerTools
    {
        /// <summary>Loads the PolyWorks user configuration <paramref name="file"/>: not available in this build.</summary>
        public static void LoadPwConfig(string file)
        {
            throw new NotSupportedException("Loading a PolyWorks user configuration is not available in this build: " + file);
        }
    }
}
