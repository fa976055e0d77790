using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SYBETRO.Tools.Math
{
    /// <summary>Point clouds from text files, one point "X,Y,Z" per line (also ';', blank or tab separated).</summary>
    public static class PointCloud
    {
        /// <summary>The smallest distance between a point of <paramref name="fileA"/> and one of <paramref name="fileB"/>, and those two points.</summary>
        public static double CalcMinDistance(string fileA, string fileB, out Vec3D pA, out Vec3D pB)
        {
            var cloudB = Read(fileB);
            double min = double.MaxValue;
            pA = pB = null;
            foreach (var a in Read(fileA))
            {
                foreach (var b in cloudB)
                {
                    double d = (a - b).Length;
                    if (d < min)
                    {
                        min = d;
                        pA = a;
                        pB = b;
                    }
                }
            }

            return min;
        }

        /// <summary>
        /// The smallest distance between a point of <paramref name="file"/> and the infinite line through
        /// <paramref name="linePos"/> along <paramref name="lineDir"/>; <paramref name="foot"/> is that
        /// point's perpendicular foot on the line.
        /// </summary>
        public static double CalcMinDistance(string file, Vec3D linePos, Vec3D lineDir, out Vec3D foot)
        {
            Vec3D dir = (1 / lineDir.Length) * lineDir;
            double min = double.MaxValue;
            foot = null;
            foreach (var p in Read(file))
            {
                Vec3D f = linePos + (p - linePos).Dot(dir) * dir;
                double d = (p - f).Length;
                if (d < min)
                {
                    min = d;
                    foot = f;
                }
            }

            return min;
        }

        /// <summary>The points of the file; lines that are not three numbers (e.g. a header) are skipped.</summary>
        private static List<Vec3D> Read(string file)
        {
            var points = new List<Vec3D>();
            foreach (string line in File.ReadLines(file))
            {
                var v = line.Split(new[] { ',', ';', ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (double?)d : null).ToList();
                if (v.Count == 3 && v.All(d => d.HasValue))
                {
                    points.Add(new Vec3D(v[0].Value, v[1].Value, v[2].Value));
                }
            }

            if (points.Count == 0)
            {
                throw new InvalidDataException("No X,Y,Z points in " + file);
            }

            return points;
        }
    }
}
