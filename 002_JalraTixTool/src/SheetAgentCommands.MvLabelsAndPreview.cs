/*
 * Groups the multi-viewport label, preview, GUID, tile-data and label-gap members of
 * SheetAgentCommands, and each body ends in a fixed outcome that does not depend on its arguments.
 * Query methods return null, false, true, zero or the type default. Void methods and the
 * registered AutoCAD commands make no change. Lookups such as FindVlbTemplateBlock and
 * GetAllSheetAgentTiles yield null, so a caller that chains them must check for null before
 * dereferencing. None of these bodies read or write fields, and every method carries NoInlining,
 * so the JIT keeps each one as a separate call.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using BoundaryShapeCache = System.Collections.Generic.List<(Autodesk.AutoCAD.DatabaseServices.ObjectId Id, string Name, Autodesk.AutoCAD.DatabaseServices.Extents3d? Extent)>;
using SAEntity = Autodesk.AutoCAD.DatabaseServices.Entity;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        /// <summary>
        /// Returns sheet index 0 for any ranges or tile index. An empty sheetTileRanges list, or a
        /// tile outside every range, still maps to the first sheet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int FindSheetForTile(List<(int, int)> sheetTileRanges, int tileIndex)
        {
            return 0;
        }

        /// <summary>
        /// Yields null for any index, format or mode. The return type is non-nullable string, so
        /// nullable analysis does not warn callers, and calling Length on the result throws
        /// NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetViewDesignation(int globalIndex, int localIndex, string format, string mode)
        {
            return null!;
        }

        /// <summary>
        /// Gives null whatever the designation, station mode, start and end stations or metric
        /// flag. No ordering of staStart against staEnd takes place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string BuildVlbTitleText(string designation, string stationMode, double staStart, double staEnd, bool isMetric)
        {
            return null!;
        }

        /// <summary>
        /// Leaves psBtr and the tiles unchanged for any startTile to endTile span. A null
        /// mvTilePolyBySheetId is accepted because the body never dereferences it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyMvStationTitleForSheet(Database db, Transaction tr, BlockTableRecord psBtr,
            List<TileInfo> tileInfos, int startTile, int endTile,
            Dictionary<string, ObjectId>? mvTilePolyBySheetId)
        {
        }

        /// <summary>
        /// Has the same no-change outcome as the tile-range overload, but is keyed by sheet ids.
        /// The sheetIds sequence is never enumerated, so a lazy query passed in never runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyMvStationTitleForSheetIds(Database db, Transaction tr, BlockTableRecord psBtr,
            IEnumerable<string> sheetIds,
            Dictionary<string, ObjectId>? tilePolyBySheetId,
            Dictionary<string, ObjectId>? tilePolyFallback)
        {
        }

        /// <summary>
        /// Makes no change to model-space preview labels. The vpCount, viewFormat and viewMode
        /// arguments have no effect on the outcome.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UpdatePreviewLabelsWithDesignation(Database db, Transaction tr, BlockTableRecord ms, List<TileInfo> tileInfos,
            int vpCount, string viewFormat, string viewMode)
        {
        }

        /// <summary>
        /// Returns null for every slotIndex, so callers find no VLB template block and take
        /// whatever path they use when none exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static BlockReference? FindVlbTemplateBlock(Database db, Transaction tr, int slotIndex)
        {
            return null;
        }

        /// <summary>
        /// Reports false for every slot and excepted id, so a caller asking whether a slot already
        /// owns a VLB source is told it does not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool SlotHasOwnVlbSource(BlockTableRecord tbPs, Transaction tr, int slotIdx, ObjectId except)
        {
            return false;
        }

        /// <summary>
        /// Assigns sourceSlotIdx the value 1 before returning, as C# requires for an out parameter,
        /// and returns a null list even when source is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<int> MvPlanSlotIndexesForPick(Database db, Transaction tr, BlockReference? source, out int sourceSlotIdx)
        {
            sourceSlotIdx = 1;
            return null!;
        }

        /// <summary>
        /// Adds no per-slot copies of source and prints nothing through ed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DuplicateVlbSourcePerPlanSlot(Database db, Transaction tr, Editor ed,
            BlockReference source, string blockName)
        {
        }

        /// <summary>
        /// Returns no placement for a Rect-typed live viewport. Both overloads accept null for
        /// liveVp, so a bare null literal matches both and fails with an ambiguous-call error
        /// unless the caller casts it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MvPickPlacement? MvPickedLabelPlacement(BlockReference source, MvTemplateSlot slot,
            IEnumerable<MvTemplateSlot> allSlots, double vpMinY, double labelStripH, AlignmentSlot.Rect? liveVp)
        {
            return null;
        }

        /// <summary>
        /// The Viewport overload also returns null, so the outcome does not depend on which
        /// live-viewport form is supplied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MvPickPlacement? MvPickedLabelPlacement(BlockReference source, MvTemplateSlot slot,
            IEnumerable<MvTemplateSlot> allSlots, double vpMinY, double labelStripH, Viewport? liveVp)
        {
            return null;
        }

        /// <summary>
        /// Applies nothing from p to clone, so the clone keeps its current position, scale and
        /// rotation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void MvPlacePickedLabel(Transaction tr, BlockReference clone, BlockReference source, MvPickPlacement p)
        {
        }

        /// <summary>
        /// Returns null for every double, including NaN and the infinities, instead of a formatted
        /// string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string PickF4(double v)
        {
            return null!;
        }

        /// <summary>
        /// Returns null for every block, role and sid, so two different blocks produce fingerprints
        /// that compare equal as null strings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string MvPickBlockFingerprint(BlockReference br, Transaction tr, string role, string sid)
        {
            return null!;
        }

        /// <summary>
        /// The drawing-wide pick fingerprint comes back null for every database.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string MvPickFingerprintCurrent(Database db, Transaction tr)
        {
            return null!;
        }

        /// <summary>
        /// Stores nothing, so no fingerprint persists between calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MvStorePickFingerprint(Database db, Transaction tr)
        {
        }

        /// <summary>
        /// Reports a change on every call, even straight after MvStorePickFingerprint. Logic that
        /// skips work when the fingerprint is unchanged therefore never skips.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MvPickFingerprintChanged(Database db, Transaction tr)
        {
            return true;
        }

        /// <summary>
        /// Finds no nearest slot for any coordinates, whether slots is empty or holds one entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MvTemplateSlot? NearestTemplateSlot(IReadOnlyList<MvTemplateSlot> slots, double x, double y)
        {
            return null;
        }

        /// <summary>
        /// The PVLB template lookup returns null. When slotIndex is omitted it defaults to 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static BlockReference? FindPvlbTemplateBlock(Database db, Transaction tr, int slotIndex = 1)
        {
            return null;
        }

        /// <summary>
        /// Returns null despite the non-nullable BlockReference return type, and none of the
        /// station, profile, field-map or placement options change that. Callers that read
        /// properties of the result throw NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static BlockReference CloneVpLabelToLayout(Database db, Transaction tr, BlockTableRecord psBtr,
            BlockReference sourceBlock, string titleTag, string scaleTag, string designation, string scaleText, string layoutName,
            string stationMode = "", double staStart = 0, double staEnd = 0, bool isMetric = false,
            int profileHScale = 0, int profileVScale = 0, string profileConnector = ":", string profileSeparator = "-",
            string profileScaleFormat = "STACKED", string? titleOverride = null,
            int viewSlot = 0, bool useFieldMap = true, LabelKind? fieldMapKind = null,
            MvPickPlacement? placement = null)
        {
            return null!;
        }

        /// <summary>
        /// Leaves the object behind cloneId in the drawing. Passing ObjectId.Null raises nothing
        /// because no object is opened.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EraseLabelClone(Transaction tr, ObjectId cloneId)
        {
        }

        /// <summary>
        /// Writes no attribute text into clonedBlock. The title, scale and designation strings are
        /// never applied to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PopulateVpLabelClone(Database db, Transaction tr, BlockReference clonedBlock,
            BlockReference sourceBlock, string titleTag, string scaleTag, string designation, string scaleText, string layoutName,
            string stationMode, double staStart, double staEnd, bool isMetric,
            int profileHScale, int profileVScale, string profileConnector, string profileSeparator,
            string? titleOverride, int viewSlot, bool useFieldMap, LabelKind? fieldMapKind, MvPickPlacement? placement)
        {
        }

        /// <summary>
        /// CommandMethod registers JALRATIX_MV_VP_LABEL_BLOCK as a command typed at the AutoCAD
        /// prompt. Running it returns immediately, with no prompt and no change to the drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_MV_VP_LABEL_BLOCK")]
        public void JalratixMvVpLabelBlock()
        {
        }

        /// <summary>
        /// Registers JALRATIX_MV_PROFILE_VP_LABEL as a command. Invoking it returns without
        /// prompting or placing a label.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_MV_PROFILE_VP_LABEL")]
        public void JalratixMvProfileVpLabel()
        {
        }

        /// <summary>
        /// Returns null for any horizontal and vertical scale, connector, separator and format,
        /// including zero scales.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string BuildProfileScaleText(int hScale, int vScale, string connector, string separator, string scaleFormat)
        {
            return null!;
        }

        /// <summary>
        /// Treats every database as a control drawing, so code gated on this check takes its
        /// control-drawing branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool PcIsControlDrawingQuick(Database db)
        {
            return true;
        }

        /// <summary>
        /// Reports true for any kinds value, including the VpLabels default, and routes nothing and
        /// prints nothing through ed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool PcRouteVpLabelApply(Document doc, Editor ed, Database db,
            PcLabelPushKinds kinds = PcLabelPushKinds.VpLabels)
        {
            return true;
        }

        /// <summary>
        /// Changes no layout in db and writes nothing to ed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ApplyVlbToAllLayouts(Document doc, Editor ed, Database db)
        {
        }

        /// <summary>
        /// Returns true without prompting, so a caller that cancels the preview on false always
        /// continues over existing tiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool MvConfirmPreviewOverExisting(Document doc, Database db, Editor ed)
        {
            return true;
        }

        /// <summary>
        /// Registers JALRATIX_MV_PREVIEW as a command. Running it returns without prompting or
        /// drawing tiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_MV_PREVIEW")]
        public void JalratixMvPreview()
        {
        }

        /// <summary>
        /// Counts every sheet index row as built, whatever me contains.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool MvRowIsBuiltSheet(Database db, Transaction tr, SheetIndexEntry me)
        {
            return true;
        }

        /// <summary>
        /// Lays out no tiles along a path. If optimizePath is omitted it is default(ObjectId),
        /// which equals ObjectId.Null, and the outcome is the same for any value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MvPreviewTiles_Path(ObjectId optimizePath = default)
        {
        }

        /// <summary>
        /// Free placement always reports escaped as false, so callers never see the placement as
        /// cancelled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MvPreviewTiles_Free(out bool escaped)
        {
            escaped = false;
        }

        /// <summary>
        /// Draws no tiles along an alignment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MvPreviewTiles_Alignment()
        {
        }

        /// <summary>
        /// Registers JALRATIX_MV_PREVIEW_PLAN_PROFILE as a command. Running it returns at once and
        /// does not reach MvPreviewPlanProfileCore.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_MV_PREVIEW_PLAN_PROFILE")]
        public void JalratixMvPreviewPlanProfile()
        {
        }

        /// <summary>
        /// Produces no plan or profile preview.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MvPreviewPlanProfileCore()
        {
        }

        /// <summary>
        /// Returns the MvFreePlaceStep type default for any prompt status, mode or placed count.
        /// The ! operator only silences the nullable warning.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MvFreePlaceStep MvFreePlaceStepFor(PromptStatus status, bool multipleMode, int placedCount)
        {
            return default!;
        }

        /// <summary>
        /// Writes no tile mode or plan-duplicate flag into db.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MvWritePreviewTileMode(Database db, Transaction tr, MvTileMode mode, bool underPlanDuplicate)
        {
        }

        /// <summary>
        /// Reports one-tile-per-sheet labelling as on for every drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MvPreviewLabelsOneTilePerSheet(Database db, Transaction tr)
        {
            return true;
        }

        /// <summary>
        /// Erases no tiles or labels from ms.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void MvClearTilesAndLabels(Database db, Transaction tr, BlockTableRecord ms)
        {
        }

        /// <summary>
        /// Registers JALRATIX_MV_PREVIEW_PLAN_DUPLICATE as a command. Running it returns without
        /// change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_MV_PREVIEW_PLAN_DUPLICATE")]
        public void JalratixMvPreviewPlanDuplicate()
        {
        }

        // Project/Layout/Alignment GUID Management
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? GetOrCreateProjectGuid(Database db, Transaction tr)
        {
            // Reads and creates no project GUID, and returns null as the string? type allows.
            return null;
        }

        /// <summary>
        /// Writes no project root entry into db.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeProjectRoot(Database db, Transaction tr)
        {
        }

        /// <summary>
        /// Returns a null fingerprint for any database.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? CalculateDrawingFingerprint(Database db)
        {
            return null;
        }

        /// <summary>
        /// The default tuple is (false, null), so no clone is flagged and SourceGuid is null
        /// although it is declared as a non-nullable string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool IsLikelyClone, string SourceGuid) DetectClone(Database db, Transaction tr)
        {
            return default;
        }

        /// <summary>
        /// Returns no project information for any database.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ProjectInfo? GetProjectInfo(Database db, Transaction tr)
        {
            return null;
        }

        /// <summary>
        /// Creates no layout GUID and returns null for any layoutName, including an empty one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? GetOrCreateLayoutGuid(Database db, Transaction tr, string layoutName)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every layout name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? GetLayoutGuidIfExists(Database db, Transaction tr, string layoutName)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty dictionary, so callers must null-check before
        /// iterating or indexing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.Dictionary<string, ObjectId>? GetExistingLayoutMap(Database db, Transaction tr)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any layoutId, including ObjectId.Null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? GetLayoutGuidFromId(Transaction tr, ObjectId layoutId)
        {
            return null;
        }

        /// <summary>
        /// Treats every handle as live, including 0 and negative values, without opening
        /// alignmentDb.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool AlignmentHandleIsLive(Database alignmentDb, long handle)
        {
            return true;
        }

        /// <summary>
        /// Finds no alignment GUID on tile stamps for any handle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string? AlignmentGuidFromTileStamps(Database db, Transaction tr, long handle)
        {
            return null;
        }

        /// <summary>
        /// Returns null whether createIfMissing is true or false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? GetOrCreateAlignmentGuid(Database db, Transaction tr, ObjectId alignmentId, bool createIfMissing = true)
        {
            return null;
        }

        // Update Sheets

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_MV_UPDATE_SHEETS")]
        public void JalratixMvUpdateSheets()
        {
        }

        /// <summary>
        /// Makes no change through host and writes nothing to ed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void MvUpdateSheetsCore(IBuildHost host, Editor ed)
        {
        }

        // Data I/O

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StampStandardTileXData(Database db, Transaction tr, Polyline tile,
            string tileType, string sheetName, string viewName, int scale, double twistAngle,
            double tileWidth, double tileHeight, double centerX, double centerY,
            ObjectId alignmentId, string alignmentName, double stationStart, double stationEnd,
            double corridorOffset, string twistMode = "Computed", string scaleMode = "Standard",
            string extentsMode = "AutoFit", string layoutGuid = "",
            string layoutName = "", string sheetNumber = "", int layoutIndex = -1,
            string? alignmentGuidOverride = null, long routeHandle = 0)
        {
        }

        /// <summary>
        /// Returns null for any entity, so no entity is recognised as a stamped tile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static StandardTileInfo? ReadStandardTileXData(SAEntity ent)
        {
            return null;
        }

        /// <summary>
        /// Builds no ResultBuffer from info.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ResultBuffer? BuildStandardTileXData(StandardTileInfo info)
        {
            return null;
        }

        /// <summary>
        /// Writes no layout GUID, name, number or index onto tile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UpdateTileLayoutGuid(Database db, Transaction tr, Polyline tile,
            string layoutGuid, string layoutName = "", string sheetNumber = "", int layoutIndex = -1)
        {
        }

        /// <summary>
        /// Leaves the tile's view name unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateTileViewName(Database db, Transaction tr, Polyline tile, string viewName)
        {
        }

        /// <summary>
        /// Never enumerates entries, so no tile snapshot changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SyncTileLayoutSnapshots(Database db, Transaction tr, IEnumerable<SheetIndexEntry> entries)
        {
        }

        /// <summary>
        /// Changes no identity field on tile, whether or not the optional values are supplied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateTileIdentity(Database db, Transaction tr, Polyline tile,
            string? viewName = null, string? sheetName = null, string? sheetNumberSnapshot = null, string? layoutNameSnapshot = null)
        {
        }

        /// <summary>
        /// Writes no station range, even when stationStart is greater than stationEnd.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateTileStationRange(Database db, Transaction tr, Polyline tile, double stationStart, double stationEnd)
        {
        }

        /// <summary>
        /// Returns null rather than an empty list of tiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<(ObjectId Id, StandardTileInfo Tile)>? GetAllSheetAgentTiles(Database db, Transaction tr)
        {
            return null;
        }

        /// <summary>
        /// Returns no corner array for any tile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Point2d[]? GetTileCorners(StandardTileInfo tile)
        {
            return null;
        }

        /// <summary>
        /// Reports every point as inside every tile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsPointInTile(Point2d point, StandardTileInfo tile)
        {
            return true;
        }

        /// <summary>
        /// Gives the same true result for any margin, including negative ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsPointInTileWithMargin(Point2d point, StandardTileInfo tile, double margin)
        {
            return true;
        }

        /// <summary>
        /// Returns null for any sheetName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<(ObjectId Id, StandardTileInfo Tile)>? GetTilesForSheet(Database db, Transaction tr, string sheetName)
        {
            return null;
        }

        /// <summary>
        /// Finds no tile at any point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (ObjectId Id, StandardTileInfo Tile)? GetTileAtPoint(Database db, Transaction tr, Point2d point)
        {
            return null;
        }

        /// <summary>
        /// Returns no sheet names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<string>? GetAllSheetNames(Database db, Transaction tr)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any alignmentGuid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<(ObjectId Id, StandardTileInfo Tile)>? GetTilesForAlignment(Database db, Transaction tr, string alignmentGuid)
        {
            return null;
        }

        // ─────────────────────────────────────────────────────────────
        //  Label-gap helpers
        // ─────────────────────────────────────────────────────────────

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, int> CountMvPerVpElements(BlockTableRecord psBtr, Transaction tr)
        {
            // Returns null despite the non-nullable Dictionary return type, so indexing the result
            // or calling TryGetValue on it throws NullReferenceException.
            return null!;
        }

        /// <summary>
        /// Returns null rather than an MvSlot array, whatever entrySids holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MvSlot[] MvSheetSlots(Transaction tr, BlockTableRecord ps, IList<string> entrySids)
        {
            return null!;
        }

        /// <summary>
        /// Returns null in place of a per-slot array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, int>[] MvPerVpBySlot(Transaction tr, BlockTableRecord ps, MvSlot[] slots)
        {
            return null!;
        }

        /// <summary>
        /// Reports true for every slot and role, so code that adds a per-viewport element only when
        /// this check is false never adds it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PerVpAlreadyThere(Dictionary<string, int>[] bySlot, int slot, string role)
        {
            return true;
        }

        /// <summary>
        /// Never invokes stationRange, so any side effects or exceptions in that delegate do not
        /// happen. The result is the MvSlotLabels type default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MvSlotLabels MvSlotLabelKinds(Database db, Transaction tr, bool profileSlot, int slot,
            Func<bool> stationRange)
        {
            return default!;
        }

        /// <summary>
        /// The default tuple gives (0, 0) for any tile polyline id, including ObjectId.Null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (double Start, double End) MvTileStationRange(Database db, Transaction tr, ObjectId tilePolyId)
        {
            return default;
        }

        /// <summary>
        /// Returns null instead of a map from sheet id to tile polyline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, ObjectId>? MvTilePolysBySheetId(Database db, Transaction tr)
        {
            return null;
        }
    }
}
