/*
 * Declares keymap style, variable override, viewport normalization, XREF preflight, north arrow,
 * one-order tile and neighbor members of SheetAgentCommands. Each body here either does nothing or
 * hands back a fixed value. Readers get null, default tuples, zero, ObjectId.Null or a constant
 * bool whatever Database, Transaction, viewport or geometry they pass. Writers leave the drawing,
 * the named object dictionary, the registry and config files as they were. No member calls another
 * and none keeps state, so call order has no effect; every member is marked NoInlining, so the JIT
 * keeps each one as a separate call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        #region Keymap label twist and style extension

        /// <summary>
        /// Ignores all three arguments, so no increment is saved and a later read cannot see one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SaveMatchlineLocOptIncrement(Database db, Transaction tr, double increment) { }

        /// <summary>
        /// Yields null for every increment and for both metric and imperial, so code that shows the
        /// text has to handle null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string DescribeMatchlineLocOpt(double increment, bool metric) => null;

        /// <summary>
        /// Always null, so callers get no MatchlineStyle object from this path and must handle
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MatchlineStyle GetEffectiveMatchlineStyle(Database db, Transaction tr) => null;

        /// <summary>
        /// The default tuple is day 0, color null, lineType null and inches 0, for any drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (double day, string color, string lineType, double inches) GetPreImportMatchlineStyle(
            Database db, Transaction tr) => default;

        /// <summary>
        /// Both left and right come back null, so the pair holds no matchline words.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string left, string right) GetPreImportMatchlineWords(
            Database db, Transaction tr) => default;

        /// <summary>
        /// Ignores the slot, so for slot 1 or slot 5 alike the result is the enum's zero value with
        /// 0 degrees.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (KeymapTwistMode mode, double degrees) ReadKeymapTwistFromNod(
            Database db, Transaction tr, int slot) => default;

        /// <summary>
        /// Writes nothing for any slot, mode or angle, so ReadKeymapTwistFromNod still gives its
        /// default afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteKeymapTwistToNod(
            Database db, Transaction tr, int slot,
            KeymapTwistMode mode, double degrees) { }

        /// <summary>
        /// Clears nothing; since the write above stores nothing either, there is no stored twist
        /// left to remove.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearKeymapTwistNod(
            Database db, Transaction tr, int slot) { }

        /// <summary>
        /// Gives 0 whatever view twist the drawing holds, so code that adds it to an angle leaves
        /// the angle unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ReadModelSpaceViewTwist(Database db, Transaction tr) => 0;

        /// <summary>
        /// The fallback is not used: a call with fallback 100 still yields 0, so a caller dividing
        /// by the result must guard against zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadPreviewScale(Database db, Transaction tr, int fallback) => 0;

        /// <summary>
        /// Zero radians for every slot, matching the zero degrees from ReadKeymapTwistFromNod.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ResolveKeymapTwistRadians(Database db, Transaction tr, int slot) => 0;

        /// <summary>
        /// Null whatever the named object dictionary holds, so code that reads a style from it has
        /// to handle null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapLabelStyle ReadKeymapLabelStyleFromNod(
            Database db, Transaction tr) => null;

        /// <summary>
        /// Stores none of the text style name or the two heights, so the reader above still gives
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteKeymapLabelStyleToNod(
            Database db, Transaction tr,
            string textStyle, double titleHeight, double scaleHeight) { }

        /// <summary>
        /// Always null, so no label style comes from user configuration either.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapLabelStyle ReadKeymapLabelStyleFromUserConfig() => null;

        /// <summary>
        /// Comes back as textStyle null with titleHeight 0 and scaleHeight 0, so text created from
        /// it would have zero height unless the caller substitutes a value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string textStyle, double titleHeight, double scaleHeight) GetEffectiveKeymapLabelStyle(
            Database db, Transaction tr) => default;

        /// <summary>
        /// The same (null, 0, 0) tuple as the effective style, so a before-and-after comparison
        /// finds no difference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string textStyle, double titleHeight, double scaleHeight) GetPreImportKeymapLabelStyle(
            Database db, Transaction tr) => default;

        /// <summary>
        /// The default ObjectId for any name, including null or an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ObjectId ResolveTextStyleIdOrStandard(
            Database db, Transaction tr, string name) => default;

        /// <summary>
        /// Writes nothing; the overload below that takes a dictionary name also writes nothing, so
        /// neither path stores a hatch style.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteKeymapHatchStyleToNod(Database db, Transaction tr,
            KeymapHatchStyle style) { }

        /// <summary>
        /// The dictName argument is not read, so naming a different dictionary changes nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteKeymapHatchStyleToNod(Database db, Transaction tr,
            KeymapHatchStyle style, string dictName) { }

        /// <summary>
        /// Null; the overload taking a dictionary name gives null as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapHatchStyle ReadKeymapHatchStyleFromNod(
            Database db, Transaction tr) => null;

        /// <summary>
        /// Null for every dictName, matching the plain overload above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapHatchStyle ReadKeymapHatchStyleFromNod(
            Database db, Transaction tr, string dictName) => null;

        /// <summary>
        /// Leaves the registry unchanged, so ReadKeymapHatchStyleFromRegistry still yields null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteKeymapHatchStyleToRegistry(KeymapHatchStyle style) { }

        /// <summary>
        /// Null whatever the registry holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapHatchStyle ReadKeymapHatchStyleFromRegistry() => null;

        /// <summary>
        /// Null, so none of the three hatch style sources (dictionary, registry, user config)
        /// supplies a style.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapHatchStyle ReadKeymapHatchStyleFromUserConfig() => null;

        /// <summary>
        /// Records nothing, so it can be called any number of times with the same (lack of) effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RecordEffectiveStyleFamiliesOnce(Database db, Transaction tr) { }

        /// <summary>
        /// Null, like the role-specific overload below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapHatchStyle GetEffectiveKeymapHatchStyle(Database db, Transaction tr)
            => null;

        /// <summary>
        /// The vpRole string is not read, so every viewport role gets null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static KeymapHatchStyle GetEffectiveKeymapHatchStyle(
            Database db, Transaction tr, string vpRole) => null;

        /// <summary>
        /// Gives pattern null, scale 0 and angle 0; a hatch scale of 0 has to be replaced before it
        /// is used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string pattern, double scale, double angle) GetPreImportKeymapHatchStyle(
            Database db, Transaction tr) => default;
        #endregion
        #region FIELD GST stamp variable override extension
        /// <summary>
        /// Applies none of the selected variables and reports 0, even when the dictionary has
        /// entries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ApplyVariableOverridesToNod(
            Database db, Transaction tr, IDictionary<string, string> selectedVars) => 0;

        /// <summary>
        /// Reports success without parsing vars[key] and without calling apply, so a caller that
        /// counts true results counts every key, even one absent from vars.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryApplyDouble(
            IDictionary<string, string> vars,
            string key, Action<double> apply) => true;

        /// <summary>
        /// Like TryApplyDouble: yields true and never invokes apply, so no string value reaches its
        /// target.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryApplyString(
            IDictionary<string, string> vars,
            string key, Action<string> apply) => true;
        #endregion
        #region Tool command stubs


        /// <summary>
        /// CommandMethod registers JALRATIX_NORMALIZE_VP with AutoCAD. Running it makes no change
        /// to the drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_NORMALIZE_VP")]
        public void JalratixNormalizeVp() { }

        /// <summary>
        /// Takes the drift list but neither reads it nor touches the viewports, so the stored
        /// viewport values stay as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NormalizeVpToStored(Document doc, Editor ed, Database db,
            List<SheetAgentCommands.VpDriftInfo> driftList) { }

        /// <summary>
        /// Leaves every tile polyline unchanged, whatever the drift list contains.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NormalizeTilesToMatchVp(Document doc, Editor ed, Database db,
            List<SheetAgentCommands.VpDriftInfo> driftList) { }

        /// <summary>
        /// Neither the previous target nor the previous center is written back, so the viewport
        /// keeps its current aim.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RestoreOversizedAim(Viewport vp, Point3d? prevTarget,
            Point2d prevCenter, string layoutName) { }

        /// <summary>
        /// Null instead of a point array, so code that loops over the model-space boundary has to
        /// check for null first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Point2d[] TransformClipBoundaryToModel(Viewport vp, Transaction tr,
            double scale, double twist, Point3d viewTarget, Polyline tilePline) => null;

        /// <summary>
        /// Yields true for every tile, for both values of isMv.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TileIsReadInPathOrder(Database db, Transaction tr,
            bool isMv, Polyline tile) => true;

        /// <summary>
        /// Null for any scale, twist and target.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Point2d[] TransformVpRectToModel(Viewport vp,
            double scale, double twist, Point3d viewTarget) => null;

        /// <summary>
        /// Null for every center and size, so no polyline is created or added to a block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Polyline CreateRectanglePolyline(double ctrX, double ctrY, double w, double h) => null;

        // 2.0.16 XREF preflight

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<XRefCoordinateRecord> ScanXRefInsertions(Database db, Transaction tr, Editor ed) => null;

        /// <summary>
        /// Shows no prompt and yields null, even when records has exactly one entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static XRefCoordinateRecord PromptMasterXRefSelection(Editor ed,
            List<XRefCoordinateRecord> records) => null;

        /// <summary>
        /// Stores none of the records, the master name or the confidence value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteXRefBaselines(Database db, Transaction tr,
            List<XRefCoordinateRecord> records, string masterXRefName, double confidence) { }

        /// <summary>
        /// masterName null and rotation 0, which gives a zero-radian rotation to anything built on
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string masterName, double rotation) ReadMasterXRefRotation(Database db, Transaction tr) => default;

        /// <summary>
        /// Scans nothing and gives a confidence of 0; silent has no effect because nothing is
        /// printed either way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double RunXRefPreflight(Database db, Transaction tr, Editor ed, bool silent = false) => 0;

        /// <summary>
        /// Runs no preflight, places no indicators and yields 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double RunPreflightAndPlaceIndicators(Database db, Transaction tr, Editor ed, bool silent = false) => 0;

        /// <summary>
        /// Removes nothing and so reports 0 removed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int RemoveNaVerifyIndicators(Database db, Transaction tr) => 0;

        /// <summary>
        /// Null, not an empty set, so a Contains call on the result would throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static HashSet<string> CollectLiveXrefBtrNames(Database db, Transaction tr) => null;

        /// <summary>
        /// Always true, so any check built on it treats the baselines as stale in every drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreXRefBaselinesStale(Database db, Transaction tr) => true;

        /// <summary>
        /// Registered as JALRATIX_XREF_PREFLIGHT. Running it makes no change and prints nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_XREF_PREFLIGHT")]
        public static void JalratixXRefPreflight() { }

        // 2.0.16 NA override command + helpers — per-layout manual override

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_NA_OVERRIDE")]
        public static void JalratixNaOverride() { }

        /// <summary>
        /// Sets ambiguous to false and yields a null viewport, so a null check matters more here
        /// than the ambiguous flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Viewport SelectPrimaryViewport(BlockTableRecord psBtr, Transaction tr, out bool ambiguous) { ambiguous = false; return null; }

        /// <summary>
        /// Yields 0 for any pair: twist 0.5 and rotation 0.2 give 0, not a sum or difference of the
        /// two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ComputeNorthArrowAngle(double vpTwistRadians, double xrefRotationRadians) => 0;

        /// <summary>
        /// Zero radians, matching the rotation half of ReadMasterXRefRotation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetMasterXRefRotation(Database db, Transaction tr, Editor ed) => 0;

        /// <summary>
        /// Stores nothing, so ReadNorthArrowRecord still gives null for this layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteNorthArrowRecord(Database db, Transaction tr, NorthArrowRecord rec) { }

        /// <summary>
        /// Null for every layout name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static NorthArrowRecord ReadNorthArrowRecord(Database db, Transaction tr,
            string layoutName) => null;

        /// <summary>
        /// Null rather than a name, so text built from it has to allow for null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetDesignerName() => null;

        /// <summary>
        /// Null for any drawing, so the config file read and write below have no path to act on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetNaConfigFilePath(Database db) => null;

        /// <summary>
        /// Null, not an empty dictionary, so lookups on the result need a null check first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Dictionary<string, object> ReadNaConfigFile(string configPath) => null;

        /// <summary>
        /// Writes nothing to disk for any path or contents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteNaConfigFile(string configPath, Dictionary<string, object> config) { }

        /// <summary>
        /// Gives angle 0, manual false, designer null and capturedUtc DateTime.MinValue, so every
        /// layout reads as having no manual override.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (double angleDeg, bool manual, string designerName, DateTime capturedUtc)
            ReadNaOverride(Database db, string layoutName) => default;

        /// <summary>
        /// Records no angle, so ReadNaOverride still reports manual false for the layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteNaOverride(Database db, string layoutName, double angleDeg) { }

        /// <summary>
        /// Clears nothing; with the write above storing nothing there is nothing to clear.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearAllNaOverrides(Database db) { }

        /// <summary>
        /// Removes nothing for any layout name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveNaOverride(Database db, string layoutName) { }

        /// <summary>
        /// Sets xdataRole to null and yields no block reference, even on layouts that hold a north
        /// arrow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static BlockReference FindNorthArrowOnLayout(BlockTableRecord psBtr,
            Transaction tr, out string xdataRole) { xdataRole = null; return null; }

        /// <summary>
        /// False for every layout, so any check built on it finds no placed north arrow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LayoutHasPlacedNa(BlockTableRecord psBtr, Transaction tr) => false;

        /// <summary>
        /// False on every layout, the same as LayoutHasPlacedNa.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LayoutHasPlacedSb(BlockTableRecord psBtr, Transaction tr) => false;

        /// <summary>
        /// Sets vpHandleStr to null and gives zero twist, so there is no viewport handle to record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetPrimaryVpTwistOnLayout(BlockTableRecord psBtr,
            Transaction tr, out string vpHandleStr) { vpHandleStr = null; return 0; }

        // 2.0.16 NA verify + indicator placement

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [CommandMethod("JALRATIX_VERIFY_NA")]
        public static void JalratixVerifyNa() { }

        /// <summary>
        /// ObjectId.Null for any radius, so no block definition is made or found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ObjectId EnsureNaIndicatorBlockDef(Database db, Transaction tr, double radius) => ObjectId.Null;

        /// <summary>
        /// Places nothing: the tile, angle and label are not read and the drawing is unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PlaceNaVerifyIndicator(Database db, Transaction tr, Editor ed,
            Polyline tilePolyline, double computedAngleRad, string label) { }

        /// <summary>
        /// found is false and rotation 0, with or without a tile handle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool found, double rotationRadians) ReadNaIndicatorRotation(
            Database db, Transaction tr, string tileHandle = null) => default;

        /// <summary>
        /// Removes nothing, like RemoveNaVerifyIndicators.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveAllNaIndicators(Database db, Transaction tr) { }

        // 2.0.16 ORDER indicator read helper

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static OneOrderMark ReadOneOrderMark(Entity ent) => default;

        // 2.0.16 OneOrder tile handling

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsOneOrderTile(Polyline pl) => true;

        /// <summary>
        /// Sets direction to NaN and yields false, so a caller has to test the bool before using
        /// direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TryGetOneOrderDirection(Polyline pl, out double direction)
        { direction = double.NaN; return false; }

        /// <summary>
        /// Gives 0 even when stampDirection is given: a stamped 1.2 still yields 0, and the ordered
        /// points and offset are not read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double OneOrderDirection(Point2d[] ordered, double firstEdgeOffset,
            double stampDirection = double.NaN) => 0;

        /// <summary>
        /// Yields true without writing a new stamp to the polyline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RestampOneOrderDirection(Database db, Transaction tr, Polyline pl)
            => true;

        /// <summary>
        /// True for every polyline and tile info.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool OneOrderTileEditedAsRectangle(Polyline pl, StandardTileInfo info)
            => true;

        /// <summary>
        /// True for any input, the same as the one-order check above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ProfileTileEditedAsRectangle(Polyline pl, StandardTileInfo info)
            => true;

        /// <summary>
        /// True for any array, including fewer than four points or null, since p is not read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsRectangleAnyOrder(Point2d[] p) => true;

        /// <summary>
        /// Sets info to its default and yields false, so no tile counts as a one-order tile here,
        /// and isForeign has no effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TryOneOrderTileInfo(Polyline tpl, string sheetId, string sheetName,
            int scale, out TileInfo info, bool isForeign = false)
        { info = default; return false; }

        /// <summary>
        /// Zero radians for any tile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetControlTileRotation(Polyline tile) => 0;

        /// <summary>
        /// Sets exact to false and gives 0, so the rotation is flagged as not exact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetControlTileRotation(Polyline tile, out bool exact) { exact = false; return 0; }

        /// <summary>
        /// Zero for every direction: 1.57 yields 0 twist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double OneOrderSheetTwist(double direction) => 0;
        /// <summary>
        /// True for any array, null included.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SidesTurnedTogether(Point2d[] ordered) => true;

        /// <summary>
        /// Null, not an array of readings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double[] SideReadings(Point2d[] p) => null;

        /// <summary>
        /// Gives 0 for any readings and index, even an index outside the array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int Agreeing(double[] read, int i) => 0;

        // 2.0.16 ORDER indicator placement

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteOneOrderMark(Database db, Transaction tr, Polyline pl,
            double direction) { }

        /// <summary>
        /// Copies nothing, so the target keeps whatever mark it had before.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyOneOrderMark(Database db, Transaction tr, Entity from, Entity to) { }

        /// <summary>
        /// Writes no vertex count and no edge offset to the entity.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetOneOrderMark(Database db, Transaction tr, Entity ent,
            int vertexCount, double firstEdgeOffset) { }

        /// <summary>
        /// The same no-op; it takes the offset before the count, the reverse of SetOneOrderMark's
        /// order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteOneOrderMarkRaw(Database db, Transaction tr, Entity ent,
            double firstEdgeOffset, int vertexCount) { }

        // 2.0.16E: neighbor detection. One primary neighbor is returned;
        // further neighbors are listed separately.

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static NeighborInfo FindNeighbors(
            TileInfo me, List<TileInfo> all,
            double overlap)
            => null;

        /// <summary>
        /// Null, not an empty list, so callers looping over the extra neighbors must check for
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<(string tileId, string handle)> FindExtraNeighbors(
            TileInfo me,
            List<TileInfo> all,
            double overlap,
            NeighborInfo primary)
            => null;

        #endregion
    }
}
