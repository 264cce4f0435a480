/*
 * Works out which sheets receive the paper-space elements picked on a control sheet, and what each
 * sheet must do to keep its copies in step. A SheetElection holds a record's sheet exclusions,
 * cover inclusion and flags. Scope, dialog ticks and sibling answers change it, and it is stored
 * as a pipe-delimited string. PaperSpaceElementsPolicy creates the election on a record when it is
 * first needed and asks it whether a layout receives. Picked elements and their copies are matched
 * by id and compared by graphics fingerprint: PlanCarry decides what is carried into a file, and
 * PlanSheet decides what one sheet adds, redraws or removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace JalraTix.Tool
{
    // Which sheets a Paper-Space-Elements pick lands on.
    internal sealed class SheetElection
    {
        /// <summary>
        /// Sheet ids that receive nothing; matched with the set's default comparer, so case counts.
        /// Across and a cover layout bypass this set.
        /// </summary>
        public readonly HashSet<string> ExcludedSheetIds = new HashSet<string>();
        /// <summary>
        /// While Exists is false no election has been made, and Receives lets every layout through,
        /// the cover included.
        /// </summary>
        public bool CoverIncluded; public bool Exists;
        public bool Across; // picked graphics on every sheet, current AND future

        // Whether a layout holding these sheets receives the record.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Receives(IEnumerable<string> sheetIds, bool isCover)
        {
            // The checks run in a set order: no election, then cover, then Across, then
            // exclusions. A cover layout is therefore decided by CoverIncluded alone, even when
            // Across is set.
            if (!Exists) return true;
            if (isCover) return CoverIncluded;
            if (Across) return true;
            // A layout holding several sheets is refused if any one of them is excluded. A null or
            // empty id list is never refused.
            foreach (var id in sheetIds ?? new string[0])
                if (id != null && ExcludedSheetIds.Contains(id)) return false;
            return true;
        }

        // With no election at all every sheet receives; the cover only when
        // the caller says an unelected cover does.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ReceivesOrDefault(
            SheetElection election, IEnumerable<string> sheetIds,
            bool isCover, bool unelectedCoverGets)
        {
            // LayoutReceives passes true for unelectedCoverGets, so through that path a record
            // with no election reaches the cover too.
            return election == null
                ? (!isCover || unelectedCoverGets)
                : election.Receives(sheetIds, isCover);
        }

        /// <summary>
        /// Before any election exists the cover is forced in, whatever includeCover says.
        /// Exclusions and Exists are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyScope(bool includeCover)
        {
            CoverIncluded = includeCover || !Exists; Across = false;
        }

        // The rows the dialog ticked. Sheets the dialog does not list keep
        // their standing only when asked to.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyTicks(
            IReadOnlyList<(IReadOnlyList<string> SheetIds, bool IsCover, bool IsTicked)> rows,
            bool keepSheetsNotListed = false)
        {
            // A null list is treated like an empty one.
            if (rows == null || rows.Count == 0)
            {
                // No rows: every sheet holds the record until the user refines it.
                ExcludedSheetIds.Clear();
                CoverIncluded = true;
            }
            else
            {
                // A sheet can appear in several rows; ticking it in any one of them keeps it. For
                // example, rows {A,B} ticked and {B} unticked leave neither A nor B excluded.
                var listedIds = new HashSet<string>();
                var tickedIds = new HashSet<string>();
                bool coverListed = false, coverTicked = false;
                foreach (var (sheetIds, isCover, isTicked) in rows)
                {
                    if (isCover)
                    {
                        coverListed = true;
                        if (isTicked) coverTicked = true;
                        continue;
                    }
                    if (sheetIds == null) continue;
                    foreach (var id in sheetIds)
                    {
                        if (id == null) continue;
                        listedIds.Add(id);
                        if (isTicked) tickedIds.Add(id);
                    }
                }

                // Without keepSheetsNotListed the old exclusions are wiped first, so a sheet the
                // dialog does not list ends up receiving.
                if (!keepSheetsNotListed) ExcludedSheetIds.Clear();
                foreach (var id in listedIds)
                    if (tickedIds.Contains(id)) ExcludedSheetIds.Remove(id);
                    else ExcludedSheetIds.Add(id);

                // If the cover row is missing and unlisted sheets are not kept, coverTicked is
                // still false, so the cover is dropped.
                if (coverListed || !keepSheetsNotListed) CoverIncluded = coverTicked;
                Across = false;
            }
            Exists = true;
        }

        // What another dialog answered for its own sheets is joined into this
        // election: the sheets left unticked there are excluded here too.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MergeSiblings(IEnumerable<string> sheetsTheSiblingsAnswerFor, IEnumerable<string> untickedThere)
        {
            // Only sheets the sibling dialog answered for can be excluded here. An unticked id
            // outside that set is ignored, and no existing exclusion is ever lifted.
            var answered = new HashSet<string>();
            foreach (var id in sheetsTheSiblingsAnswerFor ?? new string[0])
                if (id != null) answered.Add(id);
            if (answered.Count == 0) return;

            // The first merge into an empty election includes the cover, matching what Receives
            // allowed before Exists became true.
            if (!Exists)
            {
                CoverIncluded = true;
                Exists = true;
            }
            foreach (var id in untickedThere ?? new string[0])
                if (id != null && answered.Contains(id))
                    ExcludedSheetIds.Add(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SheetElection Clone()
        {
            // The exclusion set is a new one, so changing the clone leaves the original untouched.
            var copy = new SheetElection
            {
                CoverIncluded = CoverIncluded,
                Exists = Exists,
                Across = Across
            };
            copy.ExcludedSheetIds.UnionWith(ExcludedSheetIds);
            return copy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Serialize()
        {
            // The layout is cover|across|exists|ids. For example, cover on, across off, exists on,
            // with S1 and S2 excluded, gives "1|0|1|S1,S2". The id order follows the hash set, so
            // it can differ between runs.
            var sb = new StringBuilder();
            sb.Append(CoverIncluded ? "1" : "0").Append('|')
              .Append(Across ? "1" : "0").Append('|')
              .Append(Exists ? "1" : "0").Append('|')
              .Append(string.Join(",", ExcludedSheetIds));
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SheetElection Parse(string stored)
        {
            if (string.IsNullOrWhiteSpace(stored)) return null;
            // The split stops at four parts, so any '|' after the third one stays in the id list.
            var parts = stored.Split(new[] { '|' }, 4);
            // Text that is blank or has fewer than four fields gives null rather than an election.
            // Callers treat null as no election, so every non-cover sheet receives.
            if (parts.Length < 4) return null;

            var election = new SheetElection
            {
                CoverIncluded = parts[0].Trim() == "1",
                Across = parts[1].Trim() == "1",
                Exists = parts[2].Trim() == "1"
            };
            // Blank ids are dropped and the rest are trimmed.
            election.ExcludedSheetIds.UnionWith(parts[3].Split(',')
                .Where(s => !string.IsNullOrWhiteSpace(s))
                .Select(s => s.Trim()));
            return election;
        }
    }

    // A picked element on the control sheet, with the fingerprint of its graphics.
    internal readonly struct PaperElementSourceState
    {
        /// <summary>
        /// Matched against PaperElementCopyState.ElementId and the keys of the carried
        /// fingerprints.
        /// </summary>
        public readonly string Id;
        /// <summary>
        /// Compared ordinally, so any change of text or case counts as changed graphics.
        /// </summary>
        public readonly string Fingerprint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PaperElementSourceState(string id, string fingerprint)
        {
            Id = id;
            Fingerprint = fingerprint;
        }
    }

    // A copy of a picked element standing on one sheet.
    internal readonly struct PaperElementCopyState
    {
        /// <summary>
        /// Identifies the copy itself; plans list copies for redraw or removal by this key.
        /// </summary>
        public readonly string Key;
        /// <summary>
        /// The Id of the picked element this copy came from. A null value marks the copy for
        /// removal.
        /// </summary>
        public readonly string ElementId;
        public readonly string Fingerprint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PaperElementCopyState(string key, string elementId, string fingerprint)
        {
            Key = key;
            ElementId = elementId;
            Fingerprint = fingerprint;
        }
    }

    // What one sheet needs done to its copies.
    internal sealed class PaperElementsSheetPlan
    {
        /// <summary>
        /// Sheets whose plan reports Any as false need no work.
        /// </summary>
        public readonly List<string> AddElementIds = new List<string>();
        public readonly List<string> RedrawCopyKeys = new List<string>();
        public readonly List<string> RemoveCopyKeys = new List<string>();

        public bool Any
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AddElementIds.Count > 0 || RedrawCopyKeys.Count > 0 || RemoveCopyKeys.Count > 0; }
        }
    }

    internal static class PaperSpaceElementsPolicy
    {
        /// <summary>
        /// Applied to each axis on its own: an offset strictly below it counts as zero.
        /// </summary>
        internal const double HandMoveTolerance = 0.0005;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SheetReceives(PaperSpaceElementsRecord record, string sheetId, bool isCover)
            => LayoutReceives(record, new[] { sheetId }, isCover);

        /// <summary>
        /// A null record receives nowhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LayoutReceives(PaperSpaceElementsRecord record, IEnumerable<string> sheetIds, bool isCover)
            => record != null && SheetElection.ReceivesOrDefault(record.Election, sheetIds, isCover, true);

        // Which elements are carried into the file again (new, changed, or no
        // longer standing there), and which carried ones are dropped because
        // the control no longer holds them.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (List<string>, List<string>) PlanCarry(
            IReadOnlyList<PaperElementSourceState> control,
            IReadOnlyDictionary<string, string> carriedFingerprints,
            ICollection<string> standingInFile)
        {
            // Example: the control holds A and B, the file holds A with the same fingerprint, and
            // the carried set also holds C. Then B is carried and C is dropped.
            var carry = new List<string>();
            var drop = new List<string>();
            var inControl = new HashSet<string>();

            foreach (var source in control ?? new PaperElementSourceState[0])
            {
                if (source.Id == null) continue;
                inControl.Add(source.Id);
                // A null standingInFile counts as nothing standing, so every control element is
                // carried.
                bool standing = standingInFile != null && standingInFile.Contains(source.Id);
                string carried = null;
                if (!standing || carriedFingerprints == null
                    || !carriedFingerprints.TryGetValue(source.Id, out carried)
                    || !string.Equals(carried, source.Fingerprint, StringComparison.Ordinal))
                    carry.Add(source.Id);
            }

            // A null standingInFile here lets every carried id that is missing from the control be
            // dropped.
            if (carriedFingerprints != null)
                foreach (var id in carriedFingerprints.Keys)
                    if (!inControl.Contains(id) && (standingInFile == null || standingInFile.Contains(id)))
                        drop.Add(id);

            return (carry, drop);
        }

        // Several disciplines sharing one legend is worth a warning once,
        // until the user has accepted it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SameLegendWarningDue(int disciplines, bool controlHoldsLegend, bool acceptedBefore)
            => disciplines > 1 && controlHoldsLegend && !acceptedBefore;

        /// <summary>
        /// The acceptance sticks once it is given. A yes counts only when the warning was actually
        /// due; with a single discipline it changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SameLegendAcceptedAfter(int disciplines, bool controlHoldsLegend, bool acceptedBefore, bool answeredYesNow)
            => acceptedBefore || (SameLegendWarningDue(disciplines, controlHoldsLegend, acceptedBefore) && answeredYesNow);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MergeSiblingElections(PaperSpaceElementsRecord record,
            IEnumerable<string> sheetsTheSiblingsAnswerFor, IEnumerable<string> untickedThere)
        {
            if (record == null) return;
            // A newly created election has Exists false until MergeSiblings finds answered sheets.
            if (record.Election == null) record.Election = new SheetElection();
            record.Election.MergeSiblings(sheetsTheSiblingsAnswerFor, untickedThere);
        }

        // Where a run takes its elements from: the file's own set first, then,
        // for a file never built, its discipline's set, then the control's.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RunCarrySource PlanRunCarry(bool fileHoldsOwn, bool neverBuilt, bool disciplineHasOwn, bool controlHoldsSet)
        {
            // A file that has been built but holds no set of its own gets nothing; it never falls
            // back to the discipline or control set.
            if (fileHoldsOwn) return RunCarrySource.OwnStands;
            if (!neverBuilt) return RunCarrySource.Nothing;
            if (disciplineHasOwn) return RunCarrySource.FromDiscipline;
            if (controlHoldsSet) return RunCarrySource.FromControl;
            return RunCarrySource.Nothing;
        }

        // Whether an entity the user picked may become a paper-space element.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PaperPickVerdict JudgePick(bool onTemplate, bool isViewport, string role, string layer,
            bool isBlockReference, bool isXref, string blockName,
            ICollection<string> guideLayers, ICollection<string> addOnBlockNames,
            string sourceRole, string copyRole)
        {
            // The first matching check wins. A viewport on a guide layer reports Viewport, and a
            // reference to an external file reports Xref before any block-name test.
            if (!onTemplate) return PaperPickVerdict.NotOnTemplate;
            if (isViewport) return PaperPickVerdict.Viewport;
            // The copy role is tested before the source role, so if both role names were equal a
            // match would read as OwnCopy. An empty role skips both tests.
            if (!string.IsNullOrEmpty(role) && string.Equals(role, copyRole, StringComparison.OrdinalIgnoreCase))
                return PaperPickVerdict.OwnCopy;
            if (!string.IsNullOrEmpty(role) && string.Equals(role, sourceRole, StringComparison.OrdinalIgnoreCase))
                return PaperPickVerdict.AlreadyPicked;
            if (guideLayers != null && layer != null
                && guideLayers.Any(l => string.Equals(l, layer, StringComparison.OrdinalIgnoreCase)))
                return PaperPickVerdict.GuideLayer;
            if (isXref) return PaperPickVerdict.Xref;
            if (isBlockReference && addOnBlockNames != null && blockName != null
                && addOnBlockNames.Any(n => string.Equals(n, blockName, StringComparison.OrdinalIgnoreCase)))
                return PaperPickVerdict.AddOnBlock;
            return PaperPickVerdict.Accept;
        }

        // New elements are added, changed ones redrawn, and copies whose
        // element is gone, or on a sheet that no longer receives, removed.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PaperElementsSheetPlan PlanSheet(bool receives,
            IReadOnlyList<PaperElementSourceState> sources, IReadOnlyList<PaperElementCopyState> copies)
        {
            var plan = new PaperElementsSheetPlan();
            // Null inputs are treated as empty lists, so the plan can hold removals only or
            // nothing at all.
            copies = copies ?? new PaperElementCopyState[0];
            sources = sources ?? new PaperElementSourceState[0];

            if (!receives)
            {
                // A sheet that does not receive loses every copy, including copies whose element
                // id is null.
                plan.RemoveCopyKeys.AddRange(copies.Select(c => c.Key));
                return plan;
            }

            // Element ids are matched ordinally. If several copies share an element id, the last
            // one listed is kept here and its fingerprint is compared.
            var copyByElement = new Dictionary<string, PaperElementCopyState>();
            foreach (var copy in copies)
                if (copy.ElementId != null)
                    copyByElement[copy.ElementId] = copy;

            var sourceIds = new HashSet<string>();
            foreach (var source in sources)
            {
                if (source.Id == null) continue;
                sourceIds.Add(source.Id);
                if (!copyByElement.TryGetValue(source.Id, out var copy))
                    plan.AddElementIds.Add(source.Id);
                else if (!string.Equals(copy.Fingerprint, source.Fingerprint, StringComparison.Ordinal))
                    plan.RedrawCopyKeys.Add(copy.Key);
            }

            // A copy is removed when its element id is null or its element is no longer a source.
            foreach (var copy in copies)
                if (copy.ElementId == null || !sourceIds.Contains(copy.ElementId))
                    plan.RemoveCopyKeys.Add(copy.Key);

            return plan;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PaperSpaceElementEntry> ApplyPick(PaperSpaceElementsRecord record,
            PaperElementsPress press, IReadOnlyList<PaperSpaceElementEntry> picked)
        {
            // A null record or record.Entries starts from an empty list.
            picked = picked ?? new PaperSpaceElementEntry[0];
            var existing = record?.Entries ?? new List<PaperSpaceElementEntry>();
            var result = new List<PaperSpaceElementEntry>();

            // Replace keeps only the picked entries, in the order picked and without removing
            // duplicates.
            if (press == PaperElementsPress.Replace)
            {
                result.AddRange(picked);
            }
            else
            {
                // Remove keeps each old entry whose Id, ignoring case, matches no picked entry.
                // Add keeps every old entry.
                foreach (var old in existing)
                    if (press != PaperElementsPress.Remove || !picked.Any(p => SameEntity(p, old)))
                        result.Add(old);

                // Each picked entry is checked against the growing result, so repeats within the
                // pick are added only once. For example, old [A], picked [a, B, B] gives [A, B].
                if (press == PaperElementsPress.Add)
                    foreach (var p in picked)
                        if (!result.Any(e => SameEntity(e, p)))
                            result.Add(p);
            }

            // The record gets the new list rather than an edited copy of its old one. The list is
            // returned even when record is null.
            if (record != null) record.Entries = result;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool SameEntity(PaperSpaceElementEntry a, PaperSpaceElementEntry b)
        {
            // A null entry never matches, so under Remove it is never taken out.
            if (a == null || b == null) return false;
            return string.Equals(a.Id, b.Id, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyScopeBeforeBuild(PaperSpaceElementsRecord record, bool includeCover)
        {
            if (record == null) return;
            // The election is created when first needed; ApplyScope then includes the cover,
            // because the new election has Exists false.
            if (record.Election == null) record.Election = new SheetElection();
            record.Election.ApplyScope(includeCover);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyElection(PaperSpaceElementsRecord record,
            IReadOnlyList<(IReadOnlyList<string>, bool, bool)> rows, bool keepSheetsNotListed = false)
        {
            // A null record is ignored; nothing is created or stored.
            if (record == null) return;
            if (record.Election == null) record.Election = new SheetElection();
            record.Election.ApplyTicks(rows, keepSheetsNotListed);
        }

        // How far the user moved a placed copy by hand; moves within the
        // tolerance count as none.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (double, double) HandMove(double placedX, double placedY, double nowX, double nowY)
        {
            // Example: placed at (10, 5) and now at (10.0003, 5.002) gives (0, 0.002). An offset
            // of exactly 0.0005 is kept, because the test is strict.
            double dx = nowX - placedX;
            double dy = nowY - placedY;
            if (Math.Abs(dx) < HandMoveTolerance) dx = 0.0;
            if (Math.Abs(dy) < HandMoveTolerance) dy = 0.0;
            return (dx, dy);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PaperElementsPress PressFromKeyword(string keyword)
        {
            // The keyword is trimmed and compared ignoring case. Null, empty or unknown keywords
            // all mean Add.
            switch ((keyword ?? "").Trim().ToUpperInvariant())
            {
                case "REPLACE": return PaperElementsPress.Replace;
                case "REMOVE": return PaperElementsPress.Remove;
                default: return PaperElementsPress.Add;
            }
        }

        /// <summary>
        /// The numbers are given explicitly, so the stored values stay the same if the members are
        /// reordered.
        /// </summary>
        internal enum RunCarrySource
        {
            Nothing = 0,
            OwnStands = 1,
            FromDiscipline = 2,
            FromControl = 3,
        }
    }
}
