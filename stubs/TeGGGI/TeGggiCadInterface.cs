// Stand-in for the TeGGGI CAD interface: an eImport file (IXVIVAN configuration, "key = value")
// names its CAD files (IGES) under "importer.cad" (';'-list, relative to it); they are copied into
// the output folder and loaded into PolyWorks as reference.
using System.IO;
using System.Linq;
using SYBETRO.IO.Parsers;
using SYBETRO.IO.PlmXml;

namespace SYBETRO.IO.TeGGGI
{
    public static class TeGggiCadInterface
    {
        public static void Import(string outputDir, string eImportFile)
        {
            var files = new IxvivanConfigFile(eImportFile)["importer.cad"].Split(';').Where(f => f.Trim().Length > 0)
                .Select(f => Path.Combine(Path.GetDirectoryName(Path.GetFullPath(eImportFile)), f.Trim())).ToList();
            if (files.Count == 0 || !CadFiles.ImportInto(files, outputDir))
                throw new IOException("No CAD of " + eImportFile + " could be imported");
        }
    }
}
