// Stand-in for the CAD side of the SYBETRO++ format library (PLM-XML, IXVIVAN and TeGGGI CAD): the
// CAD files (IGES) a plan names are copied into the target folder and loaded into PolyWorks as
// reference, with the MSCL line the plug-in's macros use for IGES files.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MsclEngine;

namespace SYBETRO.IO.PlmXml
{
    public static class CadFiles
    {
        /// <summary>True when every file was copied and PolyWorks loaded them.</summary>
        public static bool ImportInto(IEnumerable<string> files, string dir)
        {
            SYBETRO.Tools.SYBETROTools.CreateDirectoryIfNotExists(dir);
            var cmd = new Command();
            foreach (string file in files)
            {
                string target = Path.Combine(dir, Path.GetFileName(file));
                if (!string.Equals(Path.GetFullPath(file), Path.GetFullPath(target)))
                    File.Copy(file, target, true);
                cmd.Append(Command.Custom($"FILE IMPORT_REFERENCE NURBS IGES ( {MsclText.Literal(target)}, , )"));
            }

            return cmd.Execute();
        }
    }

    /// <summary>PLM-XML: a <c>PLMXML</c> document whose <c>ExternalFile location="..."</c> elements name the CAD files (relative to it).</summary>
    public class ImportPlmXml
    {
        public bool ImportCad(string file, string userDataDir) =>
            CadFiles.ImportInto(XDocument.Load(file).Descendants("ExternalFile").Select(e => Path.Combine(Path.GetDirectoryName(file), (string)e.Attribute("location"))), userDataDir);
    }
}
