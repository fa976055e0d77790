// Per-command caches of the PolyWorks wrappers. SYBETROCmd clears them before every command, so no
// data of a previous command or project is reused. The wrappers of this build store nothing in them
// yet: the code that stores data clears it in these methods.
namespace SYBETRO.PW.Measurements
{
    /// <summary>Comparison-point data the wrappers read from PolyWorks during one command.</summary>
    public static class ObjectCp
    {
        public static void ResetStoredCpData()
        {
        }
    }
}

namespace SYBETRO.PW.ObjectMeasureMethods
{
    /// <summary>Measurement methods of the objects, read from PolyWorks during one command.</summary>
    public static class VwMeasMethods
    {
        public static void Reset()
        {
        }
    }
}
