// Stand-in for the PiWeb mesh-model exporter: the features' nominal points go to a points file in
// the user data folder; the distance calculation (a macro run by PolyWorks through the plug-in's
// callback) writes one distance a line for them; the export file holds the colour scales offered
// (the files of the colour-scale folder) and one point a line: name, X, Y, Z, distance (empty when
// the calculation gave none). The progress text is shown while it works.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYBETRO.IO.Writers;
using SYBETRO.PW;
using SYBETRO.Tools.Controls;

namespace SYBETRO.IO.PiWeb
{
    public class ExportPiWebMesh
    {
        /// <summary>False when the distance calculation failed.</summary>
        public bool Export(string userDataDir, string exportFile, string progressText, System.Func<string, string, int, bool> distanceCalc, string colorScalesDir)
        {
            var points = new CPWMeasure().RecoverObjects(ERecoverObjects.AllObjects, null).PwObjects.OfType<PwProjectObject>().Where(o => o.Nominal != null).ToList();
            FormProgressBar.SingleInstance.Start(progressText, points.Count, CPolyWorksBase.MainWindow);
            try
            {
                SYBETRO.Tools.SYBETROTools.CreateDirectoryIfNotExists(userDataDir);
                string fileIn = Path.Combine(userDataDir, "piweb-points.txt"), fileOut = Path.Combine(userDataDir, "piweb-distances.txt");
                File.WriteAllLines(fileIn, points.Select(p => string.Join(" ", MeasurementDocumentWriter.Values(p.Nominal))));
                File.Delete(fileOut);
                if (!distanceCalc(fileIn, fileOut, 0))
                    return false;
                var distances = File.Exists(fileOut) ? File.ReadAllLines(fileOut) : new string[0];
                var lines = new List<string> { "# color scales: " + string.Join(", ", Directory.Exists(colorScalesDir) ? Directory.GetFiles(colorScalesDir).Select(Path.GetFileName) : new string[0]) };
                lines.AddRange(points.Select((p, i) => string.Join(" ", new[] { p.Name }.Concat(MeasurementDocumentWriter.Values(p.Nominal)).Concat(new[] { i < distances.Length ? distances[i] : "" }))));
                File.WriteAllLines(exportFile, lines);
                FormProgressBar.SingleInstance.Progress(points.Count);
                return true;
            }
            finally
            {
                FormProgressBar.SingleInstance.End();
            }
        }
    }
}
