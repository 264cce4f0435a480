/*
 * Gathers the static entry points and data shapes for applying an adoption to an AutoCAD drawing.
 * Most methods take the caller's Database and open Transaction rather than opening their own.
 * Every method here returns a fixed value (null, true, zero or a default) or has an empty body,
 * and none calls another, so no call order is required between them. ApplyResult,
 * AdoptedTileResult, PlanProfileStack and AdoptedTileKind are the types these methods return or
 * accept. Every method, accessor and constructor carries NoInlining, so the JIT keeps each as a
 * separate call.
 */
using System.Collections;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    internal static class AdoptionApplier
    {
        /// <summary>
        /// Public constant so other code can compare layout names against one shared string instead
        /// of repeating the literal.
        /// </summary>
        public const string TemplateLayoutName = "_TEMPLATE_TB";

        /// <summary>Universal-Picker workflow. Always true.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsUniversalPickerMode(string mode) => true;


        // ── Public API ────────────────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ApplyResult ApplyAdoption(
            Database db,
            Transaction tr,
            AdoptionScanner.AnchorState anchor,
            AdoptionScanner.DetectedElements elements,
            List<AdoptionScanner.LayoutMatchResult> matchResults,
            string workflowMode,
            string projectName,
            ISet<string> selectedLayoutNames = null,
            IList<string> sheetNumberOverrides = null,
            string mvMode = null,
            string alignmentGuid = null,
            string alignmentName = null,
            double alignmentStartSta = 0,
            double alignmentEndSta = 0)
        {
            // Returns null whatever the arguments, including the optional layout filter,
            // sheet-number overrides and alignment station range. A caller must check for null
            // before reading any ApplyResult member.
            return null;
        }

        // ── TemplateTB build ──────────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool BuildTemplateTb(
            Database db, Transaction tr,
            AdoptionScanner.AnchorState anchor,
            AdoptionScanner.DetectedElements elements)
        {
            // Reports true without reading the anchor or detected elements, and makes no change to
            // the database.
            return true;
        }

        /// <summary>
        /// Returns a count of zero for any block table record id, and modifies nothing on that
        /// record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int StripAttributeFieldsOnLayout(Transaction tr, ObjectId psBtrId)
        {
            return 0;
        }

        /// <summary>
        /// Returns a zero-initialised tuple for any viewport: min at (0,0,0) and w = h = 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static (Autodesk.AutoCAD.Geometry.Point3d min, double w, double h) GetEffectivePaperWindow(
            Autodesk.AutoCAD.DatabaseServices.Transaction tr, Autodesk.AutoCAD.DatabaseServices.Viewport vp)
        {
            return default((Autodesk.AutoCAD.Geometry.Point3d, double, double));
        }

        /// <summary>
        /// Value type, so each copy passed to WritePlanProfileStackRecords is independent. Its
        /// default has every double at zero and PlanOnTop false, which is exactly what
        /// PlanProfileStackOf returns.
        /// </summary>
        internal struct PlanProfileStack
        {
            public double MinX;
            public double MinY;
            public double W;
            public double H;
            public double Gap;
            public bool PlanOnTop;
        }

        /// <summary>
        /// Ignores all eight centre and size arguments and returns the all-zero default. For
        /// example, planCx = 10 and planW = 4 still yield MinX = 0 and W = 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PlanProfileStack PlanProfileStackOf(
            double planCx, double planCy, double planW, double planH,
            double profCx, double profCy, double profW, double profH)
        {
            return default(PlanProfileStack);
        }

        /// <summary>
        /// Accepts the stack, the alignment guid string and both paper heights, but the body is
        /// empty, so nothing is written to the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePlanProfileStackRecords(
            Database db, Transaction tr, PlanProfileStack s,
            string alignmentGuid, double planPaperH, double profilePaperH) { }

        // ── _TEMPLATE_VPMAX ──────────────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddTemplateVpMaxOutline(Database db, Transaction tr, ObjectId vpMaxVpId)
        {
        }

        // ── Per-layout stamping ───────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CloneElementIfPresent(
            Transaction tr,
            BlockTableRecord destBtr,
            AdoptionScanner.Detected detected)
        {
        }

        /// <summary>
        /// Returns null for every match, so no SheetIndexEntry is produced whatever the override
        /// stamp, mode or alignment arguments are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SheetIndexEntry StampMatchedLayout(
            Database db, Transaction tr,
            AdoptionScanner.LayoutMatchResult match,
            AdoptionScanner.AnchorState anchor,
            AdoptionScanner.DetectedElements elements,
            string workflowMode, string projectGuid,
            string overrideStamp = null,
            string mvMode = null,
            string alignmentGuid = null,
            string alignmentName = null)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than a reordered array; neither the corners array nor the twist
        /// angle is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point2d[] NormalizeFreeClipCornerOrder(Point2d[] corners, double twist)
        {
            return null;
        }

        /// <summary>
        /// Does nothing for any alignment id or profile scale; no record is created or updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureProfileScaleRecord(Database db, Transaction tr, ObjectId alignmentId, int profileScale)
        {
        }

        /// <summary>
        /// Returns null for every viewport and AdoptedTileKind, so none of the AdoptedTileResult
        /// fields (handles, centre, size, scale, station range) are filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AdoptedTileResult BuildTileForVp(
            Database db, Transaction tr,
            Autodesk.AutoCAD.DatabaseServices.Viewport vp,
            AdoptedTileKind kind,
            string workflowMode, string sheetId, string sheetNo,
            ObjectId tileAlignId, string alignmentName, string layoutName,
            double stationStart, double stationEnd)
        {
            return null;
        }

        /// <summary>
        /// Returns default(ObjectId), whose IsNull is true, for any guid or name passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ResolveAlignmentId(Database db, Transaction tr, string alignmentGuid, string alignmentName)
        {
            return default(ObjectId);
        }

        // ── Workflow persistent writes ─────────────────────────────────────────

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RecordAdoptedMvNaming(Database db, Transaction tr, Dictionary<string, SheetIndexEntry> manifest)
        {
        }

        /// <summary>
        /// Accepts the full workflow state, including mode, project, anchor, elements, the vpMax
        /// centre and size, and the alignment range. The body is empty, so nothing is persisted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteWorkflowState(
            Database db, Transaction tr,
            string workflowMode, string projectGuid, string projectName,
            AdoptionScanner.AnchorState anchor,
            AdoptionScanner.DetectedElements elements,
            Point3d vpMaxCenter, double vpMaxW, double vpMaxH,
            string mvMode = null,
            string alignmentGuid = null,
            string alignmentName = null,
            double alignmentStartSta = 0,
            double alignmentEndSta = 0)
        {
        }

        /// <summary>
        /// Leaves the results list unchanged; the anchor is not added, even when it is absent from
        /// the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnsureAnchorInResults(
            Transaction tr,
            List<AdoptionScanner.LayoutMatchResult> results,
            AdoptionScanner.AnchorState anchor)
        {
        }

        /// <summary>
        /// Returns null for any database and transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BlockTableRecord GetModelSpaceForWrite(Database db, Transaction tr)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any corner array and tangent angle; the input array is not reordered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point2d[] OrderCornersAlongTangent(Point2d[] c, double tangentAngle)
        {
            return null;
        }

        // ── _TEMPLATE_GRID clip ───────────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Polyline BuildTilePolyline(
            double cx, double cy, double w, double h, double twist)
        {
            return default(Polyline);
        }

        /// <summary>
        /// Empty body: nothing is stamped on the layout with the given id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StampLayoutGuid(Transaction tr, ObjectId layoutId)
        {
        }

        /// <summary>
        /// Returns null for any layout id and block name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FindBlockHandleOnLayout(Transaction tr, ObjectId layoutId, string blockName)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 for any point array, including null or empty ones, because pts is never read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeCornerMetric(Point2d[] pts)
        {
            return 0;
        }

        /// <summary>
        /// Each property has a backing field, but the getters return constants (true, null or
        /// default) and the setters discard their values. For example, a value assigned to
        /// ProjectGuid reads back as null.
        /// </summary>
        internal sealed class ApplyResult
        {
            private bool _templateLayoutCreated;
            /// <summary>
            /// Readonly list references with no initialiser, and the constructor does not assign
            /// them, so they stay null.
            /// </summary>
            private readonly List<string> _adoptedLayouts;
            private readonly List<string> _skippedLayouts;
            private string _projectGuid;
            private ObjectId _vpMaxVpId;

            public bool TemplateLayoutCreated
            {
                // Reads true even right after being set to false, because the setter is empty.
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => true;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { }
            }

            public List<string> AdoptedLayouts
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => null;
            }

            public List<string> SkippedLayouts
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => null;
            }

            public string ProjectGuid
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => null;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { }
            }

            /// <summary>
            /// Reads back as the default ObjectId, regardless of any value assigned.
            /// </summary>
            public ObjectId VpMaxVpId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => default(ObjectId);
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ApplyResult()
            {
            }
        }

        /// <summary>
        /// Mutable field bag for one tile: entity id and handle, a label handle, centre, size,
        /// integer scale, twist and a station pair. Nothing here enforces StationStart &lt;=
        /// StationEnd.
        /// </summary>
        internal sealed class AdoptedTileResult
        {
            public ObjectId TileId;
            public string TileHandle;
            public string LabelHandle;
            public double CenterX;
            public double CenterY;
            public double Width;
            public double Height;
            public int Scale;
            public double Twist;
            public double StationStart;
            public double StationEnd;
        }

        /// <summary>
        /// Explicit values Plan = 0 and Profile = 1 make default(AdoptedTileKind) equal to Plan.
        /// </summary>
        internal enum AdoptedTileKind
        {
            Plan = 0,
            Profile = 1,
        }
    }
}
