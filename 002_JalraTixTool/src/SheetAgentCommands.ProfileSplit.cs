/*
 * Declares the profile-split part of the command class: three AutoCAD commands registered through
 * CommandMethod, plus helpers for profile view records, split manifests, drift checks, XData
 * stamping and band measurement. Every method is marked NoInlining. Apart from SplitCapFrame, no
 * body reads its arguments. Each one returns a fixed value (null, zero, true, false, NaN or the
 * type's default), sets its out parameters to fixed values, or returns at once. No method here
 * calls another, so there is no shared state and no order in which calls must be made.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using AcErrors = Autodesk.AutoCAD.Runtime.ErrorStatus;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using ObjectIdCollection = Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.Civil.DatabaseServices;

namespace JalraTix.Tool;

public partial class SheetAgentCommands
{
    /// <summary>
    /// NoInlining stops the JIT from merging this body into its caller, so each method keeps its
    /// own stack frame. ElectProfileViewForTile gives null for every alignment, tile centre and
    /// station window, so no record is elected for any tile.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ProfileViewScanRecord ElectProfileViewForTile(
        Database db, Transaction tr, string alignName, string alignGuid,
        double tileCx, double tileCy, double staStart, double staEnd)
    {
        return null;
    }

    /// <summary>
    /// The shift comes back as 0.0 whatever the drawing holds.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double ReadPpAnchorShiftSta(Database db, Transaction tr)
    { return 0.0; }

    /// <summary>
    /// The height is 0 for every alignment, scale, skipped sheet and record, including a null
    /// record.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double ProfileTileModelHeight(
        Database db, Transaction tr, string alignGuid, int pScale,
        string skipSheetId, ProfileViewScanRecord rec)
    { return 0; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool TryFindSplitOutlineForSheet(
        Database db, Transaction tr, ProfileViewScanRecord rec, string sheetId,
        Dictionary<string, Dictionary<string, (double, double, double, double)>> cache,
        out (double x, double y, double w, double h) rect)
    {
        // An out parameter must be assigned before the method returns. default sets x, y, w and h
        // to 0, and the false result marks rect as holding no outline.
        rect = default;
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<(string handleHex, HashSet<string> sheetIds)> SplitSourcePathsForLayout(
        Database db, Transaction tr)
    {
        // The result is null rather than an empty list, so enumerating it without a null check
        // throws NullReferenceException.
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Dictionary<string, SplitOwnedSheet> SplitManifestOwnedSheets(
        Database db, Transaction tr)
    {
        // As above, the dictionary comes back null rather than empty, so an indexer or TryGetValue
        // call on it throws.
        return null;
    }

    /// <summary>
    /// The result is true for every pair of records and every split handle, null ones included.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ProfileRecordNeedsRewrite(
        ProfileViewScanRecord existing, ProfileViewScanRecord live, string splitHandle)
    { return true; }

    /// <summary>
    /// The result is null even when candidates is non-empty. sourceDrawingPath is optional and is
    /// null when omitted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ProfileViewScanRecord SplitRecordFromCandidates(
        IEnumerable<ProfileViewScanRecord> candidates,
        string splitHandle, string sourceDrawingPath = null)
    { return null; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ProfileTileEnsureResult EnsureProfileTileForSheet(
        Database db, Transaction tr, SheetIndexEntry me,
        ProfileViewScanRecord rec, ObjectId planTileId,
        bool relocateIfElsewhere, Editor ed,
        Dictionary<string, Dictionary<string, (double x, double y, double w, double h)>>
            outlineCache = null)
    {
        // The result is ProfileTileEnsureResult's default value, and the optional outline cache is
        // left as it is.
        return default;
    }

    /// <summary>
    /// The result is null, not an empty list, even when mvManifest has entries.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> SheetsMissingProfileTile(
        Database db, Transaction tr, Dictionary<string, SheetIndexEntry> mvManifest)
    { return null; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<ProfileViewScanRecord> LiveProfileViews(
        Database db, Transaction tr, string alignName, string alignGuid) => null;

    /// <summary>
    /// ViewInList reports true for every handle, including one absent from views and a null views
    /// list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool ViewInList(List<ProfileViewScanRecord> views, string handleHex) => true;

    /// <summary>
    /// Both tuple elements are null, so a caller cannot tell the guid list from the reason.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (List<string> guids, string reason) AlignmentsWithMissingSplitViews(Database db, Transaction tr)
        => (null, null);

    /// <summary>
    /// As with the guid-only variant, both the list and the reason come back null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (List<(string guid, string name)> list, string reason) AlignmentsWithMissingSplitViewEntries(
        Database db, Transaction tr) => (null, null);

    /// <summary>
    /// The answer is true for every path, including a null or empty one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool SplitSourceIsThisDrawing(Database db, string sourcePath)
        => true;

    /// <summary>
    /// The method returns at once and leaves the editor's space unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SwitchToModelSpace(Editor ed)
    {
    }

    /// <summary>
    /// The answer is true for every drawing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool HasRevertableSplit(Database db, Transaction tr)
    { return true; }

    /// <summary>
    /// CommandMethod registers this static method with AutoCAD under the given command name, so
    /// typing that name at the command line runs it. The body takes no action.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_MV_REVERT_PROFILE_SPLIT")]
    public static void MvRevertProfileSplit()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static (double shift, ProfileShiftSource source) ResolveProfileSliceShift(
        Database db, Transaction tr,
        ProfileViewScanRecord pv, double winStart, double winEnd,
        string alignGuid, bool ownsRoad, string excludeSheetId,
        Func<double> computedAnchorCx, Editor ed, string who)
    {
        // The result is a zero shift tagged ProfileShiftSource.Computed. The computedAnchorCx
        // delegate is never invoked, so whatever it would compute never runs.
        return (0, ProfileShiftSource.Computed);
    }

    /// <summary>
    /// The frame shift is 0 for every record and slice list. recordIt has no effect.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double ProfileFrameShiftForRecord(
        Database db, Transaction tr, string alignGuid, ProfileViewScanRecord rec,
        IReadOnlyList<(string sheetId, double wStart, double wEnd)> slicesOnRecord,
        double profTileW, int profileScale, Editor ed, string who, bool recordIt)
    { return 0; }

    /// <summary>
    /// The result is null, not an empty slice list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<(string sheetId, double wStart, double wEnd, double shift)>
        ProfileSlicesOnRecord(
            Database db, Transaction tr, string alignGuid,
            string recordHandle, string excludeSheetId)
    { return null; }

    /// <summary>
    /// A null Nullable tuple has HasValue false, so every caller sees "no sibling shift found".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static (double shift, string by)? FindProfileSiblingShift(
        Database db, Transaction tr, string alignGuid, ProfileViewScanRecord pv,
        string excludeSheetId)
    { return null; }

    /// <summary>
    /// The path comes back null for every database.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DrawingFilePath(Database db)
    { return null; }

    /// <summary>
    /// The method returns at once, and no save takes place.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SaveDrawingInPlace(Database db)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetSplitPvJsonPath(Database db) => null;

    /// <summary>
    /// Both SplitDataMissingInSource overloads return null. The out overload also sets unreadable
    /// to false, so the two agree for the same drawing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SplitDataMissingInSource(Database db, Transaction tr) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SplitDataMissingInSource(Database db, Transaction tr,
        out bool unreadable) { unreadable = false; return null; }

    /// <summary>
    /// The result is null, not an empty source list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> LayoutSplitSources(Database db, Transaction tr) => null;

    /// <summary>
    /// Both counts are set to 0 and the manifest to null. With the out pair, a caller reading the
    /// counts sees 0 alignments and 0 views.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static SplitProfileManifest SplitRebuildManifestFromViews(
        Database db, Transaction tr, out int alignments, out int viewCount)
    { alignments = 0; viewCount = 0; return null; }

    /// <summary>
    /// The manifest is left unmodified, and no coverage is stamped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SplitRebuildStampCoverage(SplitProfileManifest manifest) { }

    /// <summary>
    /// The method shows nothing, whatever box, unreadable, tilesKept and inSource are set to. box
    /// is the only flag that defaults to true.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SplitRefuseDataMissing(Editor ed, string manifestPath,
        string what, bool box = true, bool unreadable = false,
        bool tilesKept = false, bool inSource = false) { }

    /// <summary>
    /// The answer is true for every drawing and label, so the result does not depend on the
    /// layout's data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool SplitRefuseIfLayoutDataMissing(Database db, Editor ed, string what)
        => true;

    /// <summary>
    /// The answer is true whatever box holds.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool SplitRefuseIfSourceDataMissing(
        Database db, Editor ed, string what, bool box = true)
    { return true; }

    /// <summary>
    /// The result is null for any path, including one that points at an existing file.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static SplitProfileManifest LoadSplitManifest(string path)
    { return null; }

    /// <summary>
    /// No file is written for any path or manifest.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SaveSplitManifest(string path, SplitProfileManifest manifest)
    { }

    /// <summary>
    /// All three scan helpers return LayoutTileScanResult's default value, whether they are given a
    /// path or a database.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LayoutTileScanResult ScanLayoutForAlignment(
        string layoutDwgPath, string alignmentName)
    { return default; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LayoutTileScanResult ScanCurrentForAlignment(Database db, string alignmentName)
    { return default; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LayoutTileScanResult ScanForAlignmentInDatabase(Database db, string alignmentName)
    { return default; }

    /// <summary>
    /// No preview entity is erased, and the ids list is left as passed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void EraseCyanPreview(Transaction tr, List<ObjectId> ids)
    { }

    /// <summary>
    /// The cleaned count is 0, with or without legacy outline sheet ids.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int SelfCleanSplitPvsForAlignment(
        Database db, Transaction tr, string alignGuid,
        IEnumerable<string> legacyOutlineSheetIds = null)
    { return 0; }

    /// <summary>
    /// Both stamping helpers leave obj unchanged, and no XData is attached.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void StampSplitPvXData(
        Database db, Transaction tr, DBObject obj, string sid, string sheetNo,
        string alignGuid, double baselineX, double baselineY)
    { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void StampSplitOutlineXData(
        Database db, Transaction tr, DBObject obj, string sid, string sheetNo, string alignGuid)
    { }

    /// <summary>
    /// The default tuple gives null sid, sheetNo, align and name, split false, and bx and by of 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static (string sid, string sheetNo, string align, string name,
        bool split, double bx, double by) ReadSplitPvXData(DBObject obj)
    { return default; }

    /// <summary>
    /// The result is null rather than wanted, even when taken is empty or lacks wanted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SplitPvUniqueName(HashSet<string> taken, string wanted)
    { return null; }

    /// <summary>
    /// The result is null, not an empty name set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static HashSet<string> SplitPvNamesInDrawing(Database db, Transaction tr)
    { return null; }

    /// <summary>
    /// errorMessage is null and the id is ObjectId.Null, whose IsNull is true, so no view is
    /// reported as created.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static ObjectId CreateSplitProfileView(
        Transaction tr, ObjectId alignmentId, Point3d origin, string name,
        ObjectId styleId, ObjectId bandSetStyleId,
        double staStart, double staEnd, out string errorMessage)
    { errorMessage = null; return ObjectId.Null; }

    /// <summary>
    /// The method returns at once, and pv's station range is not altered.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ApplyUserStationRange(ProfileView pv, double staStart, double staEnd)
    { }

    /// <summary>
    /// The result is ObjectId.Null for every source view.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static ObjectId ResolveBandSetStyleId(Database db, ProfileView sourcePv)
    { return ObjectId.Null; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void DumpBandSetDiagnostic(Database db, ProfileView sourcePv)
    { }

    /// <summary>
    /// Both edge-reserve helpers return 0 model units. db defaults to null here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double PvEdgeTextReserveModel(
        int profileScale, ProfileViewScanRecord rec, Database db = null)
    { return 0; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double PvEdgeReservePerSideForRelocate(
        Database db, Transaction tr, string alignGuid, string sheetId)
    { return 0; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PvMeasureVerticalBandSpace(
        ProfileView pv, Transaction tr,
        out double requiredBelow, out double requiredAbove,
        out double graphBottomY, out double graphTopY)
    {
        // requiredBelow and requiredAbove come back as 0 band space.
        requiredBelow = requiredAbove = 0;
        // NaN marks the graph limits as unknown. Arithmetic with NaN stays NaN and every
        // comparison with it is false, so test these values with double.IsNaN.
        graphBottomY = graphTopY = double.NaN;
    }

    /// <summary>
    /// The declared band total is 0 for any band items object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double SumDeclaredBandPaper(Transaction tr, object bandItems)
    { return 0; }

    /// <summary>
    /// The result is 0 for every object and property name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double ReadDoubleProp(object obj, string name)
    { return 0; }

    /// <summary>
    /// A factor of 0 means dividing by it gives positive or negative infinity, or NaN for 0/0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double AnnotationScaleFactor(Database db) => 0;

    /// <summary>
    /// The allocation width is 0 at any scale.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double ProfileAllocationModelWidth(
        Database db, Transaction tr, int profileScale)
    {
        return 0;
    }

    /// <summary>
    /// Reads the record's label pads as the cap frame's low and high sides. For example,
    /// LabelsLeftPad 12.5 and LabelsRightPad 8 give (lo 12.5, hi 8). A null rec throws
    /// NullReferenceException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static (double lo, double hi) SplitCapFrame(ProfileViewScanRecord rec)
        => (rec.LabelsLeftPad, rec.LabelsRightPad);

    /// <summary>
    /// The result is SplitCreationResult's default for any tile list. cleanInside is never invoked.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static SplitCreationResult CreateSplitPvsForAlignment(
        Database db, ObjectId alignmentId, ObjectId sourcePvId, Point3d anchor,
        double rowGap, bool isMetric, double sourcePvWidth, double sourcePvHeight,
        List<TileStationEntry> tiles, string alignGuidLayout, double capEdgeModelW,
        PvStyleFacts capFacts, DatumSplitRow row,
        Func<Transaction, int> cleanInside = null)
    { return default; }

    /// <summary>
    /// The method returns at once, and the splits list is left as passed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void BindSourceStateToSplits(
        Database db, ObjectId sourcePvId, List<SplitEntry> splits)
    { }

    /// <summary>
    /// sourcePvId defaults to default(ObjectId) when omitted, and the result is the type's default.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static SplitCreationResult CreateSplitPvsForAlignmentCore(
        Database db, ObjectId alignmentId, ObjectId styleId, ObjectId bandSetId,
        string sourcePvName, Point3d anchor, double rowGap, bool isMetric,
        double sourcePvWidth, double sourcePvHeight, List<TileStationEntry> tiles,
        string alignGuidLayout, double capEdgeModelW, PvStyleFacts capFacts,
        DatumSplitRow row, ObjectId sourcePvId = default,
        Func<Transaction, int> cleanInside = null)
    { return default; }

    /// <summary>
    /// Registers the JALRATIX_PROFILE_SPLIT command. The body, like ProfileSplitCore below, takes
    /// no action.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PROFILE_SPLIT")]
    public static void ProfileSplit()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ProfileSplitCore()
    {
    }

    /// <summary>
    /// The line is discarded, and nothing is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SplitTrace(string line) { }

    /// <summary>
    /// Registers JALRATIX_PROFILE_SPLIT_SYNC. The body takes no action.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PROFILE_SPLIT_SYNC")]
    public static void ProfileSplitSync()
    {
    }

    /// <summary>
    /// Both drift checks return default tuples: drift 0 with null strings or list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (int drift, string shonkyStar, string reason)
        CheckSourceSplitDrift(Database sourceDb)
    { return default; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (int drift, List<string> names, string reason)
        CheckSourceSplitDriftNames(Database sourceDb)
    { return default; }

    /// <summary>
    /// The result is null, not an empty alignment set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static HashSet<string> GetProfileTileAlignmentsInDrawing(Database db, Transaction tr)
        => null;

    /// <summary>
    /// The staleness count is 0, with null names and reason.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (int stale, List<string> names, string reason)
        CheckLayoutSplitHandleStaleness(Database db, Transaction tr)
    { return default; }

    /// <summary>
    /// Both rows and reason are null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (List<(string handleHex, string pvName)> rows, string reason)
        SplitHandleStaleEntries(Database db, Transaction tr)
        => (null, null);

    /// <summary>
    /// The cleaned count is 0 for any sheet ids, including an empty sequence.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int SelfCleanSplitPvsForSheets(
        Database db, Transaction tr, IEnumerable<string> sheetIds)
    { return 0; }

    /// <summary>
    /// No manifest entries are dropped, whatever the dead sheet ids are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SplitManifestDropDeletedSheets(
        Database db, Editor ed, IEnumerable<string> deadSheetIds)
    { }

    /// <summary>
    /// The method returns at once, and no stations are adopted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SplitManifestAdoptLayoutStations(Database db, Editor ed) { }

    /// <summary>
    /// The result is null, not an empty station list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<(string handleHex, double sta0, double sta1)> SplitLivePlanTileStations(
        Database db, Transaction tr, string alignmentGuid)
    { return null; }

    /// <summary>
    /// A null refusal is returned for every entry and live list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SplitAdoptRefusal(
        AlignmentSplit entry, List<(string handleHex, double sta0, double sta1)> live)
    { return null; }

    /// <summary>
    /// The gap message is null for any sheet set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SplitProfileMatchlineGap(
        Database db, Transaction tr, IEnumerable<string> sheetIds)
    { return null; }

    /// <summary>
    /// The result is null for every alignment and database.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SourceRoadOutOfDate(Alignment align, Database db, string again)
    { return null; }

    /// <summary>
    /// The answer is true for every alignment, including a null one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool RoadIsStaleReference(Alignment align) => true;

    /// <summary>
    /// All three CheckLayoutSplitDrift overloads return stale 0 with null names and reason. The out
    /// overloads set firstGapWhy and driftedSources to null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (int stale, List<string> names, string reason) CheckLayoutSplitDrift(
        Database db, Transaction tr)
        => default;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (int stale, List<string> names, string reason) CheckLayoutSplitDrift(
        Database db, Transaction tr, out string firstGapWhy)
    { firstGapWhy = null; return default; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (int stale, List<string> names, string reason) CheckLayoutSplitDrift(
        Database db, Transaction tr, out string firstGapWhy, out List<string> driftedSources)
    { firstGapWhy = null; driftedSources = null; return default; }

    /// <summary>
    /// The fingerprint is null for any tiles. Two null strings compare equal with ==, so
    /// fingerprints of different tile sets are equal.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string CoverageFingerprintOfTiles(IEnumerable<TileStationEntry> tiles) => null;

    /// <summary>
    /// As above, the result is null for any alignment guid.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ComputeCoverageFingerprint(
        Database db, Transaction tr, string alignmentGuid) => null;

    /// <summary>
    /// The result is (0, 0) whatever the anchor, text position, bounds and inset are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static (double x, double y) ClampInProfileCoords(
        double anchorSta, double anchorElev, double textSta, double textElev,
        double staMin, double staMax, double elevMin, double elevMax, double inset)
        => default;
}
