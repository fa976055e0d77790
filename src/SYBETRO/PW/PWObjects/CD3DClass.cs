using System;
using System.Collections.Generic;
using System.Linq;
using SYBETRO.PW.CustomProperties;
using SYBETRO.Tools.Math;

namespace SYBETRO.PW.PWObjects
{
    /// <summary>A PolyWorks object as the plug-in knows it (read from the project, or parsed from a file).</summary>
    public interface IPwObject
    {
        string Name { get; }

        /// <summary>The object is selected in the tree view.</summary>
        bool IsSelected { get; }

        /// <summary>The nominal Y values of the object (for <see cref="Positionings"/>): which side of the car it lies on.</summary>
        IEnumerable<double> GetNominalYPositioning();

        /// <summary>The value of the object's custom property; null when it has none.</summary>
        string GetCPVal(ObjectCustomProperty property);

        EObject.TYPE GetPwType();
    }

    /// <summary>Storage of PolyWorks objects.</summary>
    public class CD3DClass
    {
        public IList<IPwObject> PwObjects { get; } = new List<IPwObject>();

        /// <summary>Makes the objects of the readers that use one (I++ DMS, MDM-XML).</summary>
        public PwObjectsFactory ObjectsFactory { get; set; }

        /// <summary>
        /// Drops the objects that lie only on the left (all nominal Y &lt; 0), only on the right (all
        /// Y &gt; 0) or on Y = 0 (all Y zero), as the flags say.
        /// </summary>
        public void RemoveLeftOrRightObjects(bool left, bool right, bool yZero)
        {
            foreach (var o in PwObjects.ToList())
            {
                var y = o.GetNominalYPositioning().ToList();
                bool gt = Positionings.HasGtZero(y), lt = Positionings.HasLtZero(y);
                if ((left && lt && !gt) || (right && gt && !lt) || (yZero && y.Count > 0 && !gt && !lt))
                    PwObjects.Remove(o);
            }
        }

        /// <summary>The object of that name (PolyWorks names ignore case), or null.</summary>
        public IPwObject GetObject(string name) =>
            PwObjects.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.InvariantCultureIgnoreCase));

        /// <summary>The PolyWorks name of an object of a set (the set's objects are named "name set").</summary>
        public static string ConvertPwName(string name, string set) => string.IsNullOrEmpty(set) ? name : name + " " + set;
    }

    /// <summary>Sides of the nominal Y values: Y &gt; 0 is the right side (R), Y &lt; 0 the left (L).</summary>
    public static class Positionings
    {
        public static bool HasGtZero(IEnumerable<double> values) => values.Any(y => y > 0);

        public static bool HasLtZero(IEnumerable<double> values) => values.Any(y => y < 0);
    }
}

namespace SYBETRO.PW.PWObjects
{
    /// <summary>
    /// An object read from an import file: nominal position (and normal: a plane, else a point),
    /// measured position, custom properties; flush-and-gap objects also their zone.
    /// </summary>
    public sealed class PwParsedObject : IFlushGap
    {
        public string Name { get; set; }

        public EObject.TYPE Type { get; set; }

        public bool IsSelected => false;

        public PwValue<Vec3D> Position { get; set; }

        /// <summary>Null for a point.</summary>
        public PwValue<Vec3D> Normal { get; set; }

        /// <summary>Null when the file has no measured value.</summary>
        public Vec3D Measured { get; set; }

        public PwValue<double> Height { get; set; }

        public PwValue<double> Width { get; set; }

        /// <summary>By property name (ObjectCustomProperty.Name), e.g. SYBETRO.SET.</summary>
        public Dictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();

        public IEnumerable<double> GetNominalYPositioning() => new[] { Position.Nominal.y };

        public string GetCPVal(ObjectCustomProperty property) => CustomProperties.TryGetValue(property.Name, out string v) ? v : null;

        public EObject.TYPE GetPwType() => Type;
    }

    /// <summary>How a reader's objects are made: parsed from a file, into <see cref="Storage"/>.</summary>
    public class ObjectCreationOptions
    {
        public bool IsParsed { get; set; }

        public CD3DClass Storage { get; set; }
    }

    /// <summary>Makes the objects readers find and puts them into the storage of its options.</summary>
    public class PwObjectsFactory
    {
        public ObjectCreationOptions CreationOptions { get; set; }

        public PwParsedObject Create(string name, EObject.TYPE type)
        {
            var o = new PwParsedObject { Name = name, Type = type };
            CreationOptions.Storage.PwObjects.Add(o);
            return o;
        }
    }
}
