/*
 * Holds members of the SheetAgentCommands partial class for datum-split rows, tile rotation and
 * twist, offline layouts and viewports, palette gate checks, health and repair commands, index
 * labels and key maps. Every method is marked NoInlining, so the JIT keeps each one as its own
 * call frame instead of folding it into its callers. The Company Standards import runs one path
 * through the code shown here. ImportStandards asks for an .xlsx workbook, starting in the folder
 * that GetInitialBrowseDirectory picks, and hands the chosen path to UserConfig.LoadFromXlsx. A
 * failed load goes to ShowFailureModal, and a good load records the path in the registry unless a
 * company-set location is in force.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Aec.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelDataReader;

using Autodesk.AutoCAD;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        /// <summary>
        /// Move a fine-tuned split row's numbering start to the next unused sheet index, tagging
        /// everything past it so its retag picks up the change. Just before the finetune's retag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DatumSplitOptimizeRow(Autodesk.AutoCAD.EditorInput.Editor ed, DatumSplitRow row)
        {
        }

        /// <summary>Read-only AnnotationScale paper-unit helper.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double DatumSplitAnnoPaperUnits(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return 0;
        }

        /// <summary>True when the persisted AnnotationScale matches the expected scale.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatumSplitAnnotationScaleIs(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, int scale)
        {
            return true;
        }

        /// <summary>Pre-build annotation-scale prep. Idempotent.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_DATUM_SCALE_PREP")]
        public static void DatumSplitScalePrep()
        {
        }

        /// <summary>Idempotent annotation-scale gate.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatumSplitEnsureAnnotationScale(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            Autodesk.AutoCAD.EditorInput.Editor ed, Autodesk.Civil.DatabaseServices.ProfileView pv, int scale)
        {
            return true;
        }

        /// <summary>Plan-viewport height for a datum-split sheet's SCALE PAIR.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double DatumSplitPlanPaperH(double coverageWidth, double uf, int planScale,
            double minPlanPaperH, double totalAvailable)
        {
            return 0;
        }

        /// <summary>Datum-split SHARED-scale placement for one sheet.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatumSplitSharedPair(double coverageMinPaperH, double totalAvailable,
            out double planPaperH, out double profilePaperH)
        {
            // C# requires both out heights to be assigned before any return, so callers can read
            // planPaperH and profilePaperH whatever the boolean result is.
            planPaperH = 0; profilePaperH = 0;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasVerticalSplitEntry(Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool DatumSplitIsFinetunable(AlignmentSplit a)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.List<(AlignmentSplit Row, Autodesk.AutoCAD.DatabaseServices.Extents3d Range, int Count)>
            DatumSplitLiveRows(Autodesk.AutoCAD.DatabaseServices.Database db,
                System.Collections.Generic.List<AlignmentSplit> entries,
                Autodesk.AutoCAD.EditorInput.Editor ed, out bool healed)
        {
            // The out flag is assigned first, so a caller always gets a defined healed value along
            // with the returned list.
            healed = false;
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.List<(ObjectId Id, string View, string P1, string Title2, double Cx, double MinX, double MaxX, Extents3d All)>
            DatumSplitViewsByGuid(Autodesk.AutoCAD.DatabaseServices.Database db,
                Autodesk.AutoCAD.DatabaseServices.Transaction tr, string guid)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DatumSplitHealEntryFromViews(AlignmentSplit a,
            System.Collections.Generic.List<(ObjectId Id, string View, string P1, string Title2, double Cx, double MinX, double MaxX, Extents3d All)> views)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static AlignmentSplit DatumSplitPickRow(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.EditorInput.Editor ed,
            System.Collections.Generic.List<(AlignmentSplit Row, Autodesk.AutoCAD.DatabaseServices.Extents3d Range, int Count)> live)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_DATUM_SPLIT_FINETUNE")]
        public static void DatumSplitFinetune()
        {
        }

        /// <summary>Datum detection by the line anchor's content (the Excel row SheetRetag writes).</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatumSplitIsDatum(AlignmentSplit a)
        {
            return true;
        }

        /// <summary>Per-sheet label-block membership straight from the manifest: sheet-size key →
        /// ordered view handles. Empty when the row has no manifest yet.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DatumSplitSheetHandles(AlignmentSplit a)
        {
            return null;
        }

        /// <summary>Total sheet count for datum & fixed rows: SheetIds length for every suffix of a
        /// datum-split chain; 1 for a standalone fixed-size shift.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int DatumSplitSheetCount(AlignmentSplit a)
        {
            return 0;
        }

        /// <summary>Handles of the profile views stacked in one scan record — for a split row this
        /// IS the row's group, with no spatial pairing guesswork.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.List<string> DatumSplitRecordHandles(SheetAgentCommands.ProfileViewScanRecord rec)
        {
            return null;
        }

        /// <summary>Same stored views: the live name can lag a retag run, so rows match by content.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatumSplitRowMatches(System.Collections.Generic.IEnumerable<string> manifestHandles,
            System.Collections.Generic.IEnumerable<string> recordHandles)
        {
            return true;
        }

        /// <summary>Is this fine-tune row's scan record STALE relative to the live chain?</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DatumSplitRowStale(AlignmentSplit a, System.Func<string, SheetAgentCommands.ProfileViewScanRecord> loadRecord)
        {
            return true;
        }

        /// <summary>Bounding union of a row's scan records: the alignment's FULL station band
        /// (datum split: every sheet; fixed: one), profile = tallest label extent.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static SheetAgentCommands.ProfileViewScanRecord DatumSplitUnionRecord(System.Collections.Generic.List<SheetAgentCommands.ProfileViewScanRecord> members)
        {
            return null;
        }

        /// <summary>One union per view membership, named after the RUN's FIRST view.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.List<SheetAgentCommands.ProfileViewScanRecord> DatumSplitCollapseRows(System.Collections.Generic.List<SheetAgentCommands.ProfileViewScanRecord> candidates)
        {
            return null;
        }

        /// <summary>One OUTLINE union per source. Carried labels last only on the back
        /// copy, so the first-seen record fixes each outline's closing geometry.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.Dictionary<string, (double aMinX, double aMaxX, double aMinY, double aMaxY)> DatumSplitCollectOutlineUnions(
            Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return null;
        }

        /// <summary>Keep only resolved views whose source overlaps SOME sheet's clip outline.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.List<SheetAgentCommands.ResolvedSplit> DatumSplitGroupResolvedBySheet(
            System.Collections.Generic.List<SheetAgentCommands.ResolvedSplit> perView,
            System.Collections.Generic.Dictionary<string, (double aMinX, double aMaxX, double aMinY, double aMaxY)> outlineUnions)
        {
            return null;
        }

        /// <summary>Station offset render: clip centroid vs page centre, in UNROTATED page frame.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Vector2d GetClipCentroidPaperOffset(Transaction tr, Viewport vp)
        {
            return new Vector2d(0, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Point2d GetPolylineCenter(Polyline pline)
        {
            return default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Point2d[] GetPolylineCorners(Polyline pline)
        {
            return null;
        }

        /// <summary>Free-mode rotation resolution: the ACTUAL outline vs the stored clip extents.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double ResolveFreeTileRotation(Polyline pline, double rawRotation)
        {
            return 0;
        }

        /// <summary>Pure decision core of <see cref="ResolveFreeTileRotation"/> for the offscreen battery.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ResolveFreeRotationCore(double rawRotation, double stampTwist,
            string liveExtentsHash, string stampExtentsHash)
        {
            return 0;
        }

        /// <summary>Win-north rotation of a tile (radians).</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetTileRotation(Polyline pline, bool isFreeMode = false)
        {
            return 0;
        }

        /// <summary>Tile rotation with path/align stamp correction (see body).</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ResolveTileRotationFromStamp(Autodesk.AutoCAD.DatabaseServices.Polyline pline, bool isPathOrAlign)
        {
            return 0;
        }

        /// <summary>The single universal tile-twist rule.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ResolveTileTwistUniversal(Autodesk.AutoCAD.DatabaseServices.Polyline pline, bool isPathOrAlign)
        {
            return 0;
        }

        /// <summary>Re-stamp a tile and its XDATA from the tile's LIVE geometry.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestampTileFromLiveGeometry(Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr, Autodesk.AutoCAD.DatabaseServices.Polyline tile,
            double liveTwist, int scaleOverride = 0)
        {
        }

        /// <summary>Tile twist for the repair paths: path-bound prefers the stamp.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetTileTwist(Polyline tile, bool isFreeModeFallback = false)
        {
            return 0;
        }

        /// <summary>Tile local geometry size (unrotated W × unrotated H) — movement-invariant.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetTileLocalSize(Polyline tile, out double w, out double h, bool isFreeModeFallback = false)
        {
            w = 0; h = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetPolylineRotation(Polyline pline, bool isFreeMode = false)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetTileRotationForVp(Autodesk.AutoCAD.DatabaseServices.Polyline pline, bool useFreeRotation)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ResolveSingleVpTileTwist(Autodesk.AutoCAD.DatabaseServices.Polyline pline, bool isPathOrAlign, double rotation)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double TwistFromTileRotation(Autodesk.AutoCAD.DatabaseServices.Polyline pline, double rotation)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ResolveSingleVpFitRotation(Autodesk.AutoCAD.DatabaseServices.Polyline pline, bool isPathOrAlign, double rotation)
        {
            return 0;
        }

        /// <summary>Is this a FREE-mode tile? True for explicit free stamps, untagged legacy free-mode clips, AND lifecycle replacements that swallowed the legacy flag.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsFreeKindTile(Autodesk.AutoCAD.DatabaseServices.Polyline tile)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TileReadsAlongSecondEdge(Polyline tile, bool drawingIsPathOrAlign)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetRawEdge12Angle(Polyline pline, bool isFreeMode = false)
        {
            return 0.0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double NormalizeRotationForReadability(double rotationRad)
        {
            return 0;
        }

        /// <summary>A match-line's outline twist while still unplaced: derived, not stored.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double MatchlineTextRotation(double modelAngle, double viewTwist)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool StationsIncreaseRight(double tileRotationRadians)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Autodesk.Civil.DatabaseServices.Alignment ResolveTileAlignmentForTwist(
            TileInfo tile,
            System.Collections.Generic.List<TileInfo> allTileInfos,
            bool isMultiAlignment,
            System.Collections.Generic.Dictionary<int, string> tileAlignGuids,
            System.Collections.Generic.Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment> alignmentsByGuid,
            Autodesk.Civil.DatabaseServices.Alignment sharedAlignment)
        {
            return null;
        }

        /// <summary>Φ-expanded tile outline = currently placed SIZE + drift delta, repaired if a twist flip / insertion drift mangled it.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RestampTileSizeFromLive(Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            Autodesk.AutoCAD.DatabaseServices.Polyline pl,
            double frameTwist, Autodesk.AutoCAD.Geometry.Point2d centre, bool perpendicularFirst)
        {
            return true;
        }

        /// <summary>Is this tile a path-bound / alignment-bound fitted-frame stamp? Universal — catches the legacy single-survey path that leaves IsPathMode/IsAlignmentLeftStation false.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsRouteStamp(Autodesk.AutoCAD.DatabaseServices.Polyline tile,
            StandardTileInfo std)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double LiveStampTwist(Autodesk.AutoCAD.DatabaseServices.Polyline tile, StandardTileInfo std, bool alignmentBound)
        {
            return 0;
        }

        /// <summary>Would [PREVIEW]'s Φ detector treat this tile as FREE rather than PALETTE? Single source of truth.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TileUsesFreeRotation(Autodesk.AutoCAD.DatabaseServices.Polyline tile, bool isFreePattern, int perTileScale)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MeasureTileStampSize(Autodesk.AutoCAD.DatabaseServices.Polyline tile, double rotationRad,
            Autodesk.AutoCAD.Geometry.Point2d centre, out double w, out double h)
        {
            w = 0; h = 0;
        }

        /// <summary>Definition-agnostic stamped-size drift test used by both switchers.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TileStampDrifted(Autodesk.AutoCAD.DatabaseServices.Polyline pl,
            StandardTileInfo info, bool isFreePattern)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetPolylineLocalSize(Polyline pline, double rotationRad, Point2d center, out double w, out double h)
        {
            w = 0; h = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ObjectId GetLayoutIdFromDb(Database db, Transaction tr, string layoutName)
        {
            return ObjectId.Null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ObjectId GetOrCreateLayoutId_Safe(Database db, string layoutName)
        {
            return ObjectId.Null;
        }

        /// <summary>Append an UNROTATED PAPER-SPACE viewport to a layout that [NEW]'s offline
        /// manager could not have created (e.g. a sheet-set template writable only after
        /// promotion): sheet-sized, inside the page margin, view centred on fallback x/y.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AppendOfflinePaperViewport(Database db, Transaction tr, BlockTableRecord psBtr,
            BlockTableRecord templatePsBtr, double fallbackW, double fallbackH,
            double fallbackCx, double fallbackCy, Autodesk.AutoCAD.EditorInput.Editor ed, string layoutName)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CleanupDefaultLayouts(Database db, System.Collections.Generic.List<string> builtLayouts)
        {
        }

        /// <summary>Turn <c>VPLAYEROVERRIDES = ON</c> on every viewport of the offline sheets.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TurnOnOfflineViewports(Database db, System.Collections.Generic.IEnumerable<string> layoutNames)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string FindExistingXrefByPath(Database db, Transaction tr, string path)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetUniqueXrefName(Database db, Transaction tr, string path)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string SanitizeSymbolName(string name)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Make4CharCode(string input)
        {
            return null;
        }

        // =====================================================================
        // GATE CHECKS — each returns (allowed, blockReason) for the palette lock.
        // =====================================================================
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool allowed, string reason) CanRunPreview(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return (true, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool allowed, string reason) CanRunBuild(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return (true, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool allowed, string reason) CanRunUpdate(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return (true, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ProjectStatus ReadProjectStatusCore(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_HEALTH_PANEL")]
        public static void ToggleHealthPanel()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_HEALTH_CHECK")]
        public static void HealthCheck()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_REPAIR")]
        public static void Repair()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ClassifyDrift(double maxDrift, bool failed)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double ExpectedVpTwist(double tileRotation)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double TwistDriftedDeg(double expectedTwist, double vpTwist)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool, System.Collections.Generic.List<string>, double, double, double) ValidateStationContinuity(
            System.Collections.Generic.List<StandardTileInfo> tilesForAlignment)
        {
            return default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_IMPORT_STANDARDS")]
        public static void ImportStandards()
        {
            // MdiActiveDocument is null when no drawing is active, and the command then ends
            // without any prompt or message, because the Editor needed for output comes from the
            // document.
            var doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            var ed = doc.Editor;
            // A company-set location does not block the import: the at-press notice is printed
            // first, and the user is still asked for a workbook.
            if (CompanyStandardsLocation.InForce)
                ed.WriteMessage("\n" + CompanyStandardsLocationPolicy.ManualImportAtPressMessage + "\n");

            // The prompt accepts only .xlsx workbooks and opens in the folder chosen by
            // GetInitialBrowseDirectory. PreferCommandLine asks AutoCAD to take the file name on
            // the command line instead of from the dialog.
            var res = ed.GetFileNameForOpen(new PromptOpenFileOptions("\nCompany Standards workbook: ")
            {
                Filter = "Excel workbook (*.xlsx)|*.xlsx",
                InitialDirectory = GetInitialBrowseDirectory(doc.Database),
                PreferCommandLine = true,
            });
            // A cancelled or otherwise non-OK prompt returns before anything is loaded or
            // recorded, so the current standards and the saved path stay as they were.
            if (res.Status != PromptStatus.OK) return;
            var path = res.StringResult;

            // LoadFromXlsx reports failure through its boolean, and the reason is read afterwards
            // from UserConfig.LoadError.
            if (!UserConfig.LoadFromXlsx(path))
            {
                // The method returns right after the alert, so a workbook that failed to load is
                // never passed to SavePath or NoteManualImport.
                ShowFailureModal(path, UserConfig.LoadError);
                return;
            }

            // A company-set location wins again at the next start, so a manual import is not recorded then.
            if (CompanyStandardsLocation.InForce)
            {
                // With a company location in force, the import is only noted through
                // NoteManualImport and the path is not saved. The next start then goes back to the
                // company location, as the comment above says.
                CompanyStandardsLocation.NoteManualImport();
                ed.WriteMessage("\n" + CompanyStandardsLocationPolicy.ManualImportMessage + "\n");
            }
            else
                UserConfigRegistry.SavePath(path);
            // The counts are read from UserConfig after a successful load, so they describe the
            // workbook just imported, whichever branch above ran.
            ed.WriteMessage($"\nCompany Standards loaded from {path}: {UserConfig.LayerCount} layers, {UserConfig.VariableCount} variables, {UserConfig.ProfileNames.Count} profiles.\n");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetInitialBrowseDirectory(Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            // The folder of the workbook recorded last, else the drawing's own folder, else Documents.
            var saved = UserConfigRegistry.LoadPath();
            // Taking the folder part only when a path was saved keeps a null saved path from
            // reaching GetDirectoryName. For example, a saved workbook ".../Standards/co.xlsx"
            // gives ".../Standards".
            var dir = saved != null ? System.IO.Path.GetDirectoryName(saved) : null;
            // Directory.Exists returns false for null, so a missing saved path falls through to
            // this branch just like a saved folder that no longer exists. The drawing's folder is
            // used only when the database has a non-empty Filename.
            if (!System.IO.Directory.Exists(dir) && !string.IsNullOrEmpty(db?.Filename))
                dir = System.IO.Path.GetDirectoryName(db.Filename);
            // The existence test runs again because the drawing's folder may also be gone. For
            // example, if the saved folder was deleted and the drawing sits in ".../Jobs/A", that
            // folder is returned when it exists, and otherwise the user's Documents folder is.
            return System.IO.Directory.Exists(dir) ? dir : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowFailureModal(string pickedPath, string errorMessage)
        {
            // ShowAlertDialog is modal, so the import command waits until the user closes it. The
            // text reads: a header line, the picked path, a blank line, then the error. A null
            // errorMessage joins as an empty string, so the dialog still opens with the header and
            // path.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("Company Standards were not loaded from\n" + pickedPath + "\n\n" + errorMessage);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void StampIndexLabelAnchor(Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr, Autodesk.AutoCAD.DatabaseServices.MText mt,
            double anchorX, double anchorY, double dirX, double dirY)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryReadIndexLabelAnchor(Autodesk.AutoCAD.DatabaseServices.MText mt,
            out double anchorX, out double anchorY, out double dirX, out double dirY)
        {
            // All four out values are assigned before the return, as C# requires of out
            // parameters, so callers get defined numbers whatever the boolean says.
            anchorX = 0; anchorY = 0; dirX = 0; dirY = 0;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CaptureIndexLabelOffsets(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int StyleIndexTileLabels(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            ProjectDefinition def, int overviewScale, double unitFactor, double indexTwist)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EnsurePaperSpaceForVpRebuild(Editor ed, Database db, bool layoutTabOnly = true, string logAs = null)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.HashSet<string> CaptureKeymapVpFrozenLayers(
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord psBtr,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            // The set compares with OrdinalIgnoreCase, so layer names that differ only in letter
            // case, such as "Road" and "ROAD", count as one entry when callers add or look up
            // frozen layers.
            return new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestoreKeymapVpFrozenLayers(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord psBtr,
            System.Collections.Generic.HashSet<string> frozenNames)
        {
        }

        /// <summary>True if any target viewport's stored twist no longer matches its PALETTE
        /// block-reference twist — the log then needed over the early exit read
        /// only twist DRIFT. A freeze rule switch leaves twist untouched but flips the rotation
        /// RULE, so viewports carrying the old rule's rotation still need re-fitting; checking
        /// frozen votes too would turn EVERY pure freeze refresh, which is the wrong cost).</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AnyKeymapViewportTwistStale(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            System.Collections.Generic.IEnumerable<string> layoutNames)
        {
            return true;
        }

        /// <summary>In-place twist correction for a placed NA block reference matching BOTH the
        /// palette value (keymap pair) and the FULL clone invariant (block-def snapshot pair) —
        /// so a real content change still takes the hard rebuild path, and a
        /// drifted definition refresh cannot be papered over here.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RotateKeymapNaClone(BlockReference br, double twist, Editor ed)
        {
        }

        /// <summary>The HARD path: remove every "NA — Key Map" clone on the sheet and re-clone
        /// from <paramref name="templatePsBtr"/>, which <paramref name="db"/> must illuminate first
        /// (Database.Clone drops non-model-space blocks that do not resolve in the SOURCE's
        /// block-def ∪ reference graph).</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RebuildKeymapForSheet(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            Editor ed,
            BlockTableRecord psBtr,
            BlockTableRecord templatePsBtr,
            SheetIndexEntry me,
            double kmX, double kmY, double kmW, double kmH,
            bool hasKeymap,
            List<TileInfo> tileInfos,
            double updUf)
        { 
        }

        /// <summary>UPDATE KEYMAPS — re-read the keymap VERTEX file the handshake archived,
        /// re-tag the Key/Parcel/Lot viewports, and (only when a channel key changed or keymap
        /// drift appears) rebuild the "NA — Key Map" clone.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_UPDATE_KEYMAPS")]
        public static void UpdateKeymaps()
        {
        }

        /// <summary>Host-parameterised UPDATE KEYMAPS body.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateKeymapsCore(IBuildHost host, Editor ed)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_CONFIG_KEYMAP_NA")]
        public static void ConfigKeymapNa()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RemoveExistingKeymapNaBlocks(Autodesk.AutoCAD.DatabaseServices.Transaction tr, Autodesk.AutoCAD.DatabaseServices.BlockTableRecord psBtr)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CloneKeymapNaSourcesToLayout(
            Autodesk.AutoCAD.DatabaseServices.Database db,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            Editor ed,
            BlockTableRecord targetPsBtr,
            BlockTableRecord tplPsBtr,
            string layoutName)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ApplyKeymapNaToAllLayouts(Document doc, Editor ed, Database db)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CleanupGuideEntities(Document doc, Database db, System.Collections.Generic.List<ObjectId> ids)
        {
        }
    }
}
