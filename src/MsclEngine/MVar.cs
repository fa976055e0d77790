using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IMPluginLib;

namespace MsclEngine
{
    /// <summary>
    /// A value that can live in an MSCL macro variable: as a command argument, as a declared
    /// variable of a macro (<see cref="Name"/>) or as an output read back from the host.
    /// </summary>
    public abstract class MVar
    {
        private static int _count;

        /// <summary>The MSCL variable identifier, unique in the process, e.g. "mvar_12".</summary>
        public string Name { get; } = "mvar_" + Interlocked.Increment(ref _count);

        /// <summary>The plain value: int?, double?, string or a List of int, double or string.</summary>
        public abstract object GetValue();

        /// <summary>
        /// Sets the value from what the host hands over (an argument value or a variable's values):
        /// int, double, string, an array of them, or null. Types are converted where possible.
        /// </summary>
        internal abstract void SetValue(object raw);

        /// <summary>The value as a command argument: int, double, string, int[], double[], string[] or null.</summary>
        internal abstract object ToArgument();

        /// <summary>False when the value is missing or empty, i.e. the argument was omitted.</summary>
        public abstract bool IsValueProper();

        /// <summary>True when there is a value to write into a DECLARE line.</summary>
        internal bool HasValue => MsclText.Items(GetValue()).Any();

        /// <summary>Writes the value to output argument <paramref name="idx"/>.</summary>
        public void Write(IIMCommandArgumentEnum argEnum, int idx) => argEnum.ArgSet(idx, ToArgument());

        /// <summary>The value as MSCL text, e.g. <c>"abc"</c>, <c>1.5</c> or <c>{ "a", "b" }</c>; "" without value.</summary>
        public string ValueToDeclareString() => MsclText.Literal(GetValue());

        /// <summary>
        /// Compares the value with another MVar's value or with a plain value (a boxed int?,
        /// double? or a string), by invariant text: 2.0 equals 2, a one-element list equals its element.
        /// </summary>
        public override bool Equals(object obj)
        {
            return MsclText.Items(GetValue()).SequenceEqual(MsclText.Items(obj is MVar v ? v.GetValue() : obj));
        }

        public override int GetHashCode() => string.Join("\n", MsclText.Items(GetValue())).GetHashCode();
    }

    public class MInt : MVar
    {
        public int? Value { get; set; }

        public override object GetValue() => Value;
        internal override void SetValue(object raw) => Value = MsclText.ToInt(MsclText.First(raw));
        internal override object ToArgument() => Value;
        public override bool IsValueProper() => Value.HasValue;

        /// <summary>The value, 0 when there is none.</summary>
        public static implicit operator int(MInt v) => v?.Value ?? 0;
    }

    public class MDbl : MVar
    {
        public double? Value { get; set; }

        public override object GetValue() => Value;
        internal override void SetValue(object raw) => Value = MsclText.ToDouble(MsclText.First(raw));
        internal override object ToArgument() => Value;
        public override bool IsValueProper() => Value.HasValue;

        /// <summary>The value, 0 when there is none.</summary>
        public static implicit operator double(MDbl v) => v?.Value ?? 0;
    }

    public class MString : MVar
    {
        public string Value { get; set; }

        public override object GetValue() => Value;

        /// <summary>A variable that exists without a value (an empty array) reads as "".</summary>
        internal override void SetValue(object raw) => Value = raw is string[] a && a.Length == 0 ? "" : MsclText.ToStr(MsclText.First(raw));

        internal override object ToArgument() => Value;
        public override bool IsValueProper() => !string.IsNullOrEmpty(Value);

        public static implicit operator string(MString v) => v?.Value;
    }

    public class MIntList : MVar
    {
        public List<int> Value { get; set; } = new List<int>();

        public override object GetValue() => Value;
        internal override void SetValue(object raw) => Value = MsclText.ToList(raw, MsclText.ToInt);
        internal override object ToArgument() => Value?.ToArray();
        public override bool IsValueProper() => Value != null && Value.Count > 0;
    }

    public class MDblList : MVar
    {
        public List<double> Value { get; set; } = new List<double>();

        public override object GetValue() => Value;
        internal override void SetValue(object raw) => Value = MsclText.ToList(raw, MsclText.ToDouble);
        internal override object ToArgument() => Value?.ToArray();
        public override bool IsValueProper() => Value != null && Value.Count > 0;
    }

    public class MStringList : MVar
    {
        public List<string> Value { get; set; } = new List<string>();

        public override object GetValue() => Value;
        internal override void SetValue(object raw) => Value = MsclText.ToStringList(raw);
        internal override object ToArgument() => Value?.ToArray();

        /// <summary>
        /// False for no element, only empty elements, or the single element "0": the default that
        /// string-array parameters use to mark an omitted argument.
        /// </summary>
        public override bool IsValueProper() => Value != null && Value.Any(s => !string.IsNullOrEmpty(s)) && !(Value.Count == 1 && Value[0] == "0");
    }
}
