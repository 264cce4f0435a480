using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DBTransaction = Autodesk.AutoCAD.DatabaseServices.Transaction;
using System;
using System.Collections.Generic;

namespace JalraTix.Tool
{
    /// <summary>
    /// v1.3 — Adoption scanner. Walks a layout looking for the canonical sheet
    /// elements (title block, north arrow, scale bar, sheet-attribute block) and
    /// reports the paper-space position of each one it finds.
    ///
    /// Detection heuristics (NO user pick — automatic):
    ///   - Title block: an Insert whose block name contains `TITLE`, starts with
    ///     `TB_` or is exactly `TB`.
    ///   - North arrow: Insert whose block name contains `NARROW` / `NORTHARROW` /
    ///     `COMPASS`, or is exactly `NA` / `ARROWN`.
    ///   - Scale bar: Insert whose block name contains `SCALE` (viewport-monitor
    ///     names excluded) or is exactly `SCBR`.
    ///   - Sheet attribute block: an Insert with any of the sheet attribute tags
    ///     (SHEET#, SHEETNO, SHEET_NUMBER, etc.) — captured pre-existing so
    ///     Inspector / Finalize keep working.
    /// </summary>
    internal static partial class AdoptionScanner
    {
        /// <summary>
        /// Sheet attribute tags we consider authoritative across projects.
        /// </summary>
        private static readonly string[] SheetAttributeTags =
        {
            "SHEET#", "SHEETNO", "SHEET_NUMBER", "SHEETTITLE", "SHEET_TITLE", "SHEETNUMBER"
        };

        /// <summary>
        /// Anchor = the user's reference viewport (typically <c>P1V1</c>) plus its
        /// center + dimensions + scale + twist angle + plus the surrounding layout
        /// context. All propagator delta math computes against this.
        /// </summary>
        internal sealed class AnchorState
        {
            public string LayoutName { get; init; } = "";
            public ObjectId LayoutId { get; init; }
            public ObjectId ViewportId { get; init; }
            public string ViewportLayer { get; init; } = "";
            public Point3d PaperCenter { get; init; }
            public double PaperWidth { get; init; }
            public double PaperHeight { get; init; }
            public Point2d ViewCenter { get; init; }
            public double ViewHeight { get; init; }
            public double TwistAngle { get; init; }
            /// <summary>
            /// Holds the denominator resolved by Scale1V1DrawingScale, not a raw read of the
            /// viewport property.
            /// </summary>
            public double CustomScale { get; init; }
            /// <summary>How the anchor was found; "None" when it was not.</summary>
            public string Source { get; init; } = "None";
            public string RawUnitString { get; init; }
        }

        /// <summary>
        /// A detected element with its paper-space position.
        /// </summary>
        internal sealed class Detected
        {
            /// <summary>
            /// Shared sentinel for "not found". The DetectedElements fields start as this instance
            /// and the detection passes test emptiness by comparing against it, so a fresh Detected
            /// with Found = false would not count as empty.
            /// </summary>
            public static readonly Detected None = new() { Found = false };
            public bool Found { get; init; }
            public ObjectId EntityId { get; init; }
            public string BlockName { get; init; } = "";
            public Point3d PaperPosition { get; init; }
            public string Reason { get; init; } = "";
            public bool Editable { get; init; }
            public string DisplayName { get; init; } = "";
            public string DetectedFrom { get; init; }
        }

        internal sealed class DetectedElements
        {
            public Detected TitleBlock { get; set; } = Detected.None;
            public Detected NorthArrow { get; set; } = Detected.None;
            public Detected ScaleBar { get; set; } = Detected.None;
            public Detected AttributeBlock { get; set; } = Detected.None;
            public Detected Alignment { get; set; } = Detected.None;
            public Detected Profile { get; set; } = Detected.None;
            public Detected PlanViewport { get; set; } = Detected.None;
            public Detected ProfileViewport { get; set; } = Detected.None;
        }

        /// <summary>
        /// Describes one viewport (by paper center + scale + dimensions) for a slot.
        /// </summary>
        internal sealed class AdditionalVpInfo
        {
            public ObjectId ViewportId { get; init; }
            /// <summary>
            /// Raw viewport CustomScale, unvalidated; zero or negative values are kept here and
            /// only excluded in IsAnchorScale.
            /// </summary>
            public double   ScaleDenom { get; init; } = 0;
            public double   PaperCenterX { get; init; }
            public double   PaperCenterY { get; init; }
            public double   PaperWidth { get; init; }
            public double   PaperHeight { get; init; }
            public bool     OnAnchorLayer { get; init; }
            /// <summary>
            /// True when ScaleDenom is positive and within 5% of the anchor scale.
            /// </summary>
            public bool     IsAnchorScale { get; init; }
        }

        /// <summary>
        /// One matched sub-sheet candidate after a layout scan.
        /// </summary>
        internal sealed class LayoutMatchResult
        {
            public string LayoutName { get; init; } = "";
            public ObjectId LayoutId { get; init; }
            public bool Matched { get; init; }
            public string? SkipReason { get; init; }
            /// <summary>
            /// Left ObjectId.Null by the scan; settable so a later step can assign the chosen
            /// viewport.
            /// </summary>
            public ObjectId ViewportId { get; set; }
            public string SuggestedSheetNumber { get; init; } = "";
            public int SlotIndex { get; init; }
            public string SlotLetter { get; init; } = "";
            public List<AdditionalVpInfo> AdditionalViewports { get; init; } = new();
            public MatchStatus Status { get; init; }
        }

        // --- Viewport anchor capture ---

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static AnchorState? CaptureAnchor(DBTransaction tr, Viewport vp, ObjectId layoutId, string layoutName)
        {
            // Twist angle → ucs angle to view direction.
            double twist = vp.TwistAngle;
            // v1.3.0 check 1.5 — resolve the actual drawing-scale denominator
            // from CustomScale; reject null/invalid scales that would propagate
            // into every delta / allocation / slot placement. AutoCAD's
            // ViewportScale enum collapses to CustomScale for both presets and
            // custom scales, so we read the authoritative custom factor.
            var scaleResult = Scale1V1DrawingScale.Resolve(vp, layoutName, "adopt: anchor capture", configWarn: false);
            // A scale that cannot be resolved yields no anchor at all, so callers must handle null
            // before any delta math.
            if (!scaleResult.IsOk)
                return null;
            // IsOk is taken to guarantee a value here.
            double customScale = scaleResult.ScaleDenominator!.Value;
            var center = vp.CenterPoint;
            double pw = vp.Width, ph = vp.Height;
            // A zero or negative paper size also rejects the anchor; this runs after the scale
            // check, so either failure returns null.
            if (pw <= 0 || ph <= 0) return null;

            // Read viewport layer name via the viewport's layer.
            string vpLayer = ReadEntityLayerNameHeadless(tr, vp.ObjectId);

            return new AnchorState
            {
                LayoutName = layoutName,
                LayoutId = layoutId,
                ViewportId = vp.ObjectId,
                ViewportLayer = vpLayer,
                PaperCenter = new Point3d(center.X, center.Y, 0),
                PaperWidth = pw,
                PaperHeight = ph,
                ViewCenter = vp.ViewCenter,
                ViewHeight = vp.ViewHeight,
                TwistAngle = twist,
                CustomScale = customScale,
            };
        }

        // --- Element detection ---

        /// <summary>
        /// v1.2.3 — element detection. Searches the given layout's BTR first; when the
        /// title block is still missing, searches the fallback layouts until one of them
        /// yields it.
        ///
        /// Each element is classified independently — so a failure to find the title
        /// block doesn't cripple north-arrow or attribute-block detection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DetectedElements DetectElements(Database db, DBTransaction tr, Layout layout,
            IEnumerable<ObjectId>? fallbackLayoutIds = null)
        {
            var result = new DetectedElements();

            // --- Strategy 1: Active / specified layout's BTR ---
            PopulateElementsFromLayout(db, tr, layout, result);
            // The attribute block is not part of this test, so a missing one never triggers the
            // fallback search.
            if (AllElementsFound(result)) return result;

            // --- Strategy 2: If title block missing, search the fallback layouts
            // that are NOT this layout.
            if (result.TitleBlock == Detected.None)
            {
                if (fallbackLayoutIds != null)
                {
                    foreach (var lid in fallbackLayoutIds)
                    {
                        // The primary layout was already scanned in the first pass.
                        if (lid == layout.ObjectId) continue;
                        var fl = tr.GetObject(lid, OpenMode.ForRead) as Layout;
                        if (fl == null) continue;
                        PopulateElementsFromLayout(db, tr, fl, result);
                        // Stops at the first fallback layout that supplies a title block; later
                        // layouts are not visited even if other elements remain empty.
                        if (result.TitleBlock.Found) break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// True when title block, north arrow and scale bar have all been found.
        /// </summary>
        private static bool AllElementsFound(DetectedElements e)
            => e.TitleBlock.Found && e.NorthArrow.Found && e.ScaleBar.Found;

        /// <summary>
        /// Single-layout pass: enumerate the layout's own BTR for Inserts, classify
        /// each, and (for null fields) leave them empty for the caller's next pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PopulateElementsFromLayout(Database db, DBTransaction tr, Layout layout,
            DetectedElements result)
        {
            var btr = tr.GetObject(layout.BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;
            if (btr == null) return;

            // The first matching insert in record order wins for each element, and the four checks
            // are independent, so one insert can fill several elements at once.
            foreach (ObjectId id in btr)
            {
                if (!(tr.GetObject(id, OpenMode.ForRead) is BlockReference br)) continue;
                string name = ResolveBlockName(tr, br);
                // Inserts whose block record cannot be opened or has no name are ignored.
                if (string.IsNullOrEmpty(name)) continue;

                // Position is the insertion point in the layout's own paper-space coordinates.
                var paperPos = br.Position;

                // Title block
                if (result.TitleBlock == Detected.None)
                {
                    // All name matching is case-insensitive through invariant upper-casing.
                    string ub = name.ToUpperInvariant();
                    if (ub.Contains("TITLE") || ub.Contains("TITLEBLOCK")
                        || ub.StartsWith("TB_") || ub == "TB")
                    {
                        result.TitleBlock = new Detected
                        {
                            Found = true,
                            EntityId = id,
                            BlockName = name,
                            PaperPosition = paperPos,
                            Reason = "TITLE* match in layout BTR"
                        };
                    }
                }

                // North arrow
                if (result.NorthArrow == Detected.None && LooksLikeNorthArrow(name))
                {
                    result.NorthArrow = new Detected
                    {
                        Found = true,
                        EntityId = id,
                        BlockName = name,
                        PaperPosition = paperPos,
                        Reason = "N(ORTH)?ARROW|COMPASS match in layout BTR"
                    };
                }

                // Scale bar
                if (result.ScaleBar == Detected.None && LooksLikeScaleBar(name))
                {
                    result.ScaleBar = new Detected
                    {
                        Found = true,
                        EntityId = id,
                        BlockName = name,
                        PaperPosition = paperPos,
                        Reason = "SCALE* match in layout BTR"
                    };
                }

                // Attribute block (sheet-attribute carrier)
                if (result.AttributeBlock == Detected.None && BlockHasSheetAttribute(tr, br))
                {
                    result.AttributeBlock = new Detected
                    {
                        Found = true,
                        EntityId = id,
                        BlockName = name,
                        PaperPosition = paperPos,
                        Reason = "carries SHEET#/SHEETNO/SHEET_NUMBER attribute"
                    };
                }
            }
        }

        /// <summary>Predicate matching scale-bar block name conventions, refuting
        /// names that contain "VWPRT" / "VPSCALE" — those are viewport monitors,
        /// not scale bars, and adopting them as ScaleBar would propagate the wrong
        /// element to every slot.</summary>
        internal static bool LooksLikeScaleBar(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            string u = s.ToUpperInvariant();
            // Refute viewport-monitor blocks that contain "SCALE" in their name.
            if (u.Contains("VWPRT") || u.Contains("VPSCALE") || u.Contains("VIEWSCALE"))
                return false;
            // SCBR must match exactly; any other name needs SCALE as a substring.
            return u.Contains("SCALE") || u == "SCBR";
        }

        /// <summary>
        /// v1.2.3 — true for blocks defined in the drawing itself; external
        /// references are not treated as user-configurable template elements.</summary>
        internal static bool IsUserConfigurableTemplateBlock(DBTransaction tr, BlockReference br)
        {
            var btr = tr.GetObject(br.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            if (btr == null) return false;
            // Any block defined in this drawing qualifies; external-reference records always yield
            // false below.
            if (!btr.IsFromExternalReference)
            {
                // Only classify non-XREF blocks. XREFs are externalized full
                // drawings, not user-atomic elements.
                return true;
            }
            // XREF whose XREF file itself doesn't exist anymore? Skip.
            try { if (btr.XrefStatus == XrefStatus.FileNotFound) return false; }
            catch { /* defaults: not missing */ }
            return false;
        }

        /// <summary>Predicate matching north-arrow block name conventions.</summary>
        private static bool LooksLikeNorthArrow(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            string u = s.ToUpperInvariant();
            // NA and ARROWN must match exactly; the other names match as substrings.
            return u.Contains("NARROW") || u.Contains("NORTHARROW")
                || u.Contains("COMPASS") || u == "NA" || u == "ARROWN";
        }

        /// <summary>The entity's layer name, read in the caller's transaction; null when it is not an entity.</summary>
        private static string ReadEntityLayerNameHeadless(DBTransaction tr, ObjectId id)
            => (tr.GetObject(id, OpenMode.ForRead) as Entity)?.Layer;

        // --- Layout matching + sheet-number extraction ---

        /// <summary>
        /// Walks the database's layout dictionary directly, skipping the user-specified
        /// anchor layout, and evaluating each against the match pattern.
        /// This is the v1.2.2 path which works while <c>Document</c> is locked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<LayoutMatchResult> ScanMatchingLayouts(
            Database db, DBTransaction tr, AnchorState anchor, string? mvMode = null)
        {
            var results = new List<LayoutMatchResult>();
            var lt = (DBDictionary)tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);

            foreach (DBDictionaryEntry entry in lt)
            {
                var layoutId = entry.Value;
                // The anchor layout never appears in the results, not even as a skipped entry.
                if (layoutId == anchor.LayoutId) continue;
                var layout = tr.GetObject(layoutId, OpenMode.ForRead) as Layout;
                if (layout == null) continue;

                string? skip = null;

                // 3-stage naming-convention gate (v1.2.2):
                //   (1) default p1vN — bare named layouts cannot be sub-sheets by convention
                //   (2) mvMode prefix — v1.2.4: when restricted (Scale 1=1 case), reject
                //                        layouts whose name doesn't start with the mode
                //                        prefix. Example with mvMode="P1V":
                //                          P1V2 = matches mode (sub-sheet candidate)
                //                          P2V2 = peer project drawing (must reject)
                //                          M1V2 = peer project drawing (must reject)
                //   (3) P1V1 = parent anchor; never a sub-sheet candidate
                bool matched = MatchPattern.IsMatch(layout.LayoutName);
                // Reasons are checked in order and the first one that applies is kept. The mvMode
                // prefix is checked only for names that already pass the pattern.
                if (!matched) skip = "name doesn't match pattern";
                else if (!string.IsNullOrEmpty(mvMode) &&
                         !MatchPattern.IsSubSheet(layout.LayoutName, mvMode!))
                    skip = $"name doesn't match mvMode prefix '{mvMode}'";

                // Read for every layout, but used only when the layout is reported as matched.
                string sheetNum = ReadSheetNumberFromLayout(tr, layoutId);
                var addlVps = new List<AdditionalVpInfo>();

                // Scan viewports on this layout
                var btr = tr.GetObject(layout.BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;
                // ??= keeps an earlier naming reason; clearing matched makes the layout report as
                // unmatched.
                if (btr == null) { skip ??= "layout BTR missing"; matched = false; }
                else
                {
                    // The first entry of the layout's viewport list is the overall paper-space viewport.
                    var layoutVpIds = layout.GetViewports();
                    ObjectId overallVpId = layoutVpIds != null && layoutVpIds.Count > 0 ? layoutVpIds[0] : ObjectId.Null;
                    foreach (ObjectId entId in btr)
                    {
                        if (entId == overallVpId) continue;
                        if (!(tr.GetObject(entId, OpenMode.ForRead) is Viewport vpEnt)) continue;
                        // Zero-height viewports never become AdditionalVpInfo entries.
                        if (vpEnt.Height == 0) continue;

                        double sd = vpEnt.CustomScale;
                        var info = new AdditionalVpInfo
                        {
                            ViewportId = entId,
                            ScaleDenom = sd,
                            PaperCenterX = vpEnt.CenterPoint.X,
                            PaperCenterY = vpEnt.CenterPoint.Y,
                            PaperWidth = vpEnt.Width,
                            PaperHeight = vpEnt.Height,
                            OnAnchorLayer = string.Equals(
                                ReadEntityLayerNameHeadless(tr, vpEnt.ObjectId),
                                anchor.ViewportLayer,
                                StringComparison.OrdinalIgnoreCase),
                            IsAnchorScale = sd > 0
                                && Math.Abs(sd - anchor.CustomScale) < anchor.CustomScale * 0.05
                        };
                        addlVps.Add(info);
                    }
                }

                if (matched)
                {
                    results.Add(new LayoutMatchResult
                    {
                        LayoutName = layout.LayoutName,
                        LayoutId = layoutId,
                        Matched = true,
                        SkipReason = null,
                        ViewportId = ObjectId.Null,
                        SuggestedSheetNumber = string.IsNullOrEmpty(sheetNum)
                            ? MatchPattern.DeriveSheetNumber(layout.LayoutName)
                            : sheetNum,
                        AdditionalViewports = addlVps
                    });
                }
                else
                {
                    results.Add(new LayoutMatchResult
                    {
                        LayoutName = layout.LayoutName,
                        LayoutId = layoutId,
                        Matched = false,
                        SkipReason = skip ?? "name doesn't match pattern",
                        AdditionalViewports = addlVps
                    });
                }
            }

            return results;
        }

        // --- Shared helpers ---

        /// <summary>Marks a text string as actually being a placeholder (plain or
        /// MText form). Used to distinguish real title-block text from
        /// "where your content goes here" hints.</summary>
        private static bool IsPlaceholderValue(string s)
            => MatchPattern.ContainsPlaceholder(s)
               || MatchPattern.ContainsMTextPlaceholder(s);
        /// <summary>
        /// v1.2.3 — resolves the name of the BlockTableRecord an insert refers to,
        /// returning an empty string when the record can't be opened.</summary>
        private static string ResolveBlockName(DBTransaction tr, BlockReference br)
        {
            var btr = tr.GetObject(br.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            if (btr == null) return "";

            string name = btr.Name;
            // An empty record name returns "", which callers treat the same as an unreadable
            // record.
            if (!string.IsNullOrEmpty(name)) return name;

            return "";
        }

        /// <summary>
        /// v1.1.1 behavior — checks whether a block contains one of the canonical sheet
        /// attribute tags. Works via Insert.AttributeCollection because v1.2's
        /// BlockAttributeExtractor.IsSheetAttributeBlock (xref-template recognizer) is
        /// tuned for project-title-block detection and rejects sheet-attribute blocks.
        /// </summary>
        private static bool BlockHasSheetAttribute(DBTransaction tr, BlockReference br)
        {
            foreach (ObjectId arId in br.AttributeCollection)
            {
                if (tr.GetObject(arId, OpenMode.ForRead) is not AttributeReference ar) continue;
                // A null tag is treated as empty; trimming and upper-casing make the comparison
                // case-insensitive.
                string tag = (ar.Tag ?? "").Trim().ToUpperInvariant();
                foreach (var sheetTag in SheetAttributeTags)
                {
                    // Substring matching also accepts tags that embed a listed tag, for example
                    // SHEET#1. The list includes title tags, so a block carrying only SHEETTITLE
                    // or SHEET_TITLE still counts.
                    if (tag == sheetTag || tag.Contains(sheetTag)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads SHEET#/SHEETNO/SHEET_NUMBER from a layout's title-block insert, returning
        /// empty string when not found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ReadSheetNumberFromLayout(DBTransaction tr, ObjectId layoutId)
        {
            var layout = tr.GetObject(layoutId, OpenMode.ForRead) as Layout;
            if (layout == null) return "";
            var btr = tr.GetObject(layout.BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;
            if (btr == null) return "";
            foreach (ObjectId id in btr)
            {
                // Every insert on the layout is examined, not only one recognised as a title
                // block.
                if (!(tr.GetObject(id, OpenMode.ForRead) is BlockReference br)) continue;
                foreach (ObjectId arId in br.AttributeCollection)
                {
                    if (!(tr.GetObject(arId, OpenMode.ForRead) is AttributeReference ar)) continue;
                    string tag = (ar.Tag ?? "").Trim().ToUpperInvariant();
                    string val = (ar.TextString ?? "").Trim();
                    // A blank value is skipped so that an empty attribute does not end the search;
                    // a later insert may still supply the number.
                    if (string.IsNullOrEmpty(val)) continue;
                    // Only sheet-number tags are accepted here, and they must match exactly; title
                    // tags are never returned. The first non-empty value in record order wins.
                    if (tag == "SHEET#" || tag == "SHEETNO" || tag == "SHEET_NUMBER" || tag == "SHEETNUMBER")
                        return val;
                }
            }
            return "";
        }
    }
}
