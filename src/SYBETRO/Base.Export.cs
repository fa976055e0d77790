using System.Linq;
using SYBETRO.IO.Writers;
using SYBETRO.IppDms;
using SYBETRO.PW;

namespace SYBETRO
{
    public static partial class Base
    {
        /// <summary>
        /// Writes the measurement document (the project's features: names, nominal and measured
        /// points) to <paramref name="file"/> in the format <paramref name="type"/>. Only the selected
        /// features when CPolyWorksBase.ObjectsExportType says so; the writer first asks for the
        /// document header when <paramref name="showHeaderDialog"/>. False when nothing was written.
        /// </summary>
        public static bool FileExportAny(string file, EExportType.Type type, bool showHeaderDialog)
        {
            bool selectedOnly = CPolyWorksBase.ObjectsExportType == CPolyWorksBase.EExportType.Selected;
            var objects = new CPWMeasure().RecoverObjects(ERecoverObjects.AllObjects, o => !selectedOnly || o.IsSelected).PwObjects.OfType<PwProjectObject>().ToList();
            if (!MeasurementDocumentWriter.Write(file, type, showHeaderDialog, objects))
                return false;
            Log.Info($"{objects.Count} objects exported to {file}");
            return true;
        }

        /// <summary>The I++ DME server of the plug-in (SYBETROConfig IppDmeServer); null while it does not run.</summary>
        public static IppDmeServer DmeServer { get; private set; }

        /// <summary>Starts the I++ DME server at load when the configuration enables it.</summary>
        public static void InitIppDmeServer()
        {
            if (!SYBETROConfig.Default.IppDmeServer.Active)
                return;
            DmeServer = new IppDmeServer(SYBETROConfig.Default.IppDmeServer.Port);
            Log.Info($"I++ DME server listening on port {DmeServer.Port}");
        }
    }
}
