using System;
using System.Globalization;
using System.Linq;

namespace SYBETRO.Tools
{
    /// <summary>Small helpers on plain .NET types.</summary>
    public static class SYBETROExtensions
    {
        /// <summary>
        /// <c>string.Format</c> (invariant culture) that does not throw on a bad format (e.g. "{7}" for
        /// six values, an unclosed brace): then the format and the values are given tab-separated, so
        /// nothing is lost. A null format counts as "".
        /// </summary>
        public static string TryFormat(string format, params object[] args)
        {
            args = args ?? new object[0];
            try
            {
                return string.Format(CultureInfo.InvariantCulture, format ?? "", args);
            }
            catch (FormatException)
            {
                return string.Join("\t", new[] { format ?? "" }.Concat(args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))));
            }
        }
    }
}
