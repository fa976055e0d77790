// Stand-in for the I++ DMS side of the SYBETRO++ library (the inspection-plan service, its plans
// and the DMS reader); the real I++ DMS format and service are not described here. A plan is the
// XML document
//   <InspectionPlan RefNumber="" Version="" DrawingIndex="" Owner="" PartID="">
//     <Feature Name="" Type="" X="" Y="" Z="" I="" J="" K="" />   (Type, I, J, K optional)
//     <Cad File="part.igs" />                                     (CAD files beside it)
//   </InspectionPlan>
// as an .xml file (the imported objects keep RefNumber and PartID as the custom properties
// InspectionPlan and InspectionTask), or zipped with its CAD files (the plan as plan.xml). The service is in-process:
// the plans (.xml or .zip) in the folder "IppService" of the user data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using SYBETRO.IO.PlmXml;
using SYBETRO.PW.CustomProperties;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools.Math;

namespace SYBETRO.IppDms
{
    /// <summary>The plan's identification.</summary>
    public class IppInspection
    {
        public string RefNumber { get; set; }
        public string Version { get; set; }
        public string DrawingIndex { get; set; }
        public string Owner { get; set; }
        public string PartID { get; set; }
    }

    /// <summary>An inspection plan with its files (plan.xml and the CAD files).</summary>
    public class InspectionPlan
    {
        private const string PlanEntry = "plan.xml";
        private readonly Dictionary<string, byte[]> _files;

        private InspectionPlan(Dictionary<string, byte[]> files)
        {
            _files = files;
            var root = Document.Root;
            Inspection = new IppInspection
            {
                RefNumber = (string)root.Attribute("RefNumber"), Version = (string)root.Attribute("Version"), DrawingIndex = (string)root.Attribute("DrawingIndex"),
                Owner = (string)root.Attribute("Owner"), PartID = (string)root.Attribute("PartID"),
            };
        }

        public IppInspection Inspection { get; }

        public XDocument Document => XDocument.Parse(System.Text.Encoding.UTF8.GetString(_files[PlanEntry]));

        /// <summary>The name of the plan's zip file: RefNumber_Version.zip.</summary>
        public string FileName => $"{Inspection.RefNumber}_{Inspection.Version}.zip";

        public override string ToString() => $"{Inspection.RefNumber} {Inspection.Version} {Inspection.DrawingIndex} ({Inspection.PartID})";

        /// <summary>An .xml plan (its CAD files beside it) or a zipped one.</summary>
        public static InspectionPlan Load(string file)
        {
            var files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            if (Path.GetExtension(file).Equals(".zip", StringComparison.OrdinalIgnoreCase))
            {
                using (var zip = ZipFile.OpenRead(file))
                    foreach (var entry in zip.Entries)
                        using (var data = new MemoryStream())
                        {
                            entry.Open().CopyTo(data);
                            files[entry.FullName] = data.ToArray();
                        }
            }
            else
            {
                files[PlanEntry] = File.ReadAllBytes(file);
                foreach (var cad in XDocument.Load(file).Root.Elements("Cad"))
                    files[(string)cad.Attribute("File")] = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(file), (string)cad.Attribute("File")));
            }

            return new InspectionPlan(files);
        }

        public void SaveToZipFile(string path)
        {
            SYBETRO.Tools.SYBETROTools.CreateDirectoryIfNotExists(Path.GetDirectoryName(path));
            File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (var file in _files)
                    using (var stream = zip.CreateEntry(file.Key).Open())
                        stream.Write(file.Value, 0, file.Value.Length);
        }

        /// <summary>Writes the CAD files into <paramref name="dir"/>; their paths.</summary>
        public List<string> WriteCadFiles(string dir)
        {
            SYBETRO.Tools.SYBETROTools.CreateDirectoryIfNotExists(dir);
            return Document.Root.Elements("Cad").Select(c =>
            {
                string path = Path.Combine(dir, (string)c.Attribute("File"));
                File.WriteAllBytes(path, _files[(string)c.Attribute("File")]);
                return path;
            }).ToList();
        }
    }

    /// <summary>The inspection-plan service (in-process: the plan files of <see cref="ServiceDir"/>).</summary>
    public static class IppConnection
    {
        public static string ServiceDir => Path.Combine(Base.Init.SYBETRODataDir, "IppService");

        public static List<InspectionPlan> AllPlans() => Directory.Exists(ServiceDir)
            ? Directory.GetFiles(ServiceDir).Where(f => f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)).Select(InspectionPlan.Load).ToList()
            : new List<InspectionPlan>();

        /// <summary>The plan with that reference number, version, drawing index and owner; throws when the service has none.</summary>
        public static InspectionPlan LoadInspectionPlan(string refNumber, string version, string drawingIndex, string owner) =>
            AllPlans().FirstOrDefault(p => p.Inspection.RefNumber == refNumber && p.Inspection.Version == version && p.Inspection.DrawingIndex == drawingIndex && p.Inspection.Owner == owner)
            ?? throw new InvalidOperationException($"The inspection-plan service has no plan {refNumber} {version} {drawingIndex} of {owner}");
    }

    /// <summary>Imports the CAD files of a plan.</summary>
    public static class IxvivanCadImport
    {
        public static bool Import(InspectionPlan plan, string dir) => CadFiles.ImportInto(plan.WriteCadFiles(dir), dir);
    }
}

namespace SYBETRO.IO.IppDms
{
    using SYBETRO.IppDms;

    /// <summary>
    /// Reads the features of an I++ plan into a storage: a feature the storage already holds (e.g. read
    /// with its measured values before) takes the plan's nominal, the others are made by the storage's ObjectsFactory.
    /// </summary>
    public class DmsConverter
    {
        public void LoadFile(string file, CD3DClass storage) => Load(InspectionPlan.Load(file), storage);

        public void Load(InspectionPlan plan, CD3DClass storage)
        {
            foreach (var e in plan.Document.Root.Elements("Feature"))
            {
                Vec3D Point(string a, string b, string c) => e.Attribute(a) == null ? null : new Vec3D((string)e.Attribute(a), (string)e.Attribute(b), (string)e.Attribute(c));
                var o = storage.GetObject((string)e.Attribute("Name")) as PwParsedObject ?? storage.ObjectsFactory.Create((string)e.Attribute("Name"), e.Attribute("Type") == null ? EObject.TYPE.Feature : (EObject.TYPE)Enum.Parse(typeof(EObject.TYPE), (string)e.Attribute("Type"), true));
                o.Position = new PwValue<Vec3D>(Point("X", "Y", "Z"));
                o.Normal = Point("I", "J", "K") is Vec3D n ? new PwValue<Vec3D>(n) : null;
                o.CustomProperties[ObjectCustomProperties.InspectionPlan.Name] = plan.Inspection.RefNumber;
                o.CustomProperties[ObjectCustomProperties.InspectionTask.Name] = plan.Inspection.PartID;
            }
        }
    }
}
