using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Named, read-only live facts behind the support notebook's "Fix it together"
    /// section. Every value is computed from already-open state at the moment the
    /// section renders — nothing here scans the drive or opens a file.
    ///
    /// The notebook agent speaks a closed vocabulary of fact keys, never filenames or
    /// XData, so resolution happens in code.
    /// </summary>
    internal static class SupportDrawingChecks
    {
        /// <summary>
        /// Lookups here ignore case, but the switch in TryCheck compares exactly. Only the
        /// lower-case spellings resolve to a value; other casings pass IsKnownKey and then return
        /// false.
        /// </summary>
        private static readonly Dictionary<string, string> _labels = new(StringComparer.OrdinalIgnoreCase)
        {
            ["doc_open"]             = "a drawing is open",
            ["project_initialized"]  = "this drawing has an initialized SheetAgent project",
            ["north_arrow_missing"]  = "the north arrow is missing or not configured",
            ["scale_bar_missing"]    = "the scale bar is missing or not configured",
            ["alignment_drift"]      = "the alignment changed since tiles were placed",
            ["trim_lock_active"]     = "VP Matchline Trim lock is active",
            ["license_ok"]           = "your license is active",
            ["update_available"]     = "a plugin update is available",
            ["visretain_off"]        = "VISRETAIN is 0 in this drawing (changes to xref layers are not kept)",
        };

        /// <summary>True for keys that have a label.</summary>
        public static bool IsKnownKey(string key) => _labels.ContainsKey(key);

        /// <summary>Human label for a key, or the key itself when unmapped.</summary>
        public static string LabelFor(string key) => _labels.TryGetValue(key, out var v) ? v : key;

        /// <summary>
        /// Resolves one named check against live drawing/app state.
        /// Returns false (not a guess) when the fact cannot be read.
        /// </summary>
        public static bool TryCheck(string key, out bool value)
        {
            // Every false return leaves value false, so callers must test the return, not value,
            // to tell "no" from "could not read".
            value = false;
            // Keys without a label are rejected before any drawing is touched.
            if (!IsKnownKey(key)) return false;
            try
            {
                var doc = GetOpenDocument();
                switch (key)
                {
                    case "doc_open":
                        value = doc != null;
                        return true;

                    case "project_initialized":
                        // With no open drawing, ReadOpenDrawing yields the false fallback and this
                        // still reports readable. So a missing drawing reads as not initialized.
                        value = ReadOpenDrawing(
                            (db, tr) => tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) is DBDictionary nod
                                       && nod.Contains(SheetAgent.SwingCore.SheetAgentXrecordName),
                            false);
                        return true;

                    case "north_arrow_missing":
                    case "scale_bar_missing":
                        // A hidden VP legend word means the drawing never enabled
                        // this element — that is "absent", never a warning.
                        if (SupportVpLegendsNow() is { } vpd
                            && (vpd.Fix == SupportVpLegendWordsPolicy.FixAction.EnableHiddenWord
                                || vpd.Fix == SupportVpLegendWordsPolicy.FixAction.FullInitialize))
                        {
                            value = false;
                            return true;
                        }
                        // A case-insensitive substring match against the checker's warnings. No
                        // findings on record makes the fact unreadable.
                        return TryWarningContains(key == "north_arrow_missing" ? "north arrow" : "scale bar", out value);

                    case "alignment_drift":
                        return TryWarningContains("alignment changed", out value);

                    case "trim_lock_active":
                        return TryWarningContains("trim lock", out value);

                    case "visretain_off":
                        // With no open drawing the fallback is false, meaning "not off".
                        value = ReadOpenDrawing(
                            (db, tr) => !db.Visretain,
                            false);
                        return true;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and the key reads as unreadable.
                SheetAgentLogger.Error(Design.Strings.Diag_Control_CheckFailed.Replace("{0}", key).Replace("{1}", ex.Message), ex);
            }
            return false;
        }

        private static bool TryWarningContains(string needle, out bool value)
        {
            value = false;
            var w = GetLiveFindings();
            // Null means there are no findings to read. An empty list is readable and yields
            // false.
            if (w == null) return false;
            value = w.Exists(s => s.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0);
            return true;
        }

        /// <summary>
        /// The SA_checker warnings blob for the open drawing, or null when there is no
        /// blob to read. A drawing that was never validated simply has no facts on
        /// record yet.
        /// </summary>
        public static List<string> GetLiveFindings()
        {
            try
            {
                return ReadOpenDrawing(
                    (db, tr) => Init.CheckState(tr)?.WarningStrings,
                    (List<string>)null);
            }
            catch { return null; }
        }

        /// <summary>
        /// Reads the drawing's checker findings as (severity, control, why),
        /// de-duplicated per control. Several findings can share one fix, so
        /// one control is one finding, kept at its most severe pairing.
        /// </summary>
        public static List<(string Severity, string Control, string Why)> TryGetHealthWarnings()
        {
            try
            {
                var strs = ReadOpenDrawing(
                    (db, tr) => Init.CheckState(tr)?.WarningStrings,
                    (List<string>)null);
                // Null when no findings could be read, as distinct from an empty result.
                if (strs == null) return null;

                var paired = new List<(string, string, string)>();
                foreach (var s in strs)
                {
                    // pipe > 0 rejects a leading pipe. "ERROR|alignment changed" splits into ERROR
                    // and "alignment changed", while "|x" or a string with no pipe keeps the whole
                    // text as the category with severity INFO.
                    var pipe = s.IndexOf('|');
                    var severity = pipe > 0 ? s.Substring(0, pipe) : "INFO";
                    var category = pipe > 0 ? s.Substring(pipe + 1) : s;
                    var msg = SupportDocumentMeaning.KbToken(
                        SheetAgentLogger.Canonical(category), out _);
                    // A category the knowledge base does not resolve gives a null Control and is
                    // dropped below.
                    paired.Add((severity, msg?.Control, msg?.Why));
                }

                // One control is one finding, surfaced at its most severe pairing.
                static int Rank(string s) => s == "ERROR" ? 1 : s == "INFO" ? 3 : 2;
                var best = new Dictionary<string, (string, string, string)>(
                    StringComparer.OrdinalIgnoreCase);
                foreach (var p in paired)
                    if (p.Item2 != null && (!best.TryGetValue(p.Item2, out var cur) || Rank(p.Item1) < Rank(cur.Item1)))
                        best[p.Item2] = p;
                var findings = new List<(string, string, string)>(best.Values);
                // List.Sort is not stable, so findings of equal severity have no guaranteed order.
                findings.Sort((a, b) => Rank(a.Item1).CompareTo(Rank(b.Item1)));
                return findings;
            }
            catch { return null; }
        }

        // KB-resolved label for the open drawing's workflow state, or null
        // when we cannot speak its name confidently.
        public static string GetWorkflowLabel() =>
            SupportDocumentMeaning.KbToken(GetWorkflowKey(), out _)?.Control;

        // KB key for the open drawing's workflow state (sheet state flag and,
        // when set, whether it is Excel-linked). Empty = not speaking.
        public static string GetWorkflowKey()
        {
            try
            {
                return ReadOpenDrawing(
                    (db, tr) =>
                    {
                        bool isSheet = SheetAgent.SwingCore.ReadStateFlag(db);
                        bool linked   = SheetAgent.SwingCore.IsExcelLinked(db, tr);
                        // A non-sheet drawing maps to state_standard whether or not it is linked.
                        // Only sheets split into state_help (linked) and state_surface.
                        if (!isSheet) return "state_standard";
                        return linked ? "state_help" : "state_surface";
                    },
                    "");
            }
            catch { return ""; }
        }

        // Swap every pen-engine token in a KB string for its live value.
        public static string SubstituteKbTokens(string text) => SupportPenEngine.SubstituteKbTokens(text);

        // Live VP-size button label (are we big or little RIGHT NOW).
        public static string GetVpSizeButtonLabel() => SupportPenEngine.GetVpSizeButtonLabel();

        // Reads the already-open document's Database under a fresh read
        // transaction. Returns `fallback` rather than touching any file off
        // disk for a drawing that isn't open.
        private static T ReadOpenDrawing<T>(Func<Database, Transaction, T> read, T fallback)
        {
            var doc = GetOpenDocument();
            if (doc == null) return fallback;
            // Any exception from the reader becomes the fallback here, so a failed read and a
            // missing drawing look the same to callers.
            try
            {
                // The transaction is disposed without Commit and is used for reads only.
                using (var tr = doc.Database.TransactionManager.StartOpenCloseTransaction())
                {
                    return read(doc.Database, tr);
                }
            }
            catch { return fallback; }
        }

        // Workflow state of the open drawing, resolved through the knowledge base.
        private static (string Severity, string Control, string Why) ResolveWorkflow()
        {
            try
            {
                return ReadOpenDrawing(
                    (db, tr) =>
                    {
                        bool isSheet = SheetAgent.SwingCore.ReadStateFlag(db);
                        bool linked   = SheetAgent.SwingCore.IsExcelLinked(db, tr);
                        if (!isSheet)
                            return ("INFO", Design.Strings.State_Standard, null);

                        var msg = SupportDocumentMeaning.KbToken(
                            linked ? "state_help" : "state_surface", out var canon);
                        // The why text is dropped when the canonical KB entry is vacuous, leaving
                        // only the control label.
                        var why = msg.HasValue && !SupportDocumentMeaning.Vacuous(canon)
                            ? msg.Value.Why
                            : null;
                        // Falls back to the built-in state strings when the KB has no entry.
                        return ("INFO", msg?.Control ?? (linked ? Design.Strings.State_Help : Design.Strings.State_Surface), why);
                    },
                    new ValueTuple<string, string, string>("INFO", Design.Strings.State_Standard, null));
            }
            catch { return ("INFO", Design.Strings.State_Standard, null); }
        }

        // VP-legend policy of the open drawing: the checker's announced size
        // tag wins; block names are the fallback for older drawings.
        private static SupportVpLegendWordsPolicy.Drawing SupportVpLegendsNow()
        {
            try
            {
                var strs = ReadOpenDrawing(
                    (db, tr) => Init.CheckState(tr)?.WarningStrings,
                    (List<string>)null);
                string sizeTag = null;
                foreach (var s in strs ?? new List<string>())
                {
                    var pipe = s.IndexOf('|');
                    // Only INFO-level lines carry the legend policy; other severities are skipped.
                    if ((pipe > 0 ? s.Substring(0, pipe) : "INFO") != "INFO") continue;
                    var cat = pipe > 0 ? s.Substring(pipe + 1) : s;
                    // A hide line wins at once over any size tag, whether it appears before or
                    // after it.
                    if (cat.StartsWith("hide vp legend", StringComparison.OrdinalIgnoreCase))
                        return new SupportVpLegendWordsPolicy.Drawing(true, false);
                    // When both size lines appear, the later one sets the tag.
                    if (cat.StartsWith("little vp legend policy", StringComparison.OrdinalIgnoreCase))
                        sizeTag = "LittleVpLegend";
                    else if (cat.StartsWith("big vp legend policy", StringComparison.OrdinalIgnoreCase))
                        sizeTag = "BigVpLegend";
                }
                bool big, little;
                if (sizeTag != null)
                {
                    big = sizeTag == "BigVpLegend";
                    little = !big;
                }
                else
                {
                    (big, little) = ReadOpenDrawing(
                        (db, tr) =>
                        {
                            var ids = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            // An unreadable block table and a missing drawing both yield (true,
                            // true).
                            if (ids == null) return (true, true); // policy illegible
                            bool b = false, l = false;
                            foreach (ObjectId id in ids)
                            {
                                if (tr.GetObject(id, OpenMode.ForRead) is not BlockTableRecord b2
                                    || b2.XrefStatus != XrefStatus.NotAnXref)
                                    continue; // title-block xref definitions mint these names
                                // This is an ordinal prefix match, so block names must match the
                                // legend word's case exactly.
                                if (b2.Name.StartsWith(SheetAgent.SwingCore.BigVpLegendWord, StringComparison.Ordinal)) b = true;
                                if (b2.Name.StartsWith(SheetAgent.SwingCore.LittleVpLegendWord, StringComparison.Ordinal)) l = true;
                            }
                            return (b, l);
                        },
                        (true, true));
                }
                return new SupportVpLegendWordsPolicy.Drawing(big, little);
            }
            catch { return null; }
        }

        private static Document GetOpenDocument() =>
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

        private static System.Version Pad(System.Version v) =>
            new(v.Major, v.Minor, v.Build < 0 ? 0 : v.Build, v.Revision < 0 ? 0 : v.Revision);
    }
}
