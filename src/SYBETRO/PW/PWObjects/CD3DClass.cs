using System;
using System.Collections.Generic;
using System.Linq;
using SYBETRO.PW.CustomProperties;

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
