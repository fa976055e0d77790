// Stand-in for the Evlelix MDM-XML reader of the SYBETRO++ format library (format not described
// here): <MDMExport> holding <Feature> and <ComparisonPoint> elements with the attributes Name, X,
// Y, Z and, for comparison points, I, J, K. Tolerances are not read (as the BETA reader).
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SYBETRO.PW.PWObjects;
using SYBETRO.Tools.Math;

namespace SYBETRO.IO.Parsers.MdmXml
{
    public class MdmXmlParser
    {
        /// <summary>The objects are made by the storage's ObjectsFactory.</summary>
        public void LoadFile(string file, CD3DClass storage)
        {
            foreach (var e in XDocument.Load(file).Root.Elements().Where(e => e.Name == "Feature" || e.Name == "ComparisonPoint"))
            {
                Vec3D Point(string a, string b, string c) => e.Attribute(a) == null ? null : new Vec3D((string)e.Attribute(a), (string)e.Attribute(b), (string)e.Attribute(c));
                var o = storage.ObjectsFactory.Create((string)e.Attribute("Name"), EObject.TYPE.Feature);
                o.Position = new PwValue<Vec3D>(Point("X", "Y", "Z"));
                o.Normal = Point("I", "J", "K") is Vec3D n ? new PwValue<Vec3D>(n) : null;
            }
        }
    }
}
