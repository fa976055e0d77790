using System.Collections.Generic;
using System.Linq;
using SYBETRO.PW;

namespace SYBETRO
{
    public static partial class Base
    {
        /// <summary>
        /// Compares the nominal and measured position of every feature: <paramref name="changed"/> gets
        /// those more than <paramref name="deviation"/> apart, <paramref name="noMeasured"/> those
        /// without a measured value. Flush and gap gauges are not features, so they are not compared.
        /// </summary>
        public static void CadCompare(out string[] changed, out string[] noMeasured, double deviation)
        {
            var objects = new CPWMeasure().RecoverObjects(ERecoverObjects.AllObjects, null).PwObjects.OfType<PwProjectObject>().ToList();
            noMeasured = objects.Where(o => o.Measured == null).Select(o => o.Name).ToArray();
            changed = objects.Where(o => o.Measured != null && o.Nominal != null && (o.Nominal - o.Measured).Length > deviation).Select(o => o.Name).ToArray();
        }

    }
}
