using MsclEngine;
using SYBETRO.Tools;

namespace SYBETRO.MsclMacros
{
    /// <summary>
    /// The MSCL engine's checks, reported like the plug-in's own (<see cref="SYBETROTools.Assert"/>).
    /// </summary>
    public class MsclMessageSystemImpl : IMsclMessageSystem
    {
        public void Assert(bool condition, string message) => SYBETROTools.Assert(condition, message);
    }
}
