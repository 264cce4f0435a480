/*
 * Adds a group of static members to the partial class SheetAgentCommands. Three of them are
 * registered as AutoCAD commands through CommandMethod: JALRATIX_SHEET_SET, JALRATIX_SSM_UPDATE
 * and JALRATIX_STANDARDIZE. Every member here either has an empty body or returns a fixed value
 * such as true, null, 0 or default. None of them reads its arguments, changes the database,
 * transaction or sheet set objects, or shares state with another member, so no call order is
 * required among them. Each is marked NoInlining, so the JIT keeps every one as a separate call.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Net.Http;
using System.Runtime.CompilerServices;
using ExcelDataReader;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Microsoft.Win32;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Exception = System.Exception;
using Interop = Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.PlottingServices;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        /// <summary>
        /// Does nothing with the transaction, the viewport or the four size and center values, so
        /// the viewport stays exactly as it was passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static void RemoveOurSecondaryClip(Transaction tr, Viewport vp, double w, double h, double cx, double cy)
        {

        }

        /// <summary>
        /// Reports success for every combination of arguments without creating or changing any clip
        /// geometry, so a caller that branches on the result always takes the success path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool ApplySecondaryTemplateClip(Database db, Transaction tr,
            BlockTableRecord psBtr, Viewport vp, string sheetId, SecondaryAreaShape shape,
            double w, double h, double cx, double cy, Editor ed)
        {

            return true;
        }

        /// <summary>
        /// Leaves the database untouched, whatever value matchlinesChanged has.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MarkSharedSettingChanged(Database db, Transaction tr, bool matchlinesChanged)
        {

        }

        /// <summary>
        /// Returns null for any document, so a caller that formats or dereferences the result must
        /// handle null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string QueueWorkflowUpdate(Document doc, Database db)
        {

            return null;
        }

        /// <summary>
        /// The null! only silences the nullable-reference warning; callers still receive null, and
        /// attOnly has no effect on that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SheetAddOnSet ReadDefinedAddOns(Database db, Transaction tr,
            BlockTableRecord tplPs, bool attOnly = false)
        {
            return null!;
        }

        /// <summary>
        /// Answers true for any block name, including null, because tplPs is never searched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TemplateCarriesBlock(Transaction tr, BlockTableRecord tplPs, string blockName)
        {

            return true;
        }

        /// <summary>
        /// Yields null rather than an empty list, so iterating over the result without a null check
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> SheetAddOnGaps(
            Transaction tr, BlockTableRecord ps, SheetAddOnSet def)
        {
            return null!;
        }

        /// <summary>
        /// Ignores twist, scale and the manifest entry, and never invokes the fillAttributes
        /// callback; the result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> ApplySheetAddOns(Database db, Transaction tr, Editor ed,
            BlockTableRecord tplPs, BlockTableRecord ps, SheetAddOnSet def,
            double twist, int scale, SheetIndexEntry me,
            Action<BlockTableRecord> fillAttributes)
        {
            return null!;
        }

        /// <summary>
        /// Returns null instead of a per-layout dictionary; neither the manifest nor skipLayouts is
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, List<string>>
            ApplyAddOnsToCovers(Database db, Transaction tr, Editor ed,
                BlockTableRecord tplPs, SheetAddOnSet def,
                Dictionary<string, SheetIndexEntry> manifest,
                ICollection<string> skipLayouts)
        {
            return null!;
        }

        /// <summary>
        /// Behaves the same way as ApplyAddOnsToCovers and returns null; importedSheets and
        /// fallbackScale are unused, so a fallbackScale of 50 changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, List<string>>
            ApplyAddOnsToPlanSheets(Database db, Transaction tr, Editor ed,
                BlockTableRecord tplPs, SheetAddOnSet def,
                Dictionary<string, SheetIndexEntry> manifest,
                ICollection<string> skipLayouts,
                List<SheetData> importedSheets,
                int fallbackScale)
        {
            return null!;
        }

        /// <summary>
        /// Returns null for the PDF sheets as well, whatever skipLayouts holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, List<string>>
            ApplyAddOnsToPdfSheets(Database db, Transaction tr, Editor ed,
                ICollection<string> skipLayouts)
        {
            return null!;
        }

        /// <summary>
        /// Ignores the prefix and returns a null list rather than an empty one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> PdfDetailSheetNames(
            Database db, Transaction tr, string prefix, ICollection<string> skipLayouts)
        {
            return null!;
        }

        /// <summary>
        /// Reports zero placements even when done holds entries, and writes nothing to the editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int LogAddOnsPlaced(Editor ed, Dictionary<string, List<string>> done)
        {
            return 0;
        }

        /// <summary>
        /// Returns a null viewport for any handle string, including one that names a real viewport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Viewport SheetViewportOf(Database db, Transaction tr, BlockTableRecord ps, string handle)
        {
            return null!;
        }

        /// <summary>
        /// Returns true with both lo and ps set to null; the mode argument is not used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool TryOpenSheet(Database db, Transaction tr, string name,
            out Layout lo, out BlockTableRecord ps, OpenMode mode = OpenMode.ForRead)
        {
            lo = null!; ps = null!;
            return true;
        }

        /// <summary>
        /// Looks up no layout and returns null, whichever mode is requested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BlockTableRecord TemplatePaperSpaceOf(Database db, Transaction tr,
            OpenMode mode = OpenMode.ForRead)
        {
            return null!;
        }

        /// <summary>
        /// Each of the four tag predicates here matches every input, so IsPerSheetTag("X") and
        /// IsSectorAreaTag(null) are both true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsPerSheetTag(string tag)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsSheetTitleTag(string rawTag)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsSectorAreaTag(string rawTag)
        {
            return true;
        }

        /// <summary>
        /// Treats every value, including null, as a placeholder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsPlaceholderValue(string v)
        {
            return true;
        }

        /// <summary>
        /// Never opens dwgPath and returns a null dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, string> ReadProjectWideTbValues(string dwgPath)
        {
            return null!;
        }

        /// <summary>
        /// Returns a null name for any block reference, whether or not it is dynamic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string EffectiveBlockName(Transaction tr, BlockReference br)
        {
            return null!;
        }

        /// <summary>
        /// The expression body yields default(SheetOrientation) for every alignment id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SheetOrientation ReadSheetOrientation(Database db, Transaction tr, string alignGuid)
            => default!;

        /// <summary>
        /// Stores nothing, so a following ReadSheetOrientation still yields the default rather than
        /// the orientation just written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSheetOrientation(Database db, Transaction tr,
            string alignGuid, SheetOrientation orientation) { }

        /// <summary>
        /// Reports true for every alignment id, including ObjectId.Null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadFollowModelSpaceElection(Database db, ObjectId alignmentId)
        {
            return true;
        }

        /// <summary>
        /// Discards the follow flag, so ReadFollowModelSpaceElection still answers true after a
        /// write of false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteFollowModelSpaceElection(Database db, ObjectId alignmentId, bool follow)
        {

        }

        /// <summary>
        /// Returns a null tuple, so HasValue is false and no cos or sin pair is produced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (double cos, double sin)? FixedTileDirectionFor(Database hostDb, Transaction tr, string alignGuid)
        {
            return null;
        }

        /// <summary>
        /// Both overloads return a null bool?, so a caller's tests of == true and == false are both
        /// false; dictName plays no part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool? ReadFreeArrayFollowElection(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool? ReadFreeArrayFollowElection(Database db, Transaction tr, string dictName)
        {
            return null;
        }

        /// <summary>
        /// Both write overloads discard follow and dictName, so the matching reads above still
        /// return null afterward.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteFreeArrayFollowElection(Database db, Transaction tr, bool follow)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteFreeArrayFollowElection(Database db, Transaction tr, bool follow, string dictName)
        {

        }

        /// <summary>
        /// Returns zero for either value of followModelSpace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double FreeArrayTileDirection(Database db, Transaction tr, bool followModelSpace)
        {
            return 0;
        }

        /// <summary>
        /// The cover reads return null both with and without a transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool? ReadCoverFollowElection(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool? ReadCoverFollowElection(Database db)
        {
            return null;
        }

        /// <summary>
        /// Discards the flag, so both ReadCoverFollowElection overloads keep returning null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteCoverFollowElection(Database db, bool follow)
        {

        }

        /// <summary>
        /// Gives a twist of zero for any database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CoverViewportTwist(Database db, Transaction tr)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 and leaves all four ref arguments as they came in: a boundaryW of 420, a
        /// boundaryH of 297 and a center of (10, 20) come back unchanged. coverTiles is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ApplyCoverViewFrame(Database db, Transaction tr,
            List<Polyline> coverTiles,
            ref double boundaryW, ref double boundaryH,
            ref double centerX, ref double centerY)
        {
            return 0;
        }

        /// <summary>
        /// Returns true with center at the Point2d default of (0, 0) and with along and across both
        /// 0, whatever tiles and twist are given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TryTilesBoxInViewFrame(IEnumerable<Polyline> tiles, double twist,
            out Point2d center, out double along, out double across)
        {
            center = default;
            along = default;
            across = default;
            return true;
        }

        /// <summary>
        /// Returns a null twist for every alignment GUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double? FollowModelSpaceTwistFor(Database hostDb, Transaction tr, string alignGuid)
        {
            return null;
        }

        /// <summary>
        /// CommandMethod registers this public static method with AutoCAD, so typing
        /// JALRATIX_SHEET_SET runs it; its empty body makes the command return at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_SHEET_SET")]
        public static void SheetSetManager() { }

        /// <summary>
        /// Creates nothing; the editor, the path, the layouts and the titles all go unused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SSM_CreateNew(Editor ed, string drawingPath, List<string> layouts, Dictionary<string, string> sheetTitles)
        {

        }

        /// <summary>
        /// Because the body reads no argument, leaving preResolvedDstPath at its default of null
        /// makes no difference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SSM_AddToExisting(Editor ed, string drawingPath, List<string> layouts, Dictionary<string, string> sheetTitles, string preResolvedDstPath = null)
        {

        }

        /// <summary>
        /// Returns null for any pair of manifest number and layout name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string SsmExpectedNumber(string manifestSheetNo, string layoutName)
        {
            return null;
        }

        /// <summary>
        /// Both this method and SSM_NumberFor return null, so no layout ever gets a sheet number
        /// from the manifest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dictionary<string, string> SSM_ManifestNumbers(Database db)
        {
            return null!;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string SSM_NumberFor(IDictionary<string, string> numbers, string layoutName)
        {
            return null;
        }

        /// <summary>
        /// Reads no stamp from the sheet and returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PcSsmReadSheetStamp(Interop.IAcSmSheet sheet)
        {
            return null;
        }

        /// <summary>
        /// Writes nothing to the sheet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PcSsmWriteSheetStamp(Interop.IAcSmSheet sheet)
        {

        }

        /// <summary>
        /// Adds no sheet and returns a null component; the optional title, number and appendAfter
        /// values are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Interop.IAcSmComponent SSM_AddSheet(Interop.IAcSmSubset container, string layoutName, string drawingPath, Interop.IAcSmDatabase ssmDb, string sheetTitle = null, Interop.IAcSmComponent appendAfter = null, string sheetNumber = null)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any sibling set, even one that contains newLayout itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string SSM_NearestSibling(string newLayout, IEnumerable<string> siblingLayouts)
        {
            return null;
        }

        /// <summary>
        /// The last-component, name-collection, subset-listing and prefix helpers down to
        /// SSM_ExtractPrefix all return null instead of an empty collection or string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Interop.IAcSmComponent SSM_LastComponentIn(Interop.IAcSmSubset container)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static HashSet<string> SSM_CollectSheetNames(Interop.IAcSmSubset container)
        {
            return null!;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dictionary<string, Interop.IAcSmSubset> SSM_ListSubsets(Interop.IAcSmSubset container)
        {
            return null!;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string SSM_ExtractPrefix(string layoutName)
        {
            return null!;
        }

        /// <summary>
        /// This is the command-line entry point for re-syncing the sheet set. It is registered
        /// under its own name, separate from the JALRATIX_SHEET_SET command above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_SSM_UPDATE")]
        public static void SSM_SyncSheetSet() { }

        /// <summary>
        /// Of its nineteen parameters, twelve are optional, and none is read. collisionsOut and
        /// titleOutcomes are not filled, so a list or dictionary supplied by the caller stays as it
        /// was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SSM_SyncCore(Document doc, Database db, Editor ed, string drawingPath, Dictionary<string, string> sheets, string dstPath, string tag, bool silent = false, string subsetName = null, bool applyPageFields = true, bool appendToSubset = false, bool evaluateFieldsNow = false, List<string> collisionsOut = null, ICollection<string> ownedLayouts = null, string subsetId = null, bool sortOwnedAfterSync = true, bool twoWayTitles = false, IDictionary<string, string> agreedTitles = null, IDictionary<string, string> titleOutcomes = null)
        {

        }

        /// <summary>
        /// The link lookup and the file search both return null, the count returns 0, and the
        /// open-database search returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string SSM_LinkedDstForDrawing(string drawingPath)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string SSM_FindDstFile(string drawingPath, Editor ed)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SSM_CountSheetsInDst(string dstPath, Interop.IAcSmSheetSetMgr mgr)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Interop.AcSmDatabase SSM_FindOpenDb(Interop.IAcSmSheetSetMgr mgr, string dstPath)
        {
            return null;
        }

        /// <summary>
        /// Finds or creates no subset and returns null for any name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Interop.IAcSmSubset SSM_FindOrCreateSubset(Interop.IAcSmSubset container, string name)
        {
            return null;
        }

        /// <summary>
        /// Returns true without checking the subset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SSM_EnsureNewSheetLocation(Interop.IAcSmSubset subset)
        {
            return true;
        }

        /// <summary>
        /// Reports that zero subsets were repaired.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SSM_RepairSubsetLocations(Interop.IAcSmSubset root)
        {
            return 0;
        }

        /// <summary>
        /// Returns null, the unknown state, for every sheet and drawing path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool? SSM_SheetIsInDrawing(Interop.IAcSmSheet sheet, string drawingPath)
        {
            return null;
        }

        /// <summary>
        /// Adds no tombstones; the read below returns null rather than an empty list, and the clear
        /// does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SSM_AddRemovalTombstones(Database db, Transaction tr, IEnumerable<string> layoutNames)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> SSM_ReadRemovalTombstones(Database db, Transaction tr)
        {
            return null!;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SSM_ClearRemovalTombstones(Database db, Transaction tr)
        {

        }

        /// <summary>
        /// Both permission checks return true for all six combinations of the three-state bool? and
        /// the bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SSM_MayRemoveSheet(bool? sheetIsInThisDrawing, bool layoutIsOwned)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SSM_MayWriteSheet(bool? sheetIsInThisDrawing, bool layoutIsOwned)
        {
            return true;
        }

        /// <summary>
        /// Returns default(SsmTitleVerdict) for any three titles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SsmTitleVerdict SSM_ResolveTitle(string drawingTitle, string ssmTitle, string agreedTitle)
            => default!;

        /// <summary>
        /// Shows no prompt and returns null, even when conflicts is non-empty and silent is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dictionary<string, bool> SSM_PromptTitleConflicts(Editor ed,
            List<(string layout, string drawingTitle, string ssmTitle)> conflicts, bool silent)
        {
            return null!;
        }

        /// <summary>
        /// Reconciles nothing and returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dictionary<string, string> SSM_ReconcileTitlesWithSet(Document doc, Database db,
            Editor ed, string dstPath, string drawingPath,
            IDictionary<string, string> sheets, IDictionary<string, string> agreed,
            ICollection<string> ownedLayouts, bool silent, string tag)
        {
            return null!;
        }

        /// <summary>
        /// The drawing-name and sheet-collection lookups both return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string SSM_SheetDrawingName(Interop.IAcSmSheet sheet)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dictionary<string, (Interop.IAcSmSubset container, Interop.IAcSmSheet sheet)>
            SSM_CollectSheetObjects(Interop.IAcSmSubset container)
        {
            return null!;
        }

        /// <summary>
        /// Removes nothing from the container.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SSM_RemoveSheet(Interop.IAcSmSubset container, Interop.IAcSmSheet sheet)
        {

        }

        /// <summary>
        /// Returns a null property name for any layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string SsmPagePropFor(string layoutName)
        {
            return null;
        }

        /// <summary>
        /// Both of these tag predicates are true for every tag, so a single tag counts as both a
        /// total-sheets tag and a page-number tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTotalSheetsTag(string rawTag)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsPageNumberTag(string rawTag)
        {
            return true;
        }

        /// <summary>
        /// Returns null instead of an ordered list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<(Interop.IAcSmSheet sheet, string layout)> SSM_CollectSheetsOrdered(Interop.IAcSmSubset container)
        {
            return null!;
        }

        /// <summary>
        /// Sets no property; the flags and the owner are unused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SSM_SetCustomProp(Interop.IAcSmCustomPropertyBag bag, Interop.IAcSmPersist owner,
            string name, string value, Interop.PropertyFlags flags, Editor ed)
        {

        }

        /// <summary>
        /// Reports true without adding a field to attRef.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool SSM_InjectField(Transaction tr, AttributeReference attRef, string fieldCode, Editor ed)
        {
            return true;
        }

        /// <summary>
        /// Stamps no link, while SSM_IsDrawingLinkedToSsm and SSM_LinkedSetHasAllBuiltSheets still
        /// return true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SSM_StampDrawingLink(Database db, string dstPath)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SSM_IsDrawingLinkedToSsm(Database db)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SSM_LinkedSetHasAllBuiltSheets(Database db)
        {
            return true;
        }

        /// <summary>
        /// Leaves the names set unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CollectSheetKeysRecursive(Interop.IAcSmSubset container, HashSet<string> names)
        {

        }

        /// <summary>
        /// Applies no fields, and evaluateNow has no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SSM_ApplyPageFields(Document doc, Database db, Editor ed,
                                                  string dstPath, string drawingPath,
                                                  bool evaluateNow = false)
        {

        }

        /// <summary>
        /// Registered as the JALRATIX_STANDARDIZE command; its empty body makes it return at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_STANDARDIZE")]
        public static void Standardize() { }

        /// <summary>
        /// Ignores the divergence it is given and changes neither the document nor the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void HandleDismiss(Document doc, Database db, Editor ed,
            StandardizationDirtyDetector.Divergence div)
        {

        }
    }
}
