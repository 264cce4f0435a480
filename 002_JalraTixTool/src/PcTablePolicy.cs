using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool;

/// <summary>
/// v2.6 table split: pure policy — suffix validation + the
/// foreign-number clash math. Pure functions, no AutoCAD/IO, so the whole
/// surface is headless-testable.
/// </summary>
internal static class PcTablePolicy
{
    /// <summary>
    /// Parse the sheets-per-file field EXACTLY like the client does
    /// (pcSubRowsPerFile, PidConnect.cs): the "use global layout" sentinel, an
    /// unparsable value, and anything below 1 all mean "no per-file override".
    /// Seed's per-subset CSV carries the IDENTICAL field, so the cap guard and
    /// the seed writer must share this one definition.
    /// </summary>
    internal static bool TryParseSheetsPerFile(string text, out int sheetsPerFile)
    {
        sheetsPerFile = 0;
        string t = (text ?? "").Trim();
        // Blank and "0" are the global-layout sentinel. Examples: " 3 " gives 3 and true; "-2" or
        // "x" gives false.
        if (t == "" || t == "0") return false;                  // global layout sentinel
        if (!int.TryParse(t, out int n) || n < 1) return false; // bad/empty → global layout
        sheetsPerFile = n;
        return true;
    }

    internal sealed class ValidationResult
    {
        public List<string> Errors { get; } = new();
        public bool IsValid => Errors.Count == 0;
        public string FirstError => Errors.Count > 0 ? Errors[0] : null;
    }

    /// <summary>
    /// Validate the whole split: suffix prefix + letter well-formedness, the
    /// suffix-start ceiling ONLY when per-file splitting is on, and above all
    /// clash-freedom. Empty suffix start = the no-split opt-out: zero distinct
    /// suffixes, no ceiling checks (byte-identical to v2.5.3 tables), and the
    /// clash validation is skipped (a single-entry group can never clash).
    /// </summary>
    internal static ValidationResult Validate(IReadOnlyList<PcSubset> subsets,
        string suffixStart, string sheetsPerFileText)
    {
        var r = new ValidationResult();
        string start = (suffixStart ?? "").Trim();
        // splitting is true only when the field parsed to 1 or more.
        bool splitting = TryParseSheetsPerFile(sheetsPerFileText, out int sheetsPerFile);

        var used = new List<string>();
        var distinct = new List<string>();
        foreach (var sub in subsets)
        {
            if (sub == null || sub.TableSheetSplit == null) continue;
            foreach (var e in sub.TableSheetSplit.Entries)
            {
                string suf = (e.Suffix ?? "").Trim();
                if (suf == "")
                {
                    r.Errors.Add($"{sub.SubsetId}: suffix is required while TableSheetSuffixStart is set ({start})");
                    continue;
                }
                // With an empty start, StartsWith is always true, so only the blank-suffix check
                // applies to the prefix.
                if (!suf.StartsWith(start, StringComparison.OrdinalIgnoreCase))
                {
                    r.Errors.Add($"{sub.SubsetId}: suffix '{suf}' must start with TableSheetSuffixStart '{start}'");
                    continue;
                }
                // Duplicates are detected on the SuffixKey, case-insensitively, so "A" and "a"
                // count as one suffix.
                string k = TableAllocationIndex.SuffixKey(suf);
                if (k.Length == 0)   // start was all digits ("10" → "10A"): letters required
                {
                    r.Errors.Add($"{sub.SubsetId}: suffix '{suf}' needs a letter after the numeric start '{start}' (letters are the minor version)");
                    continue;
                }
                if (used.Exists(x => string.Equals(x, k, StringComparison.OrdinalIgnoreCase)))
                {
                    r.Errors.Add($"{sub.SubsetId}: duplicate suffix '{k}'");
                    continue;
                }
                used.Add(k);
                distinct.Add(k);
            }
        }

        // The ceiling the split exists to enforce + the pitch overflow: with
        // per-file splitting on there is exactly ONE effective group (client:
        // tableSheetCount = sheetsPerFile), so every split subset shares it.
        if (distinct.Count > TableAllocationIndex.SuffixCeiling && splitting && start != "")
            r.Errors.Add($"{distinct.Count} distinct suffixes exceeds the allocation-index ceiling "
                       + $"({TableAllocationIndex.SuffixCeiling})");

        if (distinct.Count > 0)
        {
            // The highest range index allowed.
            int maxIndex = TableAllocationIndex.MaxPitch * TableAllocationIndex.SectionsPitch;
            // Each distinct suffix contributes its first sheet (suffix + "1") to the anchor
            // calculation.
            int anchor = TableAllocationIndex.AnchorFor(distinct.ConvertAll(s => s + "1"));
            // The last suffix's range starts at anchor + MaxPitch × (count − 1). For example, with
            // 3 suffixes that is anchor + 2 × MaxPitch, and it must not pass maxIndex.
            if (anchor + TableAllocationIndex.MaxPitch * (distinct.Count - 1) > maxIndex)
            {
                // span is the largest pitch that still fits. A single suffix gives 0, which avoids
                // dividing by zero.
                int span = distinct.Count > 1 ? (maxIndex - anchor) / (distinct.Count - 1) : 0;
                r.Errors.Add($"pitch overflow: the range index must stay below {maxIndex} "
                           + $"(below {maxIndex / TableAllocationIndex.SectionsPitch} TRUE generated "
                           + $"section(s) at most). With {distinct.Count} distinct suffixes the MAXIMUM "
                           + $"genuine pitch is {span}, below the structural maximum "
                           + $"{TableAllocationIndex.MaxPitch} — false end tiles stack UPWARD (11, 211, 211,...),"
                           + $"pitch {TableAllocationIndex.MaxPitch} landing past {maxIndex} and everything "
                           + "after it coincident with the active section. Fewer suffixes "
                           + "(VARIANT-GROUPED ranges make them legal), a larger "
                           + "SheetsPerFile (fewer distinct suffixes), or a smaller "
                           + "SuffixStart.");
            }

            // Clash math: every (sheet_no, suffix) owner across the whole
            // split must be distinct. Entries sharing one suffix (+ sheet) in
            // one table are intentional shared section ranges — those collapse
            // into one owner; DISTINCT suffixes can never clash by construction
            // (the allocation index keeps their ranges disjoint).
            var owner = new Dictionary<string, (string no, string suf)>(StringComparer.OrdinalIgnoreCase);
            foreach (var sub in subsets)
            {
                if (sub == null || sub.TableSheetSplit == null) continue;
                foreach (var e in sub.TableSheetSplit.Entries)
                {
                    string suf = (e.Suffix ?? "").Trim();
                    string k = TableAllocationIndex.SuffixKey(suf);
                    if (k.Length == 0) continue;  // already reported above
                    foreach (var img in e.Images)
                    {
                        string no = (img?.SheetNo ?? "").Trim();
                        if (no.Length == 0) continue;
                        // Images whose own sheets-per-file differs from the split value take no
                        // per-file suffix, so they are left out of the clash math.
                        if (TryParseSheetsPerFile(img.SheetsPerFile, out int own) && own != sheetsPerFile)
                            continue;             // per-image override: no per-file suffix (v2.5.3-faithful)
                        string key = no + "|" + k;
                        // The first sighting of a sheet/suffix key becomes its owner.
                        if (!owner.TryGetValue(key, out var prev))
                        {
                            owner[key] = (no, suf);
                            continue;
                        }
                        if (string.Equals(prev.suf, suf, StringComparison.OrdinalIgnoreCase))
                            continue;             // same suffix + sheet, 2nd table: shared range
                        string coll = string.Equals(prev.suf, k, StringComparison.OrdinalIgnoreCase)
                                          ? $"{suf!.Trim()} and {prev.suf} differ only in case; "
                                          : "";
                        r.Errors.Add($"clash: sheet {no} appears under suffixes '{prev.suf}' and '{suf.Trim()}' "
                                   + $"({coll}(-> {PcPaths.ChainKey(prev.no, TableAllocationIndex.SuffixKey(prev.suf))} and {PcPaths.ChainKey(no, k)}, "
                                   + $"same imports.csv key)");
                    }
                }
            }
        }
        return r;
    }

    internal sealed class ForeignClash
    {
        public string Discipline { get; set; } = "";
        public string SheetNo { get; set; } = "";
    }

    /// <summary>
    /// Seed's live enumeration: for each non-split subset, a suffix-less image
    /// whose SHEET NO is also owned by a split subset's table. It is a FATAL
    /// clash only when the same discipline&amp;view pair that holds that sheet
    /// surfaces TWICE project-wide (some other non-split subset shares the
    /// pair) — otherwise the foreign table keeps the suffix-less key (v2.5.3
    /// target behavior), the profile is skipped, and the surface warns. Some
    /// profiles deliberately replicate the same sheet numbers across two
    /// panels, and a pair-unique sheet that matches no split owner is
    /// untouched — only a number-set COLLISION lights.
    /// Returns the colliding SheetNo set.
    /// </summary>
    internal static List<ForeignClash> ForeignNumberClashes(IReadOnlyList<PcSubset> subsets,
        ICollection<string> foreignNumbers)
    {
        var clashes = new List<ForeignClash>();
        // A null or empty foreign set short-circuits before any enumeration.
        if (foreignNumbers == null || foreignNumbers.Count == 0) return clashes;

        // Ranges are NOT expanded: "966–983" names a RANGE, and a member that
        // happens to be in foreignNumbers is unknown unless the caller supplies
        // its member count. An undercount (or an expansion across an
        // interrupted series like "8091–100") could merge split and non-split
        // profiles on one phantom line, or miss a line entirely. The SAME
        // caller data drives the confirmation list in
        // PidConnect.PromptForeignTableSheetSplit, keeping Validate
        // and the visible prompt in lock-step.

        var split = new List<PcSubset>();
        var introduced = new Dictionary<string, List<PcSubset>>(StringComparer.OrdinalIgnoreCase);
        foreach (var sub in subsets)
        {
            if (sub == null) continue;
            // Split subsets are collected separately and never enter the non-split candidate map.
            if (sub.TableSheetSplit != null) { split.Add(sub); continue; }
            string pair = PcSequencing.OriginalDiscipline(sub) + "|" + (sub.VariantGroup ?? "");
            bool owned = false;
            foreach (var img in sub.Images)
            {
                if (img == null) continue;
                // A split profile's suffix-less images never localize a sheet
                // (only the split subset writes suffix-less imports rows).
                if (TryParseSheetsPerFile(img.SheetsPerFile, out int own) && own != 0) continue;
                // Membership uses foreignNumbers' own comparer on the trimmed sheet number.
                if (!foreignNumbers.Contains((img.SheetNo ?? "").Trim())) continue;
                owned = true;
                break;
            }
            if (owned)
            {
                // Candidates are grouped by their discipline/variant pair. Iterating subsets
                // outermost makes this project-wide order ACROSS collision
                // lines, so clash[0] stays the first owning image in the
                // candidate manifest — names coalesce per line downstream.
                string sequence = pair;
                if (!introduced.TryGetValue(sequence, out var list))
                    introduced.Add(sequence, list = new List<PcSubset>());
                list.Add(sub);
            }
        }
        // With no split owners or no non-split candidates, nothing can clash.
        if (split.Count == 0 || introduced.Count == 0) return clashes;

        foreach (var s in split)
        {
            string disc = PcSequencing.OriginalDiscipline(s);
            string key = disc + "|" + (s.VariantGroup ?? "");
            if (!introduced.TryGetValue(key, out var introducedList)
                || introducedList.Count == 0)
                continue;
            // Every non-blank sheet number in the split subset's entries becomes one clash row
            // under that subset's discipline.
            foreach (var e in s.TableSheetSplit.Entries)
            foreach (var img in e.Images)
            {
                string no = (img?.SheetNo ?? "").Trim();
                if (no.Length == 0) continue;
                clashes.Add(new ForeignClash { Discipline = disc, SheetNo = no });
            }
        }
        return clashes;
    }
}
