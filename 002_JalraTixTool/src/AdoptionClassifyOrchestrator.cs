/*
 * Holds the shared data and static entry points that carry the adoption flow from template-match
 * review into viewport classification and sheet creation. A single static PendingState slot holds
 * the review results. LetteredVp records give each viewport's letter, paper-space centre, size and
 * scale, and ClassifyDecision records pair a letter with a ClassifyRole. The apply and propagate
 * methods take those two lists, plus optional mode, alignment and typed sheet-number arguments,
 * and return SheetIndexEntry lists. Static state is kept in three places: the pending slot, the
 * overlay id list and PlanMissedLayouts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>
    /// Classify dialog + applier for the Adoption flow.
    /// </summary>
    internal static class AdoptionClassifyOrchestrator
    {
        // ═══════════════════════════════════════════════════════════════
        // Pending state — survives between ReviewTemplateMatches and Classify.
        // ═══════════════════════════════════════════════════════════════
        static PendingState _pending;

        /// <summary>
        /// Takes the PendingState for the hand-off between review and Classify; PopPending is its
        /// counterpart and returns the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StashPending(PendingState state) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PendingState PopPending() => null;

        /// <summary>
        /// Picks one LayoutMatchResult from the list passed in, the same result type that
        /// ApplyClassifications accepts as its optional canonicalMatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AdoptionScanner.LayoutMatchResult PickCanonicalLayout(
            List<AdoptionScanner.LayoutMatchResult> matchResults) => null;

        /// <summary>
        /// Every field is public and mutable, with no constructor, so each caller fills in only the
        /// fields it knows and the rest keep their C# defaults.
        /// </summary>
        internal sealed class PendingState
        {
            public string AnchorLayoutName;
            /// <summary>
            /// An ObjectId only has meaning while the same Database stays open, so this id must be
            /// opened through a transaction on that database and cannot be kept across drawing
            /// sessions.
            /// </summary>
            public ObjectId CanonicalLayoutId;
            public string CanonicalLayoutName;
            /// <summary>
            /// Same LetteredVp type that ApplyClassifications and PropagateToOtherLayouts take as
            /// their lettered viewport lists.
            /// </summary>
            public List<LetteredVp> LetteredVps;
            public List<AdoptionScanner.LayoutMatchResult> AdoptedMatches;
            public double AnchorScaleDenom;
            /// <summary>
            /// Kept as plain text; the apply and propagate methods take an mvMode string that
            /// defaults to null, so they also accept a null here.
            /// </summary>
            public string MvMode;
            public string AlignmentGuid;
            public string AlignmentName;
            public string WorkflowMode;
            public bool DeferApply;
            public AdoptionScanner.AnchorState Anchor;
            public AdoptionScanner.DetectedElements Elements;
            public List<AdoptionScanner.LayoutMatchResult> Matches;
            public string ProjectName;
            public List<string> SelectedLayouts;
            /// <summary>
            /// A List&lt;string&gt; satisfies the IList&lt;string&gt; overrides parameter of
            /// TypedSheetNumbers, so it can be passed straight in together with Matches.
            /// </summary>
            public List<string> SheetNumberOverrides;
            /// <summary>
            /// Station and coverage fields read 0.0 until assigned, so a zero cannot be told apart
            /// from a value that was never filled in.
            /// </summary>
            public double AlignmentStartSta;
            public double AlignmentEndSta;
            public double CoverageStart;
            public double CoverageEnd;
            public double CoverageWidth;
            public AdoptionApplier.ApplyResult DeferredApplyResult;
        }

        // ═══════════════════════════════════════════════════════════════
        // Lettered VP — one per drawn cyan letter.
        // ═══════════════════════════════════════════════════════════════

        internal sealed class LetteredVp
        {
            /// <summary>
            /// Every property is init-only, so a LetteredVp is fixed once an object initializer
            /// builds it; giving a viewport a different letter means creating a new instance.
            /// </summary>
            public string Letter { get; init; }
            public ObjectId ViewportId { get; init; }
            public double PaperCenterX { get; init; }
            public double PaperCenterY { get; init; }
            public double PaperWidth { get; init; }
            public double PaperHeight { get; init; }
            public double ScaleDenom { get; init; }
        }

        // ═══════════════════════════════════════════════════════════════
        // Classify dialog → decisions list
        // ═══════════════════════════════════════════════════════════════

        internal sealed class ClassifyDecision
        {
            /// <summary>
            /// Letter is the only member ClassifyDecision shares with LetteredVp, and both lists go
            /// together into ResolveRolesInOrder and ApplyClassifications.
            /// </summary>
            public string Letter { get; init; }
            /// <summary>
            /// A decision built without setting Role gets ClassifyRole.Skip, because Skip is the
            /// first enum member and so has the default value 0.
            /// </summary>
            public ClassifyRole Role { get; init; }
            /// <summary>
            /// Stays null unless the initializer sets it.
            /// </summary>
            public string SupportVpName { get; init; }
        }

        /// <summary>
        /// Seven roles with implicit values 0 to 6 in declaration order; reordering them changes
        /// both the stored integer values and which role is the default.
        /// </summary>
        internal enum ClassifyRole { Skip, Keymap, SupportVp, ProfileVp, PlanVp, DupVp, SecondaryVp }

        /// <summary>
        /// A private, mutable pairing of a LetteredVp with its role, the role as text and a support
        /// name; ResolveRolesInOrder returns a list of these.
        /// </summary>
        private sealed class ResolvedRole
        {
            public LetteredVp LetteredVp;
            public ClassifyRole Role;
            public string RoleString;
            public string SupportVpName;
        }


        // ═══════════════════════════════════════════════════════════════
        // Cyan overlay tags drawn on each discovered viewport in paper space
        // during Classify.
        // ═══════════════════════════════════════════════════════════════
        public const string CyanOverlayDrawLayer = "0";
        /// <summary>
        /// These are public const values, so assemblies that use them compile the values in and
        /// must be rebuilt if they change. Layer "0" exists in every AutoCAD drawing, so the draw
        /// layer never has to be created.
        /// </summary>
        public const string CyanOverlayLayer = "SHT-ADOPT-CLASSIFY";
        /// <summary>
        /// readonly fixes only the list reference. The list is static, so its ids are shared by
        /// every call, and each id is valid only for the database it came from.
        /// </summary>
        static readonly List<ObjectId> _cyanOverlayIds = new List<ObjectId>();

        // ─────────────────────────────────────────────────────────
        // Layouts whose plan pairing was missed.
        // ReadOnly — mutate via .Add() / .Clear() only.
        // ─────────────────────────────────────────────────────────
        internal static readonly List<string> PlanMissedLayouts = new List<string>();

        /// <summary>
        /// Assign a letter to each additional viewport, top row first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<LetteredVp> AssignLettersTopToBottom(
            List<AdoptionScanner.AdditionalVpInfo> additionalViewports) => null;

        /// <summary>
        /// Renders letters at the center of each discovered viewport in paper
        /// space while the user is in the Classify dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawCyanLetters(
            Database db, Transaction tr,
            ObjectId layoutId, List<LetteredVp> letteredVps) { }

        /// <summary>Erase all overlay tags drawn by <see cref="DrawCyanLetters"/>.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PurgeCyanLetters(Database db, Transaction tr,
                                            ObjectId layoutId) { }

        // ═══════════════════════════════════════════════════════════════
        // 5D — Apply decisions.
        // ═══════════════════════════════════════════════════════════════

        /// <summary>
        /// Apply user's classify decisions to the canonical layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<SheetIndexEntry> ApplyClassifications(
            Database db, Transaction tr,
            List<LetteredVp> letteredVps,
            List<ClassifyDecision> decisions,
            string mvMode = null,
            string alignmentGuid = null,
            AdoptionScanner.LayoutMatchResult canonicalMatch = null,
            string workflowMode = null,
            string alignmentName = null,
            string canonicalLayoutName = null,
            string profileSourceFilter = null,
            IReadOnlyDictionary<string, string> typedSheetNos = null) => null;

        /// <summary>
        /// Takes the sheet entry and the profile Viewport as separate arguments; the Viewport has
        /// to be opened in a transaction that is still active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RecordPlanProfilePair(SheetIndexEntry entry, Viewport profileVp) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SheetIndexEntry BuildElectionSheetEntry(
            Viewport vp,
            AdoptionApplier.AdoptedTileResult t,
            string sheetId,
            string sheetNo,
            string layoutName) => null;

        /// <summary>
        /// Objects opened by a transaction are disposed when it ends, so vp should come from the
        /// same tr passed alongside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureSupportVpArtifacts(Database db, Transaction tr,
                                                      Viewport vp, string name) { }

        /// <summary>
        /// Counts using the caller's Transaction; the int it returns depends on what that
        /// transaction can read in db.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int CountExistingSupportVps(Database db, Transaction tr) => 0;

        /// <summary>
        /// Propagate the canonical structure to the other matched layouts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<SheetIndexEntry> PropagateToOtherLayouts(
            Database db, Transaction tr,
            List<LetteredVp> canonicalLetteredVps,
            List<ClassifyDecision> decisions,
            List<AdoptionScanner.LayoutMatchResult> allMatchResults,
            string canonicalLayoutName,
            string workflowMode = null,
            string alignmentGuid = null,
            string alignmentName = null,
            string profileSourceFilter = null,
            string mvMode = null,
            IReadOnlyDictionary<string, string> typedSheetNos = null) => null;

        /// <summary>
        /// Overloaded below with an extra planSlot argument; a call with three arguments binds to
        /// this version and a call with four binds to the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ResolvePropagatedSheetNo(
            Transaction tr, Viewport targetVp, AdoptionScanner.LayoutMatchResult match) => null;

        /// <summary>
        /// Takes the cell text, a suggested value and the layout name as three separate strings and
        /// returns a bool for each cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsTypedSheetNumber(string cell, string suggested, string layoutName) => true;

        /// <summary>
        /// Map each matched layout to the sheet number the user typed for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, string> TypedSheetNumbers(
            IList<AdoptionScanner.LayoutMatchResult> matches, IList<string> overrides) => null;

        /// <summary>
        /// Suffix a slot number onto a base sheet number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string SlotSheetNo(string baseNo, int slot)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ResolvePropagatedSheetNo(
            Transaction tr, Viewport targetVp, AdoptionScanner.LayoutMatchResult match,
            int planSlot) => null;

        /// <summary>
        /// Leftmost PLAN_KEYMAP candidate among VP info objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AdoptionScanner.AdditionalVpInfo FindLeftmostPlanTarget(
            List<AdoptionScanner.AdditionalVpInfo> candidates) => null;

        /// <summary>
        /// Takes the lettered viewports and the decisions as separate lists and returns
        /// ResolvedRole entries that carry the viewport and the decision's role together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<ResolvedRole> ResolveRolesInOrder(
            List<LetteredVp> letteredVps, List<ClassifyDecision> decisions) => null;

        /// <summary>
        /// role is optional and defaults to ClassifyRole.Skip, so a two-argument call passes Skip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AdoptionScanner.AdditionalVpInfo FindBestMatchByPositionAndSize(
            LetteredVp canonical,
            List<AdoptionScanner.AdditionalVpInfo> candidates,
            ClassifyRole role = ClassifyRole.Skip) => null;

        // ═══════════════════════════════════════════════════════════════
        // Template-role outline overlay (Classify dialog).
        // ═══════════════════════════════════════════════════════════════

        /// <summary>
        /// Add template-role outlines on the canonical layout for the
        /// classified viewports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddTemplateRoleOutlines(
            Database db, Transaction tr,
            List<LetteredVp> letteredVps, List<ClassifyDecision> decisions) { }
    }
}
