using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalraTix.Tool
{
    /// <summary>
    /// Page lists and sheet names for the PDF import dialog.
    /// </summary>
    internal static class PdfImportText
    {
        /// <summary>
        /// Reads "1,3,5-7" as 1, 3, 5, 6, 7. Blank, zero, negative, reversed or non-numeric parts are
        /// skipped; a page listed twice is kept once, in first-seen order.
        /// </summary>
        public static List<int> ParsePages(string text)
        {
            var pages = new List<int>();
            foreach (var part in (text ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var ends = part.Split('-');
                if (ends.Length > 2 || !int.TryParse(ends[0], out int a) || a < 1) continue;
                int b = a;
                if (ends.Length == 2 && (!int.TryParse(ends[1], out b) || b < a)) continue;
                for (int p = a; p <= b; p++)
                    if (!pages.Contains(p)) pages.Add(p);
            }
            return pages;
        }

        /// <summary>The title without characters a sheet name can't hold, trimmed.</summary>
        public static string CleanTitle(string title)
        {
            var bad = Path.GetInvalidFileNameChars();
            return new string((title ?? "").Where(c => Array.IndexOf(bad, c) < 0).ToArray()).Trim();
        }

        /// <summary>
        /// Prefix, number and title joined by the separator; "{0}" stands for the number. A start of 0
        /// or below numbers from 1.
        /// </summary>
        public static string BuildPattern(string title, string prefix, string separator, int start, bool capitalize)
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(prefix)) parts.Add(prefix);
            parts.Add("{0:" + Math.Max(start, 1) + "}");
            string clean = CleanTitle(title);
            if (clean.Length > 0) parts.Add(clean);
            string pattern = string.Join(separator ?? "", parts);
            return capitalize ? pattern.ToUpperInvariant() : pattern;
        }

        public static string NameForPage(int page, string pattern)
        {
            int at = pattern.IndexOf("{0:", StringComparison.Ordinal);
            int end = pattern.IndexOf('}', at);
            int start = int.Parse(pattern.Substring(at + 3, end - at - 3));
            return pattern.Substring(0, at) + (start + page - 1) + pattern.Substring(end + 1);
        }

        public static string CounterSuffix(int page, bool capitalize) => (capitalize ? " (P" : " (p") + page + ")";

        public static string Shorten(string text) => text.Length <= 40 ? text : text.Substring(0, 39) + "…";
    }

    internal static class DialogMetrics
    {
        public const int ControlHeight = 24;
        public static readonly System.Drawing.Color MutedInk = System.Drawing.Color.FromArgb(100, 116, 139);
    }
}
