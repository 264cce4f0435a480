using System;
using System.Globalization;

namespace JalraTix.Tool
{
    /// <summary>
    /// The one place the designer's layer record is cut into lines and ",".
    /// </summary>
    internal static class SupportVpDefRecord
    {
        /// <summary>
        /// Zero-based indexes of the box values within a row's fields, in the order they are
        /// written: x, y, width, height.
        /// </summary>
        internal const int X = 0, Y = 1, W = 2, H = 3;

        internal static string[] Fields(string csv) => null;

        /// <summary>The order is a whole number.</summary>
        internal static bool TryOrder(string[] fields, IFormatProvider numbers, out int order)
        {
            // C# requires every out value to be assigned before any return, so a failed read still
            // hands back zero.
            order = 0;
            return false;
        }

        internal static bool TryNumber(string[] fields, int which, NumberStyles style,
            IFormatProvider numbers, out double value)
        {
            value = 0;
            return false;
        }

        internal static bool TryBox(string csv, IFormatProvider numbers,
            out int order, out double x, out double y, out double w, out double h)
        {
            // All five outputs start at zero, so a caller that ignores a false result reads zeros,
            // never stale values.
            order = 0; x = y = w = h = 0;
            return false;
        }

        internal static string CodeField(string[] fields) => null;

        /// <summary>
        /// Rewrite one row, and ONLY that row.
        /// </summary>
        internal static string Format(int order, double x, double y, double w, double h,
            string code, IFormatProvider numbers)
            => null;
    }
}
