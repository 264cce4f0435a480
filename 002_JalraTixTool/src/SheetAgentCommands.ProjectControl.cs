/*
 * Declares the project-control commands and helpers of an AutoCAD plug-in. They cover set builds
 * and their run log, progress meter and ledger, the index drawing, edge and keymap ghost tiles,
 * keymap template slots and label-push keys. Each member here has a constant body: bool members
 * return true, string, list, set, tuple-object and disposable results are null, counts and doubles
 * are zero, void members and commands do nothing, and the one iterator yields no items. No field
 * or shared state is declared, so no call order is required. The only internal call is one
 * PcTemplateKeymapRect overload forwarding to the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        /// <summary>
        /// Returns true for every target path, definition, subset id and file index. NoInlining,
        /// used on every member here, keeps each call as its own frame rather than letting the JIT
        /// fold the constant into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcUpdateWouldAddTile(string targetPath, ProjectDefinition def, string rowSubsetId, int rowFileIndex)
            => true;

        /// <summary>
        /// Returns null for any row, so no held-back reason is ever reported, whatever the target
        /// path or definition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcOfflineUpdateHeldBackReason(string targetPath,
            PcBuildSetPolicy.PcBuildRow row, ProjectDefinition def)
            => null;

        /// <summary>
        /// CommandMethod registers this under the quoted name as an AutoCAD command. Running it
        /// returns at once, because the body is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] [CommandMethod("JALRATIX_PROJECTCTRL_BUILDSET")] public static void ProjectControlBuildSet() { }

        /// <summary>
        /// Writes nothing to the editor, whatever the head and what strings are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] static void PcBuildSetRefuse(Editor ed, string head, string what) { }

        /// <summary>
        /// Leaves both the control definition and the group list as they were passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcRecordTargetFiles(ProjectControlDefinition pc, List<PcBuildSetPolicy.PcBuildGroup> groups) { }

        /// <summary>
        /// The action is never invoked, neither now nor later, because the body ignores it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] static void PcPostToMessageLoop(Action action) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcAssertFiledia() { }

        /// <summary>
        /// The result is true regardless of any FILEDIA state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FilediaHoldLive() => true;

        /// <summary>
        /// Returns null. A caller may still write using (PcPausePressClock()) { ... }, because C#
        /// skips Dispose when the resource is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IDisposable PcPausePressClock() => null;

        /// <summary>
        /// Getter yields null, so any caller building a file path from it must handle a missing
        /// value.
        /// </summary>
        static string PcRunLogPath { [MethodImpl(MethodImplOptions.NoInlining)] get => null; }

        /// <summary>
        /// The result is null for any input, including an empty sequence, not an empty list. A
        /// caller reading Count or iterating it needs a null check first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> PcPreflightBlockedFiles(IEnumerable<string> paths) => null;

        /// <summary>
        /// Reports every path as write-locked, including paths that do not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcIsFileWriteLocked(string path) => true;

        /// <summary>
        /// Discards the line and writes nothing anywhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcRunLog(string line) { }

        /// <summary>
        /// Reads as true on every access.
        /// </summary>
        internal static bool PcRunActive { [MethodImpl(MethodImplOptions.NoInlining)] get => true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcPaperElementsControlIsOpen() => true;

        /// <summary>
        /// Accepts the run items, json path and timing averages. The optional SSM paths, skipped
        /// files, subset ids and backup manifest default to null, and the extra averages default to
        /// 0.0. It returns true without reading any of them, so callers always see a started run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcStartRun(Document anchor, List<PcRunItem> items, string jsonPath,
            bool multiVp, bool keepOpenSingle, double avgSecondsPerSheet,
            string ssmDstPath = null, List<(string, string)> ssmSkippedFiles = null,
            double avgSecondsPerFile = 0.0, double avgSecondsPerSheetMarginal = 0.0,
            double avgCloseoutSeconds = 0.0,
            List<string> publishSubsetIds = null,
            List<(string, string)> backupManifest = null)
            => true;

        /// <summary>
        /// The row index, state string and item are ignored, and nothing is changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcLedgerFlip(int rowIndex, string state, PcRunItem item) { }

        /// <summary>
        /// The signature matches the EventHandler delegate, so it can be attached to a standard
        /// .NET event. Each invocation does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcRunPump(object sender, EventArgs e) { }

        /// <summary>
        /// Takes a failure reason, null or not, and performs no work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcFinishRun(string failureReason) { }

        /// <summary>
        /// Returns true for any item list and elapsed time. The json override defaults to null and
        /// stampOnly to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcRecordRunResults(List<PcRunItem> items, double elapsedSeconds,
            string jsonPathOverride = null, bool stampOnly = false) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcReconcileLedger(string jsonPath, Editor ed) { }

        /// <summary>
        /// Always 0.0 seconds, so arithmetic on it, such as adding it to the current time, gives an
        /// unchanged result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static double PcRemainingSeconds() => 0.0;

        /// <summary>
        /// Null rather than an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcRemainingText() => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcReportProgress(PcRunItem item) { }

        /// <summary>
        /// Always reports the editor as quiet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcEditorQuiet() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcReportFileDone() { }

        /// <summary>
        /// The total file count is ignored, including zero or negative values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcStartMeter(int totalFiles) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcTickMeter(int done) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcStopMeter() { }

        /// <summary>
        /// The object-state signature matches System.Threading.TimerCallback. Each tick does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcRunWatchdogTick(object state) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_PC_INDEX_BUILD")] public static void ProjectControlIndexBuild() { }

        /// <summary>
        /// Returns null for any host and editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcIndexBuildCore(IBuildHost host, Editor ed) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_PC_GHOSTS")] public static void ProjectControlRefreshGhosts() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_PC_POST_SPLITSYNC")] public static void ProjectControlPostSplitSync() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_PC_POST")] public static void ProjectControlPostBuild() { }

        /// <summary>
        /// Returns revisionGeneration 0 and overviewDateSync null for any database, item, multiVp
        /// flag or sync error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static (int revisionGeneration, string overviewDateSync) PcVerifyBuildDb(Database db,
            PcRunItem item, bool multiVp, string syncError) => (0, null);

        /// <summary>
        /// Reports every item as processed successfully.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcRunOfflineItem(PcRunItem item) => true;

        /// <summary>
        /// Returns null, not an empty hit list, for any control directory, authority path and group
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PcSweepHit> PcSweepForRenamedFiles(string controlDir,
            string authorityPath, List<PcBuildSetPolicy.PcBuildGroup> groups) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Tuple<string, int> PcSweepReadSlice(string path, string authorityFull) => null;

        /// <summary>
        /// Null for every subset id and file index, so two keys built from different inputs compare
        /// equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcSweepKey(string subsetId, int fileIndex) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcClearEdgeGhosts(Database db, Transaction tr) { }

        /// <summary>
        /// Reports zero ghosts placed and leaves the model-space record and transaction untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PcPlaceEdgeGhosts(Database db, Transaction tr, BlockTableRecord ms,
            ProjectMasterReader.PcSliceView slice, Editor ed) => 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcNormalizeSubsetTileColors(Document doc, Database db) => true;

        /// <summary>
        /// Returns null whichever direction wantBelow selects. The view options default to false
        /// and null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcEdgeNeighbourLabel(Database db, Transaction tr,
            Polyline localTile, bool wantBelow, bool viewsPerSheet = false,
            string viewFormat = null, string viewMode = null) => null;

        /// <summary>
        /// Looks nothing up in the sheet-to-polyline map, so every sheet id, present or absent,
        /// gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcEdgeNeighbourLabelForSheet(Database db, Transaction tr,
            System.Collections.Generic.Dictionary<string, ObjectId> tilePolyBySheetId,
            string sheetId, bool wantBelow, bool viewsPerSheet = false,
            string viewFormat = null, string viewMode = null) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcGhostViewLetter(string viewName) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcGhostViewDesignation(string viewName,
            string viewFormat, string viewMode) => null;

        /// <summary>
        /// Returns true without opening a transaction on the document or database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcRefreshEdgeGhosts(Document doc, Database db, Editor ed,
            ProjectMasterReader.PcSliceView slice) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcAddEdgeGhostHandles(Database db, Transaction tr,
            System.Collections.Generic.Dictionary<string, string> tileHandleById) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AppendEdgeTileInfos(Database db, Transaction tr,
            System.Collections.Generic.List<TileInfo> tileInfos,
            System.Collections.Generic.Dictionary<string, string> tileHandleById) { }

        /// <summary>
        /// True for any database and transaction, even when no ghosts are present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcAnyOneOrderEdgeGhost(Database db, Transaction tr) => true;

        /// <summary>
        /// Both overloads return 0. The one without a transaction needs nothing opened by the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PcEdgeGhostCount(Database db, Transaction tr) => 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PcEdgeGhostCount(Database db) => 0;

        /// <summary>
        /// Sets ghostHandleById to null and returns null. A caller merging the result with its own
        /// tile list must check both for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.List<TileInfo> WithEdgeGhostsForOverlap(
            Database db, Transaction tr, System.Collections.Generic.List<TileInfo> tileInfos,
            out System.Collections.Generic.Dictionary<string, string> ghostHandleById) { ghostHandleById = null; return null; }

        /// <summary>
        /// Any two tiles count as seaming, whatever minSideShare is, including its default of 0.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MasterTilesSeamByOverlap(MasterTile a, MasterTile b,
            double minSideShare = 0.0) => true;

        /// <summary>
        /// Returns null instead of a point ring for any tile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static System.Collections.Generic.List<Autodesk.AutoCAD.Geometry.Point2d> MasterTileRing(
            MasterTile t) => null;

        /// <summary>
        /// Reports furniture as already placed for every layout name, entry and scaleBar value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcIndexFurnitureAlreadyPlaced(BlockTableRecord psBtr, Transaction tr, Editor ed,
            string layoutName, SheetIndexEntry me, bool scaleBar) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcFinalizeIndexDrawing(Document doc, Database db, Editor ed) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcPruneManifestToLocalLayouts(Database db, Transaction tr, Editor ed) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcRegisterIndexOverviewSheet(Document doc, Database db,
            ProjectDefinition def, string sheetNo, string sheetTitle) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcPlaceIndexFurniture(Document doc, Database db, Editor ed,
            string layoutName, string sheetTitle) { }

        [MethodImpl(MethodImplOptions.NoInlining)] [CommandMethod("JALRATIX_PROJECTCTRL_INDEXTITLE")] public static void ProjectControlIndexTitle() { }

        /// <summary>
        /// Treats every role string, including null, as a keymap ghost role.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcIsKeymapGhostRole(string role) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcGhostGeomToken(System.Collections.Generic.List<(double x, double y)> pts)
            => null;

        /// <summary>
        /// The vertex array, centre and size are not read, so a null verts array does not throw
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static System.Collections.Generic.List<(double x, double y)> PcGhostGeomPairs(
            double[] verts, double cx, double cy, double w, double h) => null;

        /// <summary>
        /// The three PcGhostGeomTokenFor overloads each return null, so tokens from a MasterTile, a
        /// SourceTileRecord and a Polyline always compare equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcGhostGeomTokenFor(MasterTile rec) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcGhostGeomTokenFor(SourceTileRecord rec) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcGhostGeomTokenFor(Polyline pl) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcClearKeymapGhosts(Database db, Transaction tr) { }

        /// <summary>
        /// Returns default: two null tile lists and false, since default(ValueTuple) sets each
        /// element to its type's default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static (System.Collections.Generic.List<MasterTile>, System.Collections.Generic.List<MasterTile>,
            bool) PcSplitKeymapTiles(ProjectDefinition def, ProjectMasterReader.PcSliceView slice) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static System.Collections.Generic.Dictionary<string, string> PcComposedNoBySheetId(
            ProjectMasterReader.PcSliceView slice) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcGhostLabelFor(System.Collections.Generic.Dictionary<string, string> composed,
            MasterTile rec) => null;

        /// <summary>
        /// True for every record, layer, role, label and height, without adding anything to the
        /// model-space record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcDrawKeymapGhost(Database db, Transaction tr, BlockTableRecord ms,
            MasterTile rec, string layer, string role, string lblRole,
            string labelText, double labelHeight) => true;

        /// <summary>
        /// True whether fix is true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcKeymapGhostColors(Database db, Transaction tr, bool fix) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PcPlaceKeymapGhosts(Database db, Transaction tr, BlockTableRecord ms,
            ProjectDefinition def, ProjectMasterReader.PcSliceView slice) => 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcRefreshKeymapGhosts(Document doc, Database db, Editor ed,
            ProjectDefinition def, ProjectMasterReader.PcSliceView slice) => true;

        /// <summary>
        /// Sets frameZoneOnly to false and returns null. The nullable annotation on the return type
        /// lets callers see the null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.List<TileInfo>? PcLoadKeymapTilesForSlot(Database db,
            Transaction tr, Editor ed, string nodSource, System.Collections.Generic.List<TileInfo> ownTiles,
            out bool frameZoneOnly) { frameZoneOnly = false; return null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PcAdjustKeymapVpLayers(Database db, Transaction tr,
            BlockTableRecord psBtr, string vpRole, bool frameZoneOnly) { }

        /// <summary>
        /// Returns true. When subsetId is left at its default it is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcApplyKeymapDefinition(Document doc, Database db,
            ProjectDefinition def, string subsetId = null) => true;

        /// <summary>
        /// Reports every slot as differing, so a caller that writes differing slots would call
        /// PcWriteKeymapSlot for each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcKeymapSlotDiffers(Database db, Transaction tr, PcKeymapPolicy.Resolution res,
            int slot) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcWriteKeymapSlot(Database db, Transaction tr, PcKeymapPolicy.Resolution res,
            int slot) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcKeymapAreaRoleFor(int slot) => null;

        /// <summary>
        /// Forwards to the four-argument overload and discards its templateReadable output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static (bool Exists, double X, double Y, double W, double H) PcTemplateKeymapRect(Database db,
            Transaction tr, int slot) => PcTemplateKeymapRect(db, tr, slot, out _);

        /// <summary>
        /// Sets templateReadable to true and returns default, so Exists is false and X, Y, W and H
        /// are all 0. A caller therefore sees a readable template that has no rectangle for any
        /// slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static (bool Exists, double X, double Y, double W, double H) PcTemplateKeymapRect(Database db,
            Transaction tr, int slot, out bool templateReadable) { templateReadable=true; return default; }

        /// <summary>
        /// Reports zero rectangles harvested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PcHarvestKeymapRects(Database db, Transaction tr,
            ProjectControlDefinition pcDef, Editor ed) => 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcEraseTemplateKeymapRect(Database db, Transaction tr, int slot) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcEnsureTemplateKeymapRect(Database db, Transaction tr,
            int slot, double x, double y, double w, double h) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcRemoveKeymapRectNod(Database db, Transaction tr, int slot) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcRemoveKeymapVpsForSlot(Database db, Transaction tr, int slot) { }

        /// <summary>
        /// Null for every dict and name pair, so keys from different pairs compare equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PcLabelPushKey(string dict, string name) => null;

        /// <summary>
        /// Both name-array getters return null rather than empty arrays, so Length cannot be read
        /// without a check.
        /// </summary>
        internal static string[] KeymapLabelStringNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => null;
        }

        internal static string[] KeymapLabelRealNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HashSet<string> PcLabelPushRealKeys() => null;

        /// <summary>
        /// Returns null for any viewCount, including zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> PcLabelPushExtraKeys(int viewCount) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HashSet<string> PcLabelPushRoleKeys(string role, int viewCount) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcLabelPushIsSourceRole(string role) => true;

        /// <summary>
        /// Because of yield break this is an iterator. Enumeration is deferred and produces no
        /// roles for any kinds value, and the returned sequence itself is never null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<string> PcLabelPushRolesOf(PcLabelPushKinds kinds)
        {
            yield break;
        }

        /// <summary>
        /// Treats every database as a multi-viewport drawing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcIsMultiVpDrawingQuick(Database db) => true;

        /// <summary>
        /// Every entity matches every mode string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PcLabelPushKeymapKindMatches(Entity ent, string mode) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcLabelPushKeymapConfigured(Database db, Transaction tr) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcLabelPushProfileSourceStands(Database db, Transaction tr) => true;

        /// <summary>
        /// Null for any role, so callers comparing the mode with a string literal get false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcLabelPushVpRoleMode(Database db, Transaction tr, string role) => null;

        /// <summary>
        /// Reports every role as configured, including unknown or null role strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool PcLabelPushRoleIsConfigured(Database db, Transaction tr, string role) => true;
    }
}
