/*
 * Registers eleven AutoCAD commands on the partial SheetAgentCommands class and declares the
 * helpers around them. Every member ignores its arguments and gives back a fixed result: zero
 * counts, null references, true flags, default tuples or ObjectId values, with out parameters set
 * to empty, zero or null. The command handlers and the void helpers have empty bodies, so running
 * them changes neither the drawing nor the editor. No member reads or writes shared state, and
 * none depends on another having been called first. Each member carries NoInlining, so the JIT
 * compiles it as its own call and never folds it into a caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
namespace JalraTix.Tool {
  public partial class SheetAgentCommands {
    /// <summary>
    /// Returns 0 for any database. The transaction is never opened or read, so a caller that
    /// commits it afterwards has nothing of this method's to commit.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int PcCountUserSheetRows(Database db, Transaction tr) => 0;
    /// <summary>
    /// Returns null whatever the definition, flag or map, so a caller must check for null before it
    /// looks up a key.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Dictionary<string, string> PcProjectNumberHolders(ProjectDefinition def, bool multiVp,
        IDictionary<string, string> pressedFileNames = null) => null;
    /// <summary>
    /// Reports true without reading the database, the definition or the slice.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool PcUserNumberClash(Database db, ProjectDefinition def, ProjectMasterReader.PcSliceView slice, out List<LocalTileFacts> clashing, out bool multiVp, out Dictionary<string, string> holders, IDictionary<string, string> pressedFileNames = null) {
      // The clash list comes back new and empty, so callers can enumerate it at once. multiVp is
      // false and holders is null, so code that reads holders needs a null check.
      clashing = new List<LocalTileFacts>(); multiVp = false; holders = null;
      return true;
    }
    /// <summary>
    /// Returns null for any path and row. The file at path is not opened, so a missing or locked
    /// file raises no error here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string PcUserNumberClashInFile(string path, ProjectDefinition def,
        string rowSubsetId, int rowFileIndex,
        IDictionary<string, string> pressedFileNames = null) => null;
    /// <summary>
    /// Returns null whatever holders contains, including when holders is null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string PcClashWhere(Database db, Dictionary<string, string> holders, string sameFileWords) => null;
    /// <summary>
    /// controlNos comes back null. unlinkedSheetIds comes back as an empty set that ignores case,
    /// so adding "a1" and then "A1" leaves one entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PcLinkedNumbersForRename(Database db, Transaction tr, out HashSet<string> controlNos, out HashSet<string> unlinkedSheetIds) { controlNos = null; unlinkedSheetIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase); }
    /// <summary>
    /// Returns null even for an empty or null sequence; the tiles are never enumerated.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string PcJoinSheetNos(IEnumerable<LocalTileFacts> tiles) => null;
    /// <summary>
    /// Returns null for every mix of flags, so no message text is produced when inThisDrawing is
    /// true or false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string PcClashStopMessage(Database db, List<LocalTileFacts> clashing, bool multiVp, bool inThisDrawing, Dictionary<string, string> holders) => null;

    /// <summary>
    /// Reports success for any input: "A-105" yields head "", number 0 and width 0, the same as an
    /// empty string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool PcSplitSheetNo(string no, out string head, out int number, out int width) { head = ""; number = 0; width = 0; return true; }
    /// <summary>
    /// Returns true without prompting through ed and without changing any tile in clashing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool PcOfferRenumberUserSheets(Document doc, Database db, Editor ed, List<LocalTileFacts> clashing, Dictionary<string, string> holders) => true;

    /// <summary>
    /// Returns true for any database; the transaction is not used.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PcReadVpMaxOverride(Database db, Transaction tr) => true;

    /// <summary>
    /// Returns the default tuple: Found false and MinX, MinY, Width and Height all 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (bool Found, double MinX, double MinY, double Width, double Height) PcReadTemplateVpMaxBox(Database db, Transaction tr) => default;

    /// <summary>
    /// Returns true for any pair of values. Passing the default box from PcReadTemplateVpMaxBox
    /// (Found false, all sizes 0) together with any stored view also gives true.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool PcVpMaxDiffers((bool Found, double MinX, double MinY, double Width, double Height) box, (double ViewCenterX, double ViewCenterY, double ViewHeight, double ViewAspect, bool HasCurveData, int SheetLayerNo) stored) => true;

    /// <summary>
    /// Returns true and neither writes to the database nor prints to ed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PcAdoptTemplateVpMax(Document doc, Database db, Editor ed) => true;
    /// <summary>
    /// Returns true for any definition, including null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PcApplyVpMaxFromAuthority(Document doc, Database db, Editor ed, ProjectDefinition def) => true;

    /// <summary>
    /// Returns true whatever unattended and ownerDrawing are set to, and shows no prompt.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PcCheckVpMaxOverride(Document doc, Database db, Editor ed, bool unattended, bool ownerDrawing = false) => true;

    /// <summary>
    /// Leaves the template box as it is for any minX, minY, w and h, including zero or negative
    /// sizes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void PcReshapeTemplateVpMaxBox(Database db, Transaction tr, double minX, double minY, double w, double h) { }

    /// <summary>
    /// CommandMethod exposes this static method as the command JALRATIX_PROJECTCTRL_XREFS. Running
    /// it executes the empty body.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PROJECTCTRL_XREFS")]
    public static void ProjectControlDisciplineXrefs() { }

    /// <summary>
    /// Returns true for any database, so a caller that tests it takes the "built" branch.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PcAnyDisciplineBuilt(Database db) => true;

    /// <summary>
    /// Attaches nothing and writes nothing to ed, whatever controlDir is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void PcApplyDisciplineXrefs(Editor ed, ProjectControlDefinition pc, string controlDir) { }

    /// <summary>
    /// Runs as JALRATIX_PDF_BUILD_SHEETS; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_BUILD_SHEETS")]
    public static void PdfBuildSheets() { }
    /// <summary>
    /// Returns the default tuple: pdfPath null, pageIndexes null, the sizes and detailScale 0, loc
    /// null and rotated false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (string pdfPath, int[] pageIndexes, double vpWpt, double vpHpt, int detailScale, string loc, bool rotated) ReadPdfInfoFromNod(Database db, Transaction tr) => default;

    /// <summary>
    /// Returns null whether forcePrompt is true or false, and no dialog is shown.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static SheetNamingInfo? GetPdfSheetNamingInfo(Database db, Transaction tr, Editor ed, bool forcePrompt = false) => null;

    /// <summary>
    /// Returns null for any database.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string GetPdfDetailScale(Database db, Transaction tr) => null;

    /// <summary>
    /// Returns the default tuple, with Pref, Sep and Location all null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (string Pref, string Sep, string Location) ReadPdfNaming(Database db, Transaction tr) => default;
    /// <summary>
    /// Returns null for any layout name, prefix, separator or title.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string PdfSheetTitle(string layoutName, string prefix, string sep, string title) => null;
    /// <summary>
    /// Reports 0 blocks refreshed and leaves the title blocks on tbLayer unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static int RefreshExistingPdfSheetTitleBlocks(Database db, Transaction tr, Editor ed, string tbLayer, string tbXrefName) => 0;
    /// <summary>
    /// Returns true for any placement and sizes, including zero page or viewport sizes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool IsPageOnGrid(Point3d pagePos, Extents3d tileExt, double pgW, double pgH, double vpW, double vpH) => true;
    /// <summary>
    /// Returns null for any start scale, so a caller cannot index or count the ladder it gets back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<int> BuildJigScaleLadder(int startScale) => null;
    /// <summary>
    /// The out values are a zero point, a scale of 0 and a tile size of 0 by 0. ladderIdx is never
    /// assigned, so it keeps the caller's value. sizeForScale is never invoked, and the result is
    /// default(PromptStatus), the enum's zero value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PromptStatus JigPlaceTile(Editor ed, string promptMsg,
        List<int> ladder, ref int ladderIdx, Func<int, (double W, double H)> sizeForScale,
        out Point3d placement, out int placedScale, out double tileW, out double tileH,
        double direction = 0) { placement = default; placedScale = 0; tileW = 0; tileH = 0; return default; }

    /// <summary>
    /// Returns null for any database.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Dictionary<string, int> GetDetailScaleByLayout(Database db, Transaction tr) => null;
    /// <summary>
    /// Returns null, not an empty sequence, so a foreach over the result throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IEnumerable<Polyline> GetPdfBundleTiles(BlockTableRecord ms, Transaction tr) => null;
    /// <summary>
    /// Returns true for any reference, including null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsSheetAgentPdfUnderlay(PdfReference pdfRef) => true;
    /// <summary>
    /// Erases nothing and returns 0, with foreignUnderlaysLeft set to 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ErasePdfImportReplaceTargets(Transaction tr, BlockTableRecord ms, out int foreignUnderlaysLeft) { foreignUnderlaysLeft = 0; return 0; }
    /// <summary>
    /// Runs as JALRATIX_PDF_DETAIL_VP; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_DETAIL_VP")]
    public static void PdfDetailViewports() { }
    /// <summary>
    /// Runs as JALRATIX_PDF_IMPORT; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_IMPORT")]
    public static void PdfImport() { }

    /// <summary>
    /// Returns 0 without opening pdfPath, so a path to a missing file gives the same result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static int PdfProbePageCount(Database db, string pdfPath) => 0;

    /// <summary>
    /// Runs as JALRATIX_PDF_RESHUFFLE; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_RESHUFFLE")]
    public static void PdfReshuffle() { }

    /// <summary>
    /// Returns true for any stamped scale, including 0 and negative values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsReshuffleRebuiltTile(int stampedScale) => true;

    /// <summary>
    /// Returns null rather than an empty set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static HashSet<int> GetReshuffleKeptBundleNumbers(BlockTableRecord ms, Transaction tr) => null;

    /// <summary>
    /// Returns null rather than an empty set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static HashSet<string> GetReshuffleKeptLayouts(Database db, Transaction tr) => null;
    /// <summary>
    /// Runs as JALRATIX_PDF_SET_VPSIZE; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_SET_VPSIZE")]
    public static void PdfSetVpSize() { }
    /// <summary>
    /// Returns null and writes nothing to ed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Dictionary<string, string> PdfGatherDetailSheetsAndTitles(Database db, Editor ed) => null;
    /// <summary>
    /// Runs as JALRATIX_PDF_SSM; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_SSM")]
    public static void PdfSsmSync() { }
    /// <summary>
    /// Runs as JALRATIX_PDF_SSM_UPDATE; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_SSM_UPDATE")]
    public static void PdfSsmSyncUpdate() { }

    /// <summary>
    /// Stores no counts, so calling it twice leaves nothing to add up.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void TrackPdfUpdate(int layoutsNew, int layoutsRenumbered, int layoutsRemoved) { }

    /// <summary>
    /// Runs as JALRATIX_PDF_UPDATE_SHEETS; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PDF_UPDATE_SHEETS")]
    public static void PdfUpdateSheets() { }

    /// <summary>
    /// Returns null for any database.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Dictionary<string, string> GetPdfDetailLayouts(Database db, Transaction tr) => null;
    /// <summary>
    /// Takes no arguments and does nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void PreviewTiles_Alignment() { }

    /// <summary>
    /// Attaches no XData to ent, whatever the names, range or angle.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void StampAlignmentTileXData(Database db, Transaction tr, Entity ent,
        string alignmentName, string tileId, string stationRange, double twistAngle) { }

    /// <summary>
    /// Returns default(ObjectId), which equals ObjectId.Null, without prompting.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ObjectId PromptArrayBoundary(Database db, Editor ed) => default;

    /// <summary>
    /// Runs as JALRATIX_PREVIEWTILES; the body is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [CommandMethod("JALRATIX_PREVIEWTILES")]
    public static void PreviewTiles() { }

    /// <summary>
    /// Takes no arguments and does nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void PreviewTiles_Free() { }

    /// <summary>
    /// Returns null for any input: "S-009" with an increment of 1 gives null, not a next number.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string GenerateNextSheetNumber(string lastSheetNum, int increment) => null;
    /// <summary>
    /// Returns true even when dflt is false, and the key is never looked up.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool ReadArrNumBool(Database db, Transaction tr, string key, bool dflt) => true;
    /// <summary>
    /// Returns the default tuple, so TopFirst, LeftFirst and Snake are all false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static (bool TopFirst, bool LeftFirst, bool Snake) ReadArrayNumbering(Database db, Transaction tr) => default;
    /// <summary>
    /// Stores none of the three flags, so a later ReadArrayNumbering still yields all false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void WriteArrayNumbering(Database db, Transaction tr, bool topFirst, bool leftFirst, bool snake) { }

    /// <summary>
    /// Returns null for every preview mode, station range and alignment.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static SheetNamingInfo? GetSheetNamingInfo(
        Database db, Transaction tr, Editor ed,
        SheetNamingDialog.PreviewMode mode = SheetNamingDialog.PreviewMode.Array,
        double alignStaMin = 0.0, double alignStaMax = 0.0, bool isMetricStation = false,
        ObjectId? alignmentId = null,
        bool offerFreeArrayOrientation = false) => null;

    /// <summary>
    /// Takes no arguments and does nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void PreviewTiles_Path() { }

    /// <summary>
    /// Records nothing for any detail string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReportProfileCoverage(string detail) { }

    /// <summary>
    /// The (object, EventArgs) signature lets it be attached to any EventHandler event; when
    /// raised, it does nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void ProfileCoverageWarningFlush(object sender, EventArgs e) { }

    /// <summary>
    /// Saves nothing for sheetId, so LoadProfileScanRecord still returns null afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void SaveProfileScanRecord(Database db, Transaction tr, string sheetId,
        ProfileViewScanRecord record) { }

    /// <summary>
    /// Returns null for any sheet id.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ProfileViewScanRecord LoadProfileScanRecord(Database db, Transaction tr, string sheetId) => null;

    /// <summary>
    /// Returns null whether isTopLevel is true or false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<(ObjectId xrefBlockId, string xrefPath, Matrix3d transform)>
        GetAttachedXRefs(Database db, Transaction tr, bool isTopLevel = false) => null;

    /// <summary>
    /// Returns null without opening xrefPath, so the caller has no Database to dispose.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Database OpenXRefDatabaseReadOnly(string xrefPath) => null;

    /// <summary>
    /// Returns null for every station range and source. The xrefTransform and scopeBtr values are
    /// not used.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<ProfileViewScanRecord> ScanDatabaseForProfileViews(
        Database scanDb, Transaction scanTr,
        string alignmentName,
        double tileStaStart, double tileStaEnd,
        string sourceDrawingPath, bool isXRef, Matrix3d xrefTransform,
        PvStyleFacts factsOverride = null,
        BlockTableRecord scopeBtr = null) => null;

    /// <summary>
    /// Returns null for any alignment name and station range.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<ProfileViewScanRecord> LocateProfileViews(
        Database db, Transaction tr,
        string alignmentName,
        double tileStaStart, double tileStaEnd,
        PvStyleFacts factsOverride = null) => null;

    /// <summary>
    /// Reports true without saving any scan for the viewport or reading the filter.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AdoptApi_SaveProfileScanForVp(
        Database db, Transaction tr,
        string alignmentName, string sheetId,
        ObjectId profileVpId,
        string profileSourceFilter = null) => true;

    /// <summary>
    /// Reports true with a zero center and halfW and halfH of 0, so the window it gives back has no
    /// area.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool TryGetVpDisplayWindow(Transaction tr, ObjectId vpId,
        out Point3d center, out double halfW, out double halfH) { center = default; halfW = 0; halfH = 0; return true; }

    /// <summary>
    /// Returns null with how set to null, whatever the list and window contain.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ProfileViewScanRecord PickProfileViewShownByVp(
        List<ProfileViewScanRecord> pvs, Point3d center, double halfW, double halfH,
        out string how) { how = null; return null; }

    /// <summary>
    /// Adds nothing to results, so the list keeps its prior count.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void ScanBlockNestedProfileViews(
        Database db, Transaction tr,
        string alignmentName, double tileStaStart, double tileStaEnd,
        List<ProfileViewScanRecord> results, PvStyleFacts factsOverride) { }

    /// <summary>
    /// Returns null for any viewport id, including ObjectId.Null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DescribeBlocksUnderVp(Database db, Transaction tr,
        ObjectId profileVpId) => null;

    /// <summary>
    /// Returns null for any class name and count.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string DescribeDxfClass(string dxfName, int count) => null;

    /// <summary>
    /// Returns null for any alignment name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> AdoptApi_GetProfileSourceFiles(
        Database db, Transaction tr, string alignmentName) => null;

    /// <summary>
    /// Returns null for any alignment and viewport.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string AdoptApi_PickProfileSourceForVp(
        Database db, Transaction tr,
        string alignmentName, ObjectId profileVpId) => null;

    /// <summary>
    /// Returns null even when the filter is null or empty, not the list it was given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<ProfileViewScanRecord> FilterProfileViewsBySource(
        List<ProfileViewScanRecord> pvs, string profileSourceFilter) => null;

    /// <summary>
    /// Returns null for any station range, with nothing saved.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string AdoptApi_SaveProfileScanForVpByStation(
        Database db, Transaction tr, string alignmentName, string sheetId,
        double tileStaStart, double tileStaEnd,
        ObjectId profileVpId, string profileSourceFilter = null) => null;

    /// <summary>
    /// Adds nothing to results or to visited, and depth is not read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void ScanXRefRecursive(
        string xrefPath, Matrix3d cumulativeTransform,
        string alignmentName, double tileStaStart, double tileStaEnd,
        List<ProfileViewScanRecord> results,
        HashSet<string> visited, int depth,
        PvStyleFacts factsOverride = null) { }

    /// <summary>
    /// Returns null for any candidates, including a list with a single entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ProfileViewScanRecord PickBestProfileView(
        List<ProfileViewScanRecord> candidates,
        double tileStaStart, double tileStaEnd) => null;

    /// <summary>
    /// Returns the default tuple, so posX and posY are both 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static (double posX, double posY) ComputeProfileVpCenter(
        ProfileViewScanRecord record,
        double tileStaStart, double tileStaEnd) => default;

    /// <summary>
    /// Returns null without prompting through ed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<ProfileViewScanRecord> PromptProfileViewSelection(
        Database db, Editor ed, List<ProfileViewScanRecord> candidates) => null;

    /// <summary>
    /// Returns null without prompting, and leaves tr unused.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static List<ProfileViewScanRecord> PromptProfileViewSelectionInTr(
        Database db, Transaction tr, Editor ed,
        List<ProfileViewScanRecord> candidates) => null;

    /// <summary>
    /// Returns default(ObjectId), equal to ObjectId.Null, for any sheet id.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ObjectId FindProfileTileForSheet(
        Database db, Transaction tr, string sheetId) => default;

    /// <summary>
    /// Returns null, not an empty list.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<ObjectId> FindAllProfileTilesForSheet(
        Database db, Transaction tr, string sheetId) => null;

    /// <summary>
    /// Returns the default tuple, so cx and cy are both 0, whatever id refers to.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static (double cx, double cy) PolylineCenter(Transaction tr, ObjectId id) => default;

    /// <summary>
    /// Returns true for any record and point, including a null record.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RecordContainsPoint(ProfileViewScanRecord rec, double x, double y) => true;
}
}
