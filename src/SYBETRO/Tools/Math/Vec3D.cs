using System.Globalization;

namespace SYBETRO.Tools.Math
{
    /// <summary>
    /// A point or direction in 3D space.
    /// </summary>
    public class Vec3D
    {
        public double x;
        public double y;
        public double z;

        /// <summary>The components read as a direction (I, J, K).</summary>
        public double i => x;
        public double j => y;
        public double k => z;

        public Vec3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Parses the three components as invariant-culture numbers, e.g. "1.5", "-2", "3e-4".
        /// </summary>
        public Vec3D(string x, string y, string z)
            : this(Parse(x), Parse(y), Parse(z))
        {
        }

        public static Vec3D operator -(Vec3D a, Vec3D b) => new Vec3D(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vec3D operator *(double f, Vec3D a) => new Vec3D(f * a.x, f * a.y, f * a.z);

        public static Vec3D operator +(Vec3D a, Vec3D b) => new Vec3D(a.x + b.x, a.y + b.y, a.z + b.z);

        public double Dot(Vec3D b) => x * b.x + y * b.y + z * b.z;

        public double Length => System.Math.Sqrt(Dot(this));

        private static double Parse(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
