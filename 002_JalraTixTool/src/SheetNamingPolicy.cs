using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace JalraTix.Tool
{
    // Reads and spells a sheet's number: prefix, separator and a zero-padded
    // number.
    internal static class SheetNamingPolicy
    {
        // Digits in the start number, 2 where it has none.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int WidthFromStartNumber(string startNumberText)
        {
            // Counts the digits, leading zeros included, and ignores one trailing letter. "C-007A"
            // gives 3.
            var m = new Regex(@"([0-9]+)[A-Za-z]?$").Match((startNumberText ?? "").Trim());
            return m.Success ? m.Groups[1].Value.Length : 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int StartValue(string startNumberText)
        {
            // Text that is not a number, or a number above int range, starts at 1.
            if (!SplitNumber(startNumberText, out _, out long number, out _) || number > int.MaxValue)
                return 1;
            return (int)number;
        }

        // The width the longest existing number uses.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int WidthFromExisting(string existingSheetNo, int fallback = 2)
        {
            // The field may hold one number per line, and each line is read separately.
            return WidthFromExisting((existingSheetNo ?? "").Split('\n'), fallback);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int WidthFromExisting(IEnumerable<string> existingSheetNos, int fallback = 2)
        {
            int width = 0;
            foreach (var sheetNo in existingSheetNos ?? new string[0])
                if (SplitNumber(sheetNo, out _, out _, out _))
                    width = Math.Max(width, WidthFromStartNumber(sheetNo.Trim()));
            return width == 0 ? fallback : width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Format(string prefix, string separator, int number, int width)
        {
            // PadLeft never shortens, so 123 at width 2 stays "123".
            return (prefix ?? "").Trim() + (separator ?? "") + number.ToString().PadLeft(width, '0');
        }

        // The label a sheet carries: an adopted drawing keeps the number it
        // already states, every other sheet gets the run's.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RenumberLabel(bool adoptedDrawing, string existingSheetNo,
            string prefix, string separator, int number, int width)
        {
            // An adopted number is kept only if it has no letter suffix, fits in an int, and
            // splits into prefix and separator. "C-012" stays "C-012", width 3.
            if (adoptedDrawing
                && SplitNumber(existingSheetNo, out _, out long existingNumber, out string letter)
                && letter.Length == 0 && existingNumber <= int.MaxValue
                && SplitPrefixSeparator(existingSheetNo, out string existingPrefix, out string existingSeparator))
                return Format(existingPrefix, existingSeparator, (int)existingNumber,
                              WidthFromStartNumber(existingSheetNo));

            return Format(prefix, separator, number, width);
        }

        // The sheet `index` places after the start number, in the start
        // number's width. A start number with its own head keeps it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Format(string prefix, string separator, string startNumberText, int index)
        {
            // Start text that does not parse is returned as it stands. For example, start "S-09"
            // with index 2 gives "S-11", and its own head wins over the prefix.
            if (!SplitNumber(startNumberText, out string head, out long start, out _))
                return startNumberText ?? "";
            string number = (start + index).ToString(CultureInfo.InvariantCulture)
                .PadLeft(WidthFromStartNumber(startNumberText), '0');
            return head.Length > 0
                ? head + number
                : (prefix ?? "").Trim() + (separator ?? "") + number;
        }

        // In numerical order, not lexical.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CompareSheetNumbers(string a, string b)
        {
            // Heads are compared first, ignoring case, then the numbers, then the letter. "A2"
            // sorts before "A10".
            if (SplitNumber(a, out var ah, out var an, out var al)
                && SplitNumber(b, out var bh, out var bn, out var bl))
            {
                int d = string.Compare(ah, bh, StringComparison.OrdinalIgnoreCase);
                if (d != 0) return d;
                if (an != bn) return an < bn ? -1 : 1;
                return string.Compare(al, bl, StringComparison.OrdinalIgnoreCase);
            }

            bool fa = double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out double da);
            bool fb = double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out double db);
            if (fa && fb) return da.CompareTo(db);
            // Text that reads as a plain number sorts before text that does not.
            if (fa) return -1;
            if (fb) return 1;
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool SplitNumber(string s, out string head, out long number, out string letter)
        {
            head = ""; number = 0; letter = "";
            // The head holds no digits, and at most one letter may follow the number. Digits
            // beyond long range fail the parse.
            var m = new Regex(@"^([^0-9]*)([0-9]+)([A-Za-z]?)$").Match((s ?? "").Trim());
            if (!m.Success) return false;
            head = m.Groups[1].Value;
            letter = m.Groups[3].Value;
            return long.TryParse(m.Groups[2].Value, out number);
        }

        // head + trailing symbol(s) — returns false if the text has no numeric part
        // to split off (e.g. a title-block phrase with no number, like 'Index').
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SplitPrefixSeparator(string sheetNo, out string prefix, out string separator)
        {
            prefix = ""; separator = "";
            // The lazy prefix leaves every trailing -, _, ., space or colon to the separator.
            // "C-12" gives "C" and "-".
            var m = new Regex(@"^\s*(.*?)([-_. :]*)\d+[A-Za-z]?\s*$").Match(sheetNo ?? "");
            if (!m.Success) return false;
            prefix = m.Groups[1].Value.Trim();
            separator = m.Groups[2].Value;
            return true;
        }

        // Whether the text reads as a sheet number to start from.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsStartNumberText(string text)
        {
            return SplitNumber(text, out _, out _, out _);
        }
    }
}
