/*
 * Turns a project definition into a two-level tree of text rows that describes what a run would
 * do, without touching AutoCAD. Build normalizes the definition, keeps the active subsets, groups
 * them by their trimmed FileGroupParent and orders each group with PcSequencing. Each group gets a
 * level-0 row, and each of its disciplines gets level-1 rows: the image line, profile PDF exports,
 * the forced-PDF plan, the seed plan, a sync summary, opt-in field tokens and any forced group PDF
 * target. RangeOf and TrailingNumber condense sheet numbers into compact ranges. Some markers
 * depend on files that exist on disk under a discipline's BaseDir, so the result can change when
 * those files change even if the definition does not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalraTix.Tool;

/// <summary>
/// Pure PID project-tree classification. It mirrors the client's sequencing and
/// group logic without constructing an AutoCAD-capable object; callers add tree
/// nodes from the returned primitives.
/// </summary>
internal static partial class PcTreeLayout
{
    /// <summary>
    /// One display row. Level 0 is a group row and Level 1 is a discipline row. ColorOrdinal stays
    /// -1 unless the row is a placeholder or a "NO" verdict, which set it to int.MaxValue. The root
    /// returned by Build is an unnamed container that holds the level-0 rows.
    /// </summary>
    internal sealed class PcTreeNode
    {
        public string Text { get; set; }
        public int Level { get; set; }
        public int ColorOrdinal { get; set; } = -1;
        public List<PcTreeNode> Children { get; } = new();
    }

    /// <summary>
    /// Condenses a group's sheet numbers into "first–last", writing the shared leading characters
    /// only once. For example, P-101, P-105 and P-103 are sorted by their trailing numbers to 101,
    /// 103, 105; the common prefix "P-10" is kept once, and the result is "P-101–5". For A9 and A10
    /// the prefix is "A", so the result is "A9–10".
    /// </summary>
    private static string RangeOf(IEnumerable<PcAssignment> group)
    {
        // Blank sheet numbers are dropped and case-insensitive duplicates collapse into one. A
        // number with no trailing digits sorts as 0, and because OrderBy is stable such numbers
        // keep their input order ahead of the numbered ones.
        var nums = (group ?? Enumerable.Empty<PcAssignment>())
            .Select(a => a.SheetNo)
            .Where(s => !string.IsNullOrWhiteSpace(s))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(TrailingNumber)
            .ToList();
        // With no usable numbers the result is an empty string, and with one number that number is
        // returned unchanged.
        if (nums.Count == 0) return "";
        if (nums.Count == 1) return nums[0];
        // The loop stops at the first position where any number differs from the first number or
        // has run out of characters, so the prefix never indexes past the shortest string.
        int prefix = 0;
        while (nums.All(n => n.Length > prefix && n[prefix] == nums[0][prefix]))
            prefix++;
        string first = nums[0].Substring(prefix);
        string last = nums[nums.Count - 1].Substring(prefix);
        int minW = nums.Min(n => n.Length - prefix);
        if (first.Length < minW) first = new string('0', minW - first.Length) + first;
        if (last.Length < minW) last = new string('0', minW - last.Length) + last;
        return nums[0].Substring(0, prefix) + first + @"–" + last;
    }

    /// <summary>
    /// Reads the run of digits at the end of a sheet number: "AB-0120" gives 120. A number that
    /// ends in a non-digit, a null or empty number, or a digit run too large for an int all give 0.
    /// </summary>
    private static int TrailingNumber(string sheetNo)
    {
        string s = sheetNo ?? "";
        int start = s.Length;
        while (start > 0 && char.IsDigit(s[start - 1])) start--;
        return start < s.Length && int.TryParse(s.Substring(start), out int n) ? n : 0;
    }

    /// <summary>
    /// Returns an empty root when the definition or its subset list is null. Normalize runs first
    /// and changes the definition in place, so every later read sees the normalized values.
    /// </summary>
    internal static PcTreeNode Build(ProjectDefinition def)
    {
        var root = new PcTreeNode();
        if (def?.Subsets == null) return root;
        def.Normalize();
        // Only non-null Active subsets appear. A subset without a FileGroupParent still takes part
        // in sequencing but never gets a row of its own.
        var active = def.Subsets.Where(s => s != null && s.Active).ToList();
        var sequences = PcSequencing.Build(active);
        // Parent names are trimmed, merged case-insensitively and sorted ordinally ignoring case,
        // so "Area1" and "area1 " produce one group row.
        var parents = active
            .Where(s => !string.IsNullOrWhiteSpace(s.FileGroupParent))
            .Select(s => s.FileGroupParent.Trim())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(s => s, StringComparer.OrdinalIgnoreCase);

        foreach (string parent in parents)
        {
            // A group's members are matched on the same trimmed, case-insensitive parent name and
            // then put into the client's sequence order.
            var disciplines = active.Where(s =>
                string.Equals(s.FileGroupParent?.Trim(), parent, StringComparison.OrdinalIgnoreCase))
                .OrderBy(sequences.OrderOf)
                .ToList();
            // The child summary lists upper-cased viewer codes and appends "(IO)" to ports-only
            // disciplines, for example "PID, PDF(IO)".
            string childSummary = string.Join(", ", disciplines.Select(d => {
                string label = d.ViewerCode?.ToUpperInvariant() ?? "";
                return d.PortsOnly ? label + "(IO)" : label;
            }));
            // The text marker is set by either a non-blank PidTextOverride on the subset or a
            // text_overrides.csv file that exists on disk in the discipline's BaseDir.
            bool anyText = disciplines.Any(d =>
                (d.Subset?.PidTextOverride?.Trim().Length ?? 0) > 0
                || File.Exists(Path.Combine(d.BaseDir, "text_overrides.csv")));
            bool anyCaps = disciplines.Any(d => d.FileNameCapitalizations?.Count > 0);
            var childWithBreak = disciplines.FirstOrDefault(d => d.Subset?.ProfileBreaks?.Count > 0);
            var childWithForcedPdf = disciplines.FirstOrDefault(d =>
                string.Equals(d.ViewerCode, "pdf", StringComparison.OrdinalIgnoreCase)
                && d.Subset?.PdfSaveOverrides?.Count > 0);
            // Group markers are appended in a fixed order: "*" for text overrides, "^" for
            // capitalizations, "%" for a profile break and "!" for a PDF discipline with save
            // overrides. A group that has text overrides and a break therefore shows "*%".
            string groupMarker = (anyText ? "*" : "") + (anyCaps ? "^" : "");
            if (childWithBreak != null) groupMarker += "%";
            if (childWithForcedPdf != null) groupMarker += "!";
            var parentNode = new PcTreeNode
            {
                Text = parent + "  (" + childSummary + ") " + groupMarker,
                Level = 0
            };
            foreach (var d in disciplines)
            {
                // A discipline without a file name gets one placeholder row and none of the other
                // rows. The continue also skips the branch prefixes that are added at the end of
                // the loop.
                if (string.IsNullOrWhiteSpace(d.FileName))
                {
                    parentNode.Children.Add(new PcTreeNode
                    {
                        Text = d.PortsOnly ? "(" + d.DisciplineLabel + " — ports only)"
                                           : "(" + d.DisciplineLabel + ")",
                        Level = 1,
                        ColorOrdinal = int.MaxValue
                    });
                    continue;
                }

                // Every profile-PDF row below requires both the discipline's ExportPdf and the
                // project-wide ExportPdfOnSave. When either is off, pdfStatus stays empty and the
                // summary reports no profile outputs.
                bool disciplinePdf = d.ExportPdf && def.ExportPdfOnSave;
                // Extra breaks are the discipline's breaks whose plant-relative path, compared
                // ignoring case with null read as "", is not already named on the subset.
                var namedBreaks = new HashSet<string>(
                    d.Subset?.ProfileBreaks?.Select(pb => pb.plantRelativePath ?? "") ?? new List<string>(),
                    StringComparer.OrdinalIgnoreCase);
                var dExtra = d.ProfileBreaks?.Where(pb => !namedBreaks.Contains(pb.plantRelativePath ?? ""))
                                             .ToList() ?? new List<PcProfileBreak>();
                bool hasForcedPdf = d.PdfSaveOverrides?.Count > 0;
                // hasProfiles is true when there are by-profile entries or, for a PDF discipline,
                // when there are forced overrides, extra breaks or active override sets.
                bool hasProfiles = d.ByProfile.Count > 0
                                   || (disciplinePdf
                                       && (hasForcedPdf || dExtra.Count > 0
                                           || d.ActiveOverrideSets.Count > 0));
                // Any of these mode flags forces the no-sync wording in the summary.
                bool sync = d.PortsOnly || d.StatusUpdateOnly || d.ConfigOnly
                            || d.ForceSyncOnly || d.SelectiveXmlApplyOnly
                            || d.FitRecutOnly || d.OcsSyncOnly;
                bool label = !hasProfiles && d.Assignments.Count > 0;
                if (!label && !hasProfiles) sync = true;
                // Records where this discipline's rows begin, so the later image=YES→NO rewrite
                // and the branch prefixes touch only its own rows.
                int level1StartIndex = parentNode.Children.Count;

                if (d.Assignments.Count > 0)
                {
                    bool dCaps = d.FileNameCapitalizations?.Count > 0;
                    bool dText = File.Exists(Path.Combine(d.BaseDir, "text_overrides.csv"));
                    // The image column starts as YES, with "*" and "^" in front of it; "!" and
                    // then "%" are added in front of that. If SyncImageOnly is set, the image
                    // column shows NO instead.
                    string img = (dText ? "*" : "") + (dCaps ? "^" : "") + "YES";
                    // Prefixes stack in front, so all four flags render as "%!*^YES".
                    if (disciplinePdf) img = "!" + img;
                    if (d.ProfileBreaks?.Count > 0) img = "%" + img;
                    parentNode.Children.Add(new PcTreeNode
                    {
                        Text = d.FileName + "  [" + d.DisciplineLabel
                               + (d.PortsOnly ? " — ports only"
                                  : (" → view " + d.ViewerCode)
                                    + (d.ExportPdf ? " + pdf" : "")) + "]  (image="
                               + (d.SyncImageOnly ? "NO" : img) + " full=" + (d.FullSync ? "YES" : "NO") + ")",
                        Level = 1
                    });
                }

                // These stay empty or zero for a non-PDF discipline, and the sync summary and the
                // verdict rows read them after the PDF block ends.
                var profileLabels = new List<string>();
                string pdfStatus = "";
                int visibilityBreaks = 0;
                if (disciplinePdf)
                {
                    foreach (var pb in dExtra)
                    {
                        string pdfCaps = pb.fileNameCapitalizations?.Count > 0 ? "^" : "";
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· " + d.FileName + "  [" + Path.GetFileName(pb.plantRelativePath)
                                   + " PID profile → pdf]  (image=" + (pb.syncImageOnly ? "NO" : pdfCaps + "YES") + " full=" + (pb.fullSync ? "YES" : "NO") + ")",
                            Level = 1
                        });
                    }
                    foreach (var pb in d.PdfSaveOverrides ?? new List<PcProfileBreak>())
                    {
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· " + d.FileName + "  [" + Path.GetFileName(pb.plantRelativePath)
                                   + " PID profile → pdf FORCED]  (save each sheet to its PDF target; no SSM update, no profile menu)",
                            Level = 1
                        });
                    }
                    // Explicit forced-PDF ranges are preferred; otherwise whole files are
                    // coalesced with no per-file sheet limit. Never-split ranges and profile-break
                    // ranges are then removed from the forced plan.
                    var forcedPdfRanges = ((d.ForcedPdfFileRanges?.Count > 0)
                        ? d.ForcedPdfFileRanges
                        : PcFileRangePlanner.CoalesceWholeFiles(d.Assignments, sheetsPerFile: 0 ));
                    forcedPdfRanges = forcedPdfRanges
                        .Where(r => !r.IsNeverSplit && !r.IsProfileBreak)
                        .ToList();
                    // seedLabels holds only ordinary, non-forced groups, ensureLabels holds groups
                    // that produce at most one file, and allProfileLabels holds every non-empty
                    // group, forced ones included. The plan header compares these three sets.
                    var seedLabels = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    var ensureLabels = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    var allProfileLabels = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    // A null or empty group adds nothing to any set and produces no rows. A forced
                    // group's label gets the "(FORCED PDF)" suffix and is kept out of
                    // profileLabels.
                    void AddProfileGroup(string profile, List<PcAssignment> group, bool forcedPdf, bool ordinary)
                    {
                        if (group == null || group.Count == 0) return;
                        var ranges = ProfileModel.IndexOfGroup(group, forcedPdf).GetAllFiles();
                        string label = forcedPdf ? d.FileName + " [" + profile + "] (FORCED PDF)" : d.FileName + " [" + profile + "]";
                        if (!forcedPdf)
                        {
                            profileLabels.Add(label);
                            if (ordinary) seedLabels.Add(label);
                        }
                        if (ranges.Count <= 1) ensureLabels.Add(label);
                        allProfileLabels.Add(label);
                        foreach (var r in ranges)
                        {
                            string structure = r.IsProfileBreak
                                ? "\n      · profile-visibility break"
                                : (r.IsNeverSplit ? "\n      · forced structural unit" : "");
                            parentNode.Children.Add(new PcTreeNode
                            {
                                Text = "· " + r.FileName + " ..." + PdfNameConvention.Extension
                                       + " — pdf export of PID profile " + profile + structure,
                                Level = 1
                            });
                        }
                    }
                    // The source of profile groups is chosen in order: active override sets first,
                    // then applied profile edits, then extra breaks plus forced-PDF groups.
                    bool hasActiveSets = d.ActiveOverrideSets.Count > 0;
                    var targetPairs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    if (hasActiveSets)
                    {
                        foreach (var member in d.ActiveOverrideSetMembers())
                        foreach (var ov in member.Overrides ?? new List<ViewTargetOverride>())
                        {
                            string target = (ov.PdfSubfolder ?? "").Trim();
                            if (target.Length == 0) continue;
                            // Each subfolder and override-name pair is added once. Groups from
                            // override sets are passed as non-ordinary, so they feed profileLabels
                            // and allProfileLabels but never seedLabels.
                            string pair = target + "|" + (ov.Name ?? "");
                            if (!targetPairs.Add(pair)) continue;
                            AddProfileGroup(target, member.ProfileAssignments, false, false);
                        }
                    }
                    else if (d.ProfileEditsApplied)
                    {
                        foreach (var identicalSplit in d.ProfileIdenticalSplits ?? new List<PcProfileIdenticalSplit>())
                        {
                            // Identical splits with two or fewer subgroups add nothing here.
                            // Profiles are de-duplicated ignoring case and sorted by designation.
                            // The equipment profile takes its assignments from EquipmentSubgroup
                            // and is not ordinary, while every other profile is ordinary.
                            if (identicalSplit?.Subgroups == null || identicalSplit.Subgroups.Count <= 2) continue;
                            var profiles = new List<string>();
                            foreach (string profile in identicalSplit.Subgroups.Keys)
                                if (!profiles.Contains(profile, StringComparer.OrdinalIgnoreCase))
                                    profiles.Add(profile);
                            profiles.Sort(ProfileModel.ByDesignation);
                            foreach (string profile in profiles)
                                if (string.Equals(profile, ProfileModel.EquipProfileName, StringComparison.OrdinalIgnoreCase))
                                    AddProfileGroup(profile, identicalSplit.EquipmentSubgroup, false, false);
                                else
                                    AddProfileGroup(profile, identicalSplit.Subgroups[profile], false, true);
                        }
                        // Only base groups that have no specific overrides and no keep ranges
                        // become ordinary seed groups, and they are listed in profile priority
                        // order.
                        foreach (var grouping in ProfileModel.GroupAssignments(d.Assignments)
                                     .Where(g => g.SpecificOverrides.Count == 0 && g.BaseKeepRanges.Count == 0)
                                     .OrderBy(g => ProfileModel.PriorityOrder(g.BaseProfile)))
                        {
                            AddProfileGroup(grouping.BaseProfile, grouping.Plotted, false, true);
                        }
                    }
                    else
                    {
                        foreach (var pb in dExtra)
                        {
                            AddProfileGroup(Path.GetFileName(pb.plantRelativePath), pb.assignments, false, true);
                        }
                        if (hasForcedPdf)
                        {
                            // Groups that carry the PDF-save override are added as forced, so they
                            // appear in allProfileLabels but not in profileLabels or seedLabels.
                            foreach (var grouping in ProfileModel.GroupAssignments(d.Assignments)
                                .Where(g => g.SpecificOverrides.Any(o => string.Equals(
                                    o.Name, ProfileModel.PdfSaveOverrideName, StringComparison.OrdinalIgnoreCase))))
                                AddProfileGroup(grouping.BaseProfile, grouping.Plotted, true, false);
                        }
                    }

                    if (forcedPdfRanges.Count > 0)
                    {
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "Update plan · " + d.DisciplineLabel + "  [FORCED PDF]: "
                                 + forcedPdfRanges.Count + " file(s), "
                                 + forcedPdfRanges.Sum(r => r.Assignments.Count) + " sheet(s)",
                            Level = 1
                        });
                        // Counts the forced files that have at least one assignment with an index
                        // entry; the Doc Index row below mentions that count only when it is above
                        // zero.
                        int indexedFiles = forcedPdfRanges.Where(r =>
                            r.Assignments.Any(a => !string.IsNullOrWhiteSpace(a.IndexEntry))).Count();
                        parentNode.Children.Add(new PcTreeNode { Text = "· `PDF Save.xml` update" , Level = 1 });
                        forcedPdfRanges.ForEach(r => parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· " + r.FileName + ".xml — import its own assigned PDF targets (data only; no SSM)",
                            Level = 1
                        }));
                        forcedPdfRanges.ForEach(r => parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· " + r.FileName + PdfNameConvention.Extension + " — explicit per-sheet PDF export"
                                 + (r.Assignments.Count == 1 ? "" : " for each sheet"),
                            Level = 1
                        }));
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· Doc Index.xml — Master Documents"
                                 + (indexedFiles > 0 ? " + " + indexedFiles + " indexed file(s) after PDF reconciliation" : ""),
                            Level = 1
                        });
                    }

                    pdfStatus = "Plan.pdf" + (d.SkipTopPdf ? " (user-skipped)" : "");
                    // Picks the seed header. Zero profile labels gives a no-op, zero seed labels
                    // gives no seed, all labels being seeds gives a full seed, and anything else
                    // is a partial seed. For example, three profiles of which two are ordinary and
                    // one produces a single file read "2 of 3 profile(s); 1 one-file...". Any
                    // forced group therefore pushes a discipline into the partial case.
                    if (profileLabels.Count == 0)
                    {
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "Update plan · " + d.DisciplineLabel + "  [PID SEED]: no ordinary named PID profile target",
                            Level = 1
                        });
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· NO-OP: never seed; Plan component overrides below are the targeted sync"
                                 + (pdfStatus == "" ? "" : " — " + pdfStatus),
                            Level = 1
                        });
                    }
                    else if (seedLabels.Count == 0)
                    {
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "Update plan · " + d.DisciplineLabel + "  [NO PID SEED]: no unplotted profile group",
                            Level = 1
                        });
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· NO-OP: base groups below are already plotted"
                                 + (pdfStatus == "" ? "" : " — " + pdfStatus),
                            Level = 1
                        });
                    }
                    else if (seedLabels.Count == allProfileLabels.Count)
                    {
                        string fullLabel = "Update plan · " + d.DisciplineLabel + "  [PID FULL SEED]: "
                                               + allProfileLabels.Count + " profile(s) + " + pdfStatus;
                        parentNode.Children.Add(new PcTreeNode { Text = fullLabel, Level = 1 });
                    }
                    else
                    {
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "Update plan · " + d.DisciplineLabel + "  [PID SEED selected profiles]: "
                                 + seedLabels.Count + " of " + allProfileLabels.Count + " profile(s); "
                                 + ensureLabels.Count + " one-file profile(s) selected for plotted-file ensure; "
                                 + "all profile exports for xml/PDF/Plan.xml/recovery + " + pdfStatus,
                            Level = 1
                        });
                    }

                    // Explicit seed ranges are preferred. Otherwise whole files are coalesced,
                    // capped at the default split limit only when table sheet splitting is enabled
                    // for the project.
                    var allSeqRanges = (d.SeedFileRanges?.Count > 0
                        ? d.SeedFileRanges
                        : PcFileRangePlanner.CoalesceWholeFiles(d.Assignments,
                              def.TableSheetSplitEnabled ? PcPaths.DefaultSheetSplitLimit : 0));
                    // Ranges that are neither breaks nor never-split become seeded XML files.
                    // Break ranges become profile-only copies, and never-split ranges become
                    // structural splits. A range that is both a break and never-split lands in
                    // both of the last two lists.
                    var xmlRanges = allSeqRanges.Where(r => !r.IsProfileBreak && !r.IsNeverSplit)
                                                .ToList();
                    var pdfOnlyRanges = allSeqRanges.Where(r => r.IsProfileBreak)
                                                    .ToList();
                    var split = allSeqRanges.Where(r => r.IsNeverSplit).ToList();
                    // The template is the first XML range whose file name equals a profile label,
                    // or else the first XML range. It is null when there are no XML ranges.
                    var seedTemplateRanges = xmlRanges.FirstOrDefault(r =>
                        profileLabels.Any(lab => string.Equals(lab, r.FileName, StringComparison.OrdinalIgnoreCase)))
                        ?? xmlRanges.FirstOrDefault();
                    // A single range produces one seed row plus its structural splits. Several
                    // ranges produce a header row, one row for each range not named like the
                    // template, and the splits with their range labels. The header shows the stem
                    // only when every range carries the template name.
                    void AddSeedPipeline(string title, string tplFileName, string tplLabel)
                    {
                        if (allSeqRanges.Count == 1)
                        {
                            parentNode.Children.Add(new PcTreeNode
                            {
                                Text = "· seed " + tplFileName + "  [template PID profile " + tplLabel + "]"
                                       + "  (Generate assignments.csv for " + allSeqRanges[0].FileName + "; then mirror + normalize)",
                                Level = 1
                            });
                            foreach (var sp in split)
                            {
                                parentNode.Children.Add(new PcTreeNode
                                {
                                    Text = "· " + sp.FileName + "  [STRUCTURAL SPLIT PLPID → suffixed copies]", Level = 1
                                });
                            }
                        }
                        else
                        {
                            parentNode.Children.Add(new PcTreeNode
                            {
                                Text = "· seed " + tplFileName + " → " + xmlRanges.Count + " range files  [template PID profile " + tplLabel + "]"
                                       + (xmlRanges.Any(r => !string.Equals(r.FileName, tplFileName, StringComparison.OrdinalIgnoreCase))
                                          ? "" : "  (stem = " + xmlRanges[0].FileName + ")"),
                                Level = 1
                            });
                            foreach (var r in xmlRanges.Where(r => !string.Equals(r.FileName, tplFileName, StringComparison.OrdinalIgnoreCase)))
                                parentNode.Children.Add(new PcTreeNode
                                {
                                    Text = "· seed " + r.FileName + ".xml  ← range " + r.RangeLabel, Level = 1
                                });
                            foreach (var sp in split)
                                parentNode.Children.Add(new PcTreeNode
                                {
                                    Text = "· " + sp.FileName + "  [STRUCTURAL SPLIT PLPID → " + sp.RangeLabel + "]",
                                    Level = 1
                                });
                        }
                        foreach (var r in pdfOnlyRanges)
                            parentNode.Children.Add(new PcTreeNode
                            {
                                Text = "· " + r.FileName + ".xml ← shared profile segment; copied profile only, no duplicate seed",
                                Level = 1
                            });
                    }
                    // With no profile labels, or no seed labels, this discipline's earlier rows
                    // are rewritten from image=YES to image=NO. A NO verdict row with ColorOrdinal
                    // int.MaxValue is then added instead of a seed pipeline.
                    if (allProfileLabels.Count == 0)
                    {
                        for (int i = level1StartIndex; i < parentNode.Children.Count; i++)
                            parentNode.Children[i].Text = parentNode.Children[i].Text.Replace("image=YES", "image=NO");
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· NO (" + d.DisciplineLabel + "): " + (pdfStatus == "" ? "LAYOUT ONLY — no" : "LAYOUT + " + pdfStatus + "; zero") + " profiles",
                            Level = 1, ColorOrdinal = int.MaxValue
                        });
                    }
                    else if (seedLabels.Count == 0)
                    {
                        for (int i = level1StartIndex; i < parentNode.Children.Count; i++)
                            parentNode.Children[i].Text = parentNode.Children[i].Text.Replace("image=YES", "image=NO");
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· NO (" + d.DisciplineLabel + "): no plotted profile to seed; profile exports are no-op or targeted component profiles"
                                   + (split.Count > 0 ? " + " + split.Count + " structural split(s)" : "") + "; zero",
                            Level = 1, ColorOrdinal = int.MaxValue
                        });
                    }
                    else if (hasActiveSets && allSeqRanges.Count == 1)
                    {
                        // The template falls back to the first whole-file range, using the same
                        // split limit as allSeqRanges.
                        var tpl = (seedTemplateRanges
                            ?? PcFileRangePlanner.CoalesceWholeFiles(d.Assignments,
                                   def.TableSheetSplitEnabled ? PcPaths.DefaultSheetSplitLimit : 0)[0]);
                        string name = tpl.FileName;
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· seed " + name + "  [template PID profile " + tpl.ViewDir + "]"
                                   + "  (Generate assignments.csv for " + (xmlRanges.Count > 0 ? xmlRanges[0].FileName : name)
                                   + "; then mirror selected profile(s) + recorded breaks)",
                            Level = 1
                        });
                        foreach (var sp in split)
                            parentNode.Children.Add(new PcTreeNode
                            {
                                Text = "· " + sp.FileName + "  [STRUCTURAL SPLIT PLPID → suffixed copies]", Level = 1
                            });
                        foreach (var r in pdfOnlyRanges)
                            parentNode.Children.Add(new PcTreeNode
                            {
                                Text = "· " + r.FileName + ".xml ← shared profile segment; copied profile only, no duplicate seed",
                                Level = 1
                            });
                    }
                    else
                    {
                        // The destructive file plan lists the seed, copy and split counts, and
                        // adds "(tables split)" only when there is more than one range.
                        int rangeCount = xmlRanges.Count;
                        int pdfOnlyCount = pdfOnlyRanges.Count;
                        int splitCount = split.Count;
                        parentNode.Children.Add(new PcTreeNode
                        {
                            Text = "· Update plan · " + d.DisciplineLabel + "  [FILES — destructive, in order]: "
                                   + rangeCount + " seed(s)"
                                   + (pdfOnlyCount > 0 ? " + " + pdfOnlyCount + " copied profile-only file(s)" : "")
                                   + (splitCount > 0 ? " + " + splitCount + " structural split(s)" : "")
                                   + (allSeqRanges.Count > 1 ? "  (tables split)" : ""),
                            Level = 1
                        });
                        AddSeedPipeline("FILES", d.FileName + ".xml", seedTemplateRanges?.ViewDir);
                    }
                    // Break counts matter only when profile labels exist; they only decide whether
                    // the summary says "+ profile break(s)".
                    visibilityBreaks = profileLabels.Count == 0
                        ? 0
                        : xmlRanges.Count(r => r.IsProfileBreak) + pdfOnlyRanges.Count;
                }

                List<string> ext = null;
                // The shared-subfolder listing is built only for a PDF discipline with sheet
                // plans, and only when the subset's override set has overrides or profile edits
                // were applied.
                if (def.ShareProfileSubfolder
                    && d.ExportPdf && def.ExportPdfOnSave
                    && d.SheetPlans?.Count > 0
                    && (ProfileModel.HasOverrides((d.Subset?.OverrideSet?.Name ?? "").Trim()) || d.ProfileEditsApplied))
                {
                    ext = new List<string>();
                    foreach (var g in d.ProfileGroups())
                    {
                        // Only extra-base groups contribute. Their plotted view directories make
                        // up the set of views that are not reported as shared.
                        if (!ProfileModel.IsExtraBase(g)) continue;
                        var keep = new HashSet<string>(g.Plotted.Select(p => p.ViewDir), StringComparer.OrdinalIgnoreCase);
                        foreach (var sp in d.SheetPlans)
                        {
                            string sheet = string.Join(", ", sp.Select(a => a.SheetNo));
                            foreach (var a in g.BaseKeepRanges)
                            {
                                string range = a.SheetNo == sheet ? "" : " — part of " + a.SheetNo;
                                string members = string.Join(", ", a.Plots.Select(p => p.ViewDir));
                                ext.Add(a.SheetNo + "  (" + members + ")" + range);
                            }
                            foreach (var a in sp)
                            {
                                if (keep.Contains(a.ViewDir)) continue;
                                // A view outside the plotted set is listed only when
                                // ProfileVisibilityCovering returns a match for it under the
                                // group's base profile.
                                var shared = ProfileVisibilityCovering(a.Model, g.BaseProfile);
                                if (shared == null) continue;
                                ext.Add(a.SheetNo + "  (" + shared.viewCode + " shared [" + ProfileVisibilityCoveragePhrase(shared.visibility) + "] — " + g.BaseProfile + ")");
                            }
                        }
                    }
                }
                string tp = d.SkipTopPdf ? "no Plan.pdf render" : "Plan.pdf render + export";
                // The summary always starts with "NO-OP". For a PDF discipline with profiles, sync
                // and Plan.pdf rendering on, it reads "NO-OP seed/profile, Plan.pdf (Plan.pdf
                // render + export), SSM/Drafting-Link/field sync".
                string syncSummary = "NO-OP"
                                   + (profileLabels.Count > 0
                                      ? " seed/profile"
                                        + (visibilityBreaks > 0 ? " + profile break(s)" : "")
                                      : "")
                                   + ", "
                                   + ((pdfStatus == null || pdfStatus == "")
                                      ? "no profile PDF/FB/Plan.xml outputs"
                                      : pdfStatus + (ext != null
                                      ? "  (per-membership profile-PDF subfolder shared with: "
                                        + string.Join("; ", ext.Distinct()) + ")" : ""))
                                   + " (" + tp + "), "
                                   + (sync ? "NO SSM/Drafting-Link/field sync" : "SSM/Drafting-Link/field sync");
                parentNode.Children.Add(new PcTreeNode { Text = syncSummary, Level = 1 });
                // When syncing, the three flag files are checked on disk in BaseDir. Present
                // tokens are listed first and absent ones after, all joined with "<br>", and
                // "`(none present)`" leads when none of them exist.
                if (!sync)
                {
                    var presentFieldTokens = new List<string>();
                    var absentFieldTokens = new List<string>();
                    void DescribeFieldToken(string flag, string label)
                    {
                        (File.Exists(Path.Combine(d.BaseDir, flag))
                            ? presentFieldTokens : absentFieldTokens).Add("`" + flag + "` " + label);
                    }
                    DescribeFieldToken(PcPaths.FitRecutOnlyFlag,
                        "checked-only fit recut; upstream publish must leave the axis untouched");
                    DescribeFieldToken(PcPaths.SelectiveApplyOnlyFlag,
                        "apply this run's client XML edits selectively after recut (the model exists only in AutoCAD)");
                    DescribeFieldToken(PcPaths.ViewInitFromXmlOnlyFlag,
                        "selected-only first-open XML→view-state copy from the existing XML; no normal status overwrite");
                    string tokens = (presentFieldTokens.Count == 0 ? "`(none present)`"
                        : string.Join("<br>", presentFieldTokens))
                        + "<br>" + string.Join("<br>", absentFieldTokens);
                    parentNode.Children.Add(new PcTreeNode
                    {
                        Text = "Opt-in field tokens: " + tokens,
                        Level = 1
                    });
                }
                // The forced target is flagged "(not a default SSM output)" when the SSM default
                // outputs are missing or none of them has that name, ignoring case.
                var forcedTarget = d.Subset?.FileGroupForcedPdfTarget?.Trim();
                if (!string.IsNullOrWhiteSpace(forcedTarget))
                    parentNode.Children.Add(new PcTreeNode
                    {
                        Text = "Forced group PDF: plan fails unless `" + d.FileName
                             + "` supports target `" + forcedTarget + "`"
                             + (d.SsmDefaultOutputDir?.Any(o => string.Equals(
                                 o.Name, forcedTarget, StringComparison.OrdinalIgnoreCase)) == true
                                 ? "" : " (not a default SSM output)"),
                        Level = 1
                    });
                // Branch glyphs are added last, after the image rewrite, so the Replace calls
                // above still match the original text. Every row of this discipline except its
                // last gets "├─ ", and the last gets "└─ ".
                int lastLevel1 = parentNode.Children.Count - 1;
                for (int i = level1StartIndex; i < lastLevel1; i++)
                    parentNode.Children[i].Text = "├─ " + parentNode.Children[i].Text;
                if (parentNode.Children.Count > level1StartIndex)
                    parentNode.Children[lastLevel1].Text = "└─ " + parentNode.Children[lastLevel1].Text;
            }

            root.Children.Add(parentNode);
        }

        // Warnings about missing drivers are appended as level-0 rows after all groups, outside
        // any group.
        def.DiagnoseMissingDrivers().ForEach(w => root.Children.Add(new PcTreeNode
        {
            Text = "⛐ " + w + "  (never mirrored — AOK would [not found])",
            Level = 0
        }));
        return root;
    }
}
