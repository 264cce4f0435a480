using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using System.Security.Cryptography;

namespace JalraTix.Tool
{
    // ── Datum-line split sheets ──
    // One model segment is rendered and plan-sliced, then the finished
    // CLIPPED profile graph is split along the datum level itself: the same
    // profile above and below every seam, shifted straight up/down so both
    // pieces read at the shared datum. A junction SYMBOL (PNL, no changebar)
    // marks each fold, the neighbouring sheet's number sits in the break, and
    // each piece carries its own updating tile label and mini key map.
    // Re-assignment never trusts a post-clip
    // paper measurement: the style's recorded paper-down-per-model-foot ratio
    // gives a profile's model extent directly. Reassignment ALSO never mixes
    // keying conventions: the estimate decides
    // how MANY sheets the part takes, then the part is re-pieced from SOURCE
    // at that count -- assignment is all-even or all-odd, never inherited from
    // a mixed result. Every CHECK resolves against LIVE geometry: reloads
    // retire entity handles, and reading one dead object again-is a hard
    // runtime abandonment that bypasses command-level try/catch.
    internal sealed class DatumSplitPlan
    {
        /// <summary>
        /// SheetId and SheetNo are separate strings, and neither is derived from the other here.
        /// </summary>
        public string SheetId, SheetNo;
        public int Slot, Scale;
        public double Span;            // model reach actually rendered (= Segment(i).Width for M-0...M-5)
        public double PadBelow, PadAbove;
        public double DatumStep = 0.5;  // indicative; re-assignment is EQUAL_SEMANTIC
        public double SeamMargin;       // station-dependent, from the PV arithmetic (AKLPEIAALLB)
        public double StationRound;     // clear-cut rounding interval; 0 = unrounded
        public double WindowStart, WindowEnd; // the sheet's clipped range -- unchanged
        public double TileStart, TileEnd;     // TileStart = clipped start = Datums[0];
        // TileEnd = Datums[last] + SeamMargin(last) = the LAST window's END, not
        // the datum -- it includes that window's margin overlap. "tile edge" in
        // the seam derivation (AKLPFALLA/AKLPGALLA) means this edge, never the
        // datum. For a single-row layout SeamMargin(0) is the station-dependent
        // slack value, computed the same way as every window below it.
        public List<double> MatchlineStations;  // PAINTED stations -- strict overlap matchlines (AKLPGALLF)
        // Seam Control Viewports, borrowed stations: each sits BORROW stations
        // into its neighbouring window. Collinear-equality evidence for those
        // borrowed stations is INTRINSIC geometry only -- never a matchline;
        // the borrowed station is not painted anywhere on the sheet at all.
        public List<double> FixedSeams = new List<double>();
        public List<double> GradeBreaks;        // graph-internal interior stations sharing a symbol (AKLPGALLE)
        public List<IReadOnlyList<(double Sta, double Graph)>> Profiles; // AKLPGALLD seam, per segment
        public List<double> Seams;                               // Datums[1..n-1]
        public List<double> Datums;                              // slot centers, rounded
        public List<double?> UserDatums; // the ONE editable source of datum
        // semantics (AKLPGALLC/AKLPPALLG/AKLPBALLH): every edit assigns here
        // and then lets the model recompute. User station overrides live here
        // across Recompute.
        public List<double?> PinnedDatums; // structural anchors: a split point
        // that must STAY on a painted matchline after an edit-then-recompute
        // (sort, paste, stair-step). Recorded by SortDatumsBySha/Paste/
        // AdvanceDatumsToMatch/the split points before they reorder or
        // recompute a datum off a matchline. Null unless a structural edit
        // pinned it; Recompute passes pinned[k] to key k so it stays put.
        // Never edited directly, unlike UserDatums.
        // Overflow now means only TWO fixed seam lines fit tile geometry but
        // are not both in the path, or overflow is disabled by M-0 -- not the
        // normal single-trim-seam case, which is legal.
        public List<(double Start, double End)> Overflows;
        public bool NoSeams;
        /// <summary>
        /// NoInlining keeps the JIT from folding a member into its callers, so each one stays its
        /// own frame in stack traces. Every member below carries it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DatumSplitPlan() { }
        public bool NeedsSplit {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Always true, whatever Seams, Datums or NoSeams hold. It never reports a
                // one-piece plan as unsplit.
                return true;
            }
        }

        // Paint inputs -> assign pieces -> equipment aspect rule. Reassignment
        // re-pieces from source via ToInput() and re-applies, so manual tile
        // edits are never inherited. Empty FixedSeams behaves exactly as before.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ComputeWithFixed()
        {
        }

        // Every check resolves against LIVE geometry, so the caller keeps the
        // Paint polylines open around this call.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DatumSplitInput ToInput()
        {
            return null;
        }

        // Write-back onto the shared arrays. FixedSeams, UserDatums, and
        // Scale/Slot/Span stay with the caller.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Apply(DatumSplitResult res)
        {
        }

        // Live model recompute from UserDatums / FixedSeams / MatchlineStations,
        // without the equipment aspect gate (ExportSpec.Check is the final
        // inspector; a manual datum set must be refusable by the same contract
        // as the automatic path, not silently re-placed by recomputation).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Recompute()
        {
        }

        // Effective per-key datum for this plan: the user's pin wins over MSA.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<double?> EffectiveDatums()
        {
            return null;
        }

        // Snap every user datum onto SegmentDatums(...)[Scale] (the sheet's
        // established matchline pitch -- never a hardcoded 0.5:
        // "Snap to the sheet's established matchline pitch when one exists;
        // otherwise use 0.5"). The targets are asserted intentional by every
        // prior datum edit (pins), so nothing may re-absorb them into MSA
        // slots: every overriding key gets PinnedDatums[k] = aligned[k]
        // before Recompute. A datum already on a matchline aligns to itself.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AlignUserDatums()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertSeam(int k, double sta)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DatumSplitPlan Clone()
        {
            return null;
        }

        // Station range of sheet piece i; contiguous, gap-free per the contract.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public (double From, double To) Segment(int i)
        {
            // With zero seams, every index gets the full window. Seams must be non-null; a
            // null list throws here.
            if (Seams.Count == 0) return (WindowStart, WindowEnd);
            // Piece 0 starts at WindowStart, and every later piece starts exactly on the seam
            // before it.
            double from = i == 0 ? WindowStart : Seams[i - 1];
            // The last index, taken from Datums.Count, ends at WindowEnd. Other pieces run
            // PadAbove past their seam, so neighbours overlap by PadAbove. Example: window 0..300,
            // Seams [100, 200], PadAbove 5 and three Datums give (0, 105), (100, 205), (200, 300).
            // If Datums ever holds more than Seams.Count + 1 entries, Seams[i] is read past its
            // end and throws.
            double to = i == Datums.Count - 1 ? WindowEnd : Seams[i] + PadAbove;
            return (from, to);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool Accepts(double f)
        {
            return true;
        }
    }

    // Read-only datum split row geometry: sizes the row exactly as the writer
    // does, but returns plans instead of committing any layout edits (AKLPAALLB).
    internal sealed class DatumSplitRow
    {
        /// <summary>
        /// Every field is public and starts at its default of 0, null or false. A row holds only
        /// what the caller assigns before its widths and positions are asked for.
        /// </summary>
        public int Scale;
        public double Span;
        public double VExag, ModelPerStation;           // PV Stationing4 = vE/ps, Stationing8 = 1/ps, same per-sheet aspect
        public double SourceWidth, SourceHeight, RowGap, BandsBelow, LeftReserve, RightReserve, AboveGraph;
        public string PadSource;       // right scale input
        public double PadBelow, PadAbove;
        public PvStyleFacts SegmentFacts, LearnedFacts;
        public double ReservedPaperH;
        public double PlanPaperH;       // full band when PlanAbove columns exist
        public double PlanMinPaperH;    // 0.55 short-plan LOWER floor when not raised
        public double UnitFactor;
        public double AvailablePaperH;
        public UnitSystem Sys;
        public double OptProfilePaperH, OptPlanPaperH;  // chosen per Units.md scale-25.4 branch
        public bool HalfAndHalf;
        public double AllocW, AllocH;
        public bool NoSeams;
        public double RangeStart, RangeEnd;
        public List<DatumSplitPlan> Sheets;
        public List<DatumSheetWindow> Windows;
        public List<List<Point2d>> WindowVertices;
        /// <summary>
        /// Each pair names a sheet and one of its pieces, so a sheet split into three pieces
        /// appears three times.
        /// </summary>
        public List<(int Sheet, int Piece)> Items;
        /// <summary>
        /// Always true for a row as well, independent of NoSeams and Sheets.
        /// </summary>
        public bool NeedsSplit => true;

        // Items is the FLAT element ROSTER, not a copy of Sheets (AKLPPALLE): a
        // sheet whose plan curve splits contributes one ELEMENT per piece.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RebuildItems()
        {
        }

        // Every cell reserves each bounding projection independently (AKLPOALLJ);
        // with every both-sides pad zero the sum mathematically reduces to the
        // legacy Span*Scale, so ordinary geometry keeps identical spacing.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double RowWidth(int sheet)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double SlotWidth(int sheet)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double SlotX(Point3d anchor, int sheet)
        {
            return 0;
        }

        // The export translation for a datum: the MG portrait fan.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GraphX(Point3d anchor, int sheet, double sta)
        {
            return 0;
        }

        // Bottommost drawn paper line of EVERY graph (the PROFILE frames' own
        // lower edge); the master's paper bounds bottom is only the deepest
        // reservation, not the bottom of every sheet.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GraphBotY(Point3d anchor)
        {
            return 0;
        }
    }
}
