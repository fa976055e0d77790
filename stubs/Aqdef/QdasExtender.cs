// Stand-in for the Q-DAS extender (AQDEF .dfq export with its dialog): the part number (K1001, by
// default the project name) is asked in the dialog and kept in the user data folder (qdas-part.txt);
// the file holds K0100 (number of characteristics) and per feature and axis i: K2001/i name,
// K2101/i nominal, K0001/i measured value (when measured).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MsclEngine;
using SYBETRO.IO.Writers;
using SYBETRO.PW;

namespace SYBETRO.Aqdef
{
    public class QdasExtender
    {
        public enum QdasExportMode { GuiAndExport = 0, GuiOnly = 1, ExportWithoutGui = 2 }

        /// <summary>False when the dialog was cancelled.</summary>
        public bool Export(string file, string userDataDir, QdasExportMode mode)
        {
            string partFile = Path.Combine(userDataDir, "qdas-part.txt");
            Command.ProjectPropertiesNameGet(out MString project).Execute();
            string part = File.Exists(partFile) ? File.ReadAllText(partFile) : project.Value;
            if (mode != QdasExportMode.ExportWithoutGui)
            {
                if ((part = TextPrompt.Ask("Q-DAS export", "Part number (K1001):", part)) == null)
                    return false;
                SYBETRO.Tools.SYBETROTools.CreateDirectoryIfNotExists(userDataDir);
                File.WriteAllText(partFile, part);
            }

            if (mode == QdasExportMode.GuiOnly)
                return true;
            var lines = new List<string> { "K1001 " + part };
            int i = 0;
            foreach (var o in new CPWMeasure().RecoverObjects(ERecoverObjects.AllObjects, null).PwObjects.OfType<PwProjectObject>().Where(o => o.Nominal != null))
            {
                var nominal = MeasurementDocumentWriter.Values(o.Nominal).ToArray();
                var measured = MeasurementDocumentWriter.Values(o.Measured).ToArray();
                for (int axis = 0; axis < 3; axis++)
                {
                    i++;
                    lines.Add($"K2001/{i} {o.Name} {"XYZ"[axis]}");
                    lines.Add($"K2101/{i} {nominal[axis]}");
                    if (measured[axis] != "")
                        lines.Add($"K0001/{i} {measured[axis]}");
                }
            }

            lines.Insert(0, "K0100 " + i.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
            return true;
        }
    }
}
