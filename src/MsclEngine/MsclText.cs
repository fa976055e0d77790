using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SYBETRO.Tools.Math;

namespace MsclEngine
{
    /// <summary>
    /// Conversions between .NET values, MSCL literals and the values the host hands over
    /// (int, double, string, their arrays, or null).
    /// </summary>
    internal static class MsclText
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// A value as MSCL text: a variable by its name, a string quoted, a number in invariant
        /// form, a list as <c>{ a, b }</c>, a <see cref="Vec3D"/> as <c>x, y, z</c>, null as nothing
        /// (an omitted argument).
        /// </summary>
        public static string Literal(object value)
        {
            switch (value)
            {
                case null: return "";
                case MVar v: return v.Name;
                case string s: return "\"" + Escape(s) + "\"";
                case Vec3D p: return $"{Format(p.x)}, {Format(p.y)}, {Format(p.z)}";
                case IEnumerable e: return "{ " + string.Join(", ", e.Cast<object>().Select(Literal)) + " }";
                default: return Format(value);
            }
        }

        /// <summary>A scalar in invariant form; doubles round-trip.</summary>
        public static string Format(object value)
        {
            switch (value)
            {
                case null: return null;
                case double d: return d.ToString("R", Inv);
                case IFormattable f: return f.ToString(null, Inv);
                default: return value.ToString();
            }
        }

        /// <summary>The value as a sequence of formatted items: null → none, a list → each element.</summary>
        public static IEnumerable<string> Items(object value)
        {
            if (value == null)
                return Enumerable.Empty<string>();
            if (value is IEnumerable e && !(value is string))
                return e.Cast<object>().Select(Format);
            return new[] { Format(value) };
        }

        private static string Escape(string s)
        {
            if (!Mscl.SafeArgumentValue)
                return s;
            return s.Replace("\"", "${_QUOTES}").Replace("\r\n", "${_NEWLINE}").Replace("\n", "${_NEWLINE}").Replace("\r", "${_NEWLINE}");
        }

        /// <summary>The first element of an array, the value itself otherwise.</summary>
        public static object First(object raw)
        {
            if (raw is IEnumerable e && !(raw is string))
                return e.Cast<object>().FirstOrDefault();
            return raw;
        }

        public static string ToStr(object raw) => Format(raw);

        public static int? ToInt(object raw)
        {
            switch (raw)
            {
                case int i: return i;
                case double d: return Convert.ToInt32(d);
                case string s when int.TryParse(s.Trim(), NumberStyles.Integer, Inv, out int i): return i;
                case string s when double.TryParse(s.Trim(), NumberStyles.Float, Inv, out double d): return Convert.ToInt32(d);
                default: return null;
            }
        }

        public static double? ToDouble(object raw)
        {
            switch (raw)
            {
                case int i: return i;
                case double d: return d;
                case string s when double.TryParse(s.Trim(), NumberStyles.Float, Inv, out double d): return d;
                default: return null;
            }
        }

        /// <summary>A list from an array (each element) or a scalar (one element); items that do not convert are left out.</summary>
        public static List<T> ToList<T>(object raw, Func<object, T?> convert) where T : struct
        {
            return AsObjects(raw).Select(convert).Where(v => v.HasValue).Select(v => v.Value).ToList();
        }

        public static List<string> ToStringList(object raw)
        {
            return AsObjects(raw).Select(ToStr).ToList();
        }

        private static IEnumerable<object> AsObjects(object raw)
        {
            if (raw == null)
                return Enumerable.Empty<object>();
            if (raw is IEnumerable e && !(raw is string))
                return e.Cast<object>();
            return new[] { raw };
        }
    }
}
