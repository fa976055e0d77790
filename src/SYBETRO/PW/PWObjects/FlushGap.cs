using SYBETRO.Tools.Math;

namespace SYBETRO.PW.PWObjects
{
    /// <summary>Kinds of PolyWorks objects the plug-in tells apart.</summary>
    public static class EObject
    {
        public enum TYPE
        {
            /// <summary>A feature read back from the project.</summary>
            Feature,
            ttalign,
            ttlocalalign,
            FLUSH_AND_GAP,
        }
    }

    /// <summary>A value of an object as planned (its nominal).</summary>
    public sealed class PwValue<T>
    {
        public PwValue(T nominal) => Nominal = nominal;

        public T Nominal { get; }
    }

    /// <summary>A flush-and-gap gauge: its measurement zone (height, width), position and normal.</summary>
    public interface IFlushGap : IPwObject
    {
        PwValue<double> Height { get; }

        PwValue<double> Width { get; }

        PwValue<Vec3D> Position { get; }

        PwValue<Vec3D> Normal { get; }
    }
}
