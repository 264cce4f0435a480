using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool.Sheets
{
    /// <summary>The scale choices the naming dialog lists for a unit system.</summary>
    internal static class TitleStripSchema
    {
        public static IEnumerable<string> ScalesForUnits(UnitSystem units) => units == UnitSystem.Metric
            ? new[] { "1:100", "1:200", "1:250", "1:500", "1:1000" }
            : new[] { "1\"=10'", "1\"=20'", "1\"=30'", "1\"=40'", "1\"=50'", "1\"=100'" };
    }

    internal static class SheetNameStem
    {
        /// <summary>
        /// Null when the typed start number has as many digits as the numbers already used (or
        /// nothing is used yet); otherwise the note to show.
        /// </summary>
        public static string StartNumberWidthIssue(string startText, IReadOnlyList<string> used)
        {
            string start = (startText ?? "").Trim();
            var widths = (used ?? new string[0]).Where(u => u.Length > 0 && u.All(char.IsDigit)).Select(u => u.Length).Distinct().ToList();
            if (start.Length == 0 || widths.Count != 1 || start.Length == widths[0]) return null;
            return $"Start number should have {widths[0]} digits, like the sheet numbers already used.";
        }
    }
}
