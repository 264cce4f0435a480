using System;
using System.Collections.Generic;
using System.Linq;
namespace JalraTix.Tool.Mcp;

/// <summary>
/// Chain-wide seam staggering: proposes a station for every seam of a sheet chain in one pass.
///
/// A sheet's START is the previous sheet's END, so seam i is sheet i's END. Proposals are committed
/// in chain order and never fall behind the previous seam.
///
/// Constraints:
///   1. AVOID       — hard clearance gap around a marker, block INSERT or label; a token with no
///                    number blocks every station.
///   2. LATTICE     — soft; regular interval from LatticeOrigin, every seam a multiple of Lattice.
///   3. MIN_LENGTH  — soft; smallest sheet worth cutting.
/// LATTICE is only given up for a seam (recorded as [relax lattice]) when MayRelax allows it and no
/// lattice point clears AVOID.
/// </summary>
internal sealed class McpSeamConstraints
{
    public double? Lattice { get; set; }
    public double LatticeOrigin { get; set; }
    public List<McpAvoidStation> Avoid { get; set; } = [];
    public List<string> Keep { get; set; } = [];
    public double? MinSheetLength { get; set; }
    /// <summary>Soft constraint kinds the solver may give up if nothing else fits. Empty = never relax.</summary>
    public List<string> MayRelax { get; set; } = [];
    public double GapToleranceInches { get; set; }
    public int? MaxPlateauSteps { get; set; }
    public double? BuiltInClearance { get; set; }
    public double? ContractualClearance { get; set; }
    public double? PublishedBandClearance { get; set; }

    public McpSeamConstraints() { }

    public McpSeamConstraints(List<McpAvoidStation> avoid, double gapToleranceInches, int? maxPlateauSteps)
    {
        Avoid = avoid;
        GapToleranceInches = gapToleranceInches;
        MaxPlateauSteps = maxPlateauSteps;
    }

    /// <summary>How near a stop's station an avoid entry still matches, in the seams' unit.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public double Tolerance(string unit) => 0;
}

internal sealed class McpSeamProposal
{
    public string Id { get; set; }
    public string SheetBefore { get; set; }
    public string SheetAfter { get; set; }
    public string Label => $"{SheetBefore} → {SheetAfter}";
    public double Current { get; set; }
    public double Proposed { get; set; }
    /// <summary>
    /// Differences within 1e-6 count as unmoved, so rounding noise from lattice arithmetic does not
    /// inflate MovedCount.
    /// </summary>
    public bool Moved => Math.Abs(Proposed - Current) > 1e-6;
    public string Why { get; set; }
    public List<string> Relaxed { get; set; } = [];
    public List<string> Violations { get; set; } = [];
}

internal sealed class McpSeamPlan
{
    public List<McpSeamProposal> Seams { get; set; } = [];
    public bool Feasible { get; set; } = true;
    public List<string> Notes { get; set; } = [];
    public int MovedCount => Seams.Count(s => s.Moved);
    public IReadOnlyCollection<string> RelaxedKinds =>
        Seams.SelectMany(s => s.Relaxed).Distinct().ToArray();
    public List<MatchlineProposal> Proposals { get; set; } = [];
    public List<MatchlineBlockedSeam> Blocked { get; set; } = [];
    public List<MatchlineAvoided> AvoidedStations { get; set; } = [];
    public List<MatchlineGlueConflict> GlueConflicts { get; set; } = [];
    public List<MatchlinePlateau> Plateaus { get; set; } = [];
    public List<MatchlineStage> Stages { get; set; } = [];
    public string Hash { get; set; }
}

internal static class McpSeamSolver
{
    private static bool IsFinite(double d) => !double.IsNaN(d) && !double.IsInfinity(d);
    /// <summary>
    /// Returns one proposal per input seam, in input order. Feasible turns false only for empty
    /// input, or when a seam is kept on a station that still hits an AVOID band.
    /// </summary>
    public static McpSeamPlan Solve(IReadOnlyList<McpSeamInfo> seams, McpSeamConstraints c,
        string stationUnit = "")
    {
        var plan = new McpSeamPlan();
        if (seams is null || seams.Count == 0)
        {
            plan.Feasible = false;
            plan.Notes.Add("no seams: nothing to plan");
            return plan;
        }
        if (c is null) { plan.Notes.Add("ln[constraint] missing: solving with no constraints"); c = new McpSeamConstraints(); }
        double? lattice = c.Lattice.HasValue && IsFinite(c.Lattice.Value) && c.Lattice.Value > 0
            ? c.Lattice.Value : (double?)null;
        // A non-finite origin falls back to the first seam's station, so the lattice is then
        // anchored at the chain start.
        double origin = IsFinite(c.LatticeOrigin) ? c.LatticeOrigin : seams.First().Station;
        // Missing, zero, negative or non-finite lengths become 0, which leaves the envelope alone
        // to set lo.
        double minLen = c.MinSheetLength is { } m && IsFinite(m) && m > 0 ? m : 0;
        if (lattice is null) plan.Notes.Add("ln[constraint] has no number: LATTICE has nothing to snap to, moves become AVOID-safe only");

        bool keepAll = c.Keep.Contains("all");
        double? previous = seams.First().Station; // a seam knows its length, never where the chain starts

        foreach (var s in seams)
        {
            double current = s.Station;
            var p = new McpSeamProposal
            {
                Id = s.Id,
                SheetBefore = s.SheetBefore,
                SheetAfter = s.SheetAfter,
                Current = current,
            };

            // Flush means the seam sits within 1 unit of the sheet midpoint Edge + ChainWidth/2,
            // or the width or edge is unbounded.
            bool flush = s.ChainWidth is double.PositiveInfinity
                || s.Edge is double.NegativeInfinity
                || Math.Abs(s.Station - (s.Edge + s.ChainWidth / 2)) <= 1.0;

            // Every kept branch still goes through Commit, so a kept station below the previous
            // seam is raised to it.
            if (keepAll)
            {
                p.Proposed = current;
                p.Why = "kept (keep:all): outer extents match the source CAD";
                Commit(plan, p, ref previous);
                continue;
            }
            if (c.Keep.Contains(s.Id))
            {
                p.Proposed = current;
                p.Why = "kept (keep:segment)";
                Commit(plan, p, ref previous);
                continue;
            }
            if (s.ChainWidth is double width && double.IsPositiveInfinity(width))
            {
                p.Proposed = current;
                p.Why = "kept: the drawing frame does not reach the cut station";
                Commit(plan, p, ref previous);
                continue;
            }

            double? edge = previous ?? s.Edge;
            double lo, hi;
            if (s.Closed is true)
            {
                p.Proposed = current;
                p.Why = "fixed: a closed seam cannot move without refusing the file";
                Commit(plan, p, ref previous);
                continue;
            }
            if (s.Pinned)
            {
                p.Proposed = current;
                p.Why = "fixed: already sits on a constraint";
                Commit(plan, p, ref previous);
                continue;
            }
            if (s.Knife is { } k && IsFinite(k.Lo) && IsFinite(k.Hi) && k.Hi > k.Lo + 0.5)
            {
                // Clamping lo to the previous seam keeps the chain in order before any candidate
                // is drawn.
                lo = Math.Max(k.Lo, edge ?? 0);
                hi = k.Hi;
                p.Why = $"free within ave [{Fmt(k.Lo, stationUnit)}..{Fmt(k.Hi, stationUnit)}]";
            }
            else if (s.ChainWidth is double width2 && IsFinite(width2) && width2 > 0 && edge is double e)
            {
                // Both bounds reduce to edge + width/2 ± 2 unless minLen pushes lo higher.
                // Example: edge 100, width 50, minLen 10 gives lo = max(110, 123) = 123 and hi =
                // 127. Once minLen reaches width/2 + 2 the window is empty.
                // The first seam's envelope is measured from its sheet edge, not its own station.
                double b = plan.Seams.Count == 0 ? s.Edge : e;
                lo = Math.Max(e, Math.Max(b + minLen, b + (width2 - 2) / 2 - 1));
                hi = Math.Max(b + (width2 + 2) / 2 + 1, b + width2 - (width2 - 2) / 2 + 1);
                p.Why = $"page can slide (response width={width2:0})";
            }
            else
            {
                p.Proposed = current;
                p.Why = "kept: no measured knife and no response envelope (MC_STATION_RANGE failed)";
                Commit(plan, p, ref previous);
                continue;
            }

            // Lattice points come first. With no lattice, Candidates yields nothing and the
            // fallback below always runs.
            var onLattice = Candidates(lattice, origin, lo, hi, current).ToList();
            double? chosen = Choose(onLattice, current, c.Avoid, out int considered);
            if (chosen is { } onGrid && !onLattice.Contains(onGrid)) chosen = null;
            if (chosen is null && (lattice is null || c.MayRelax.Contains("lattice")))
            {
                // Current is tried first, then the band edges. Relaxed is recorded only when a
                // real lattice was given up.
                chosen = Choose(ClearPoints(c.Avoid, lo, hi).Prepend(current), current, c.Avoid, out int more);
                considered += more;
                if (chosen is { } cr && cr != current && (cr < lo || cr > hi || Hits(c.Avoid, cr).Any())) chosen = null;
                if (chosen is not null && lattice is not null) p.Relaxed.Add("lattice");
            }
            if (chosen is null)
            {
                p.Proposed = current;
                p.Violations.AddRange(Hits(c.Avoid, current).Select(Name));
                // Keeping the station makes the plan infeasible only if it actually sits inside
                // some AVOID band.
                if (p.Violations.Count > 0) plan.Feasible = false;
                p.Why = $"kept: no clear station among {considered} candidates in ave [{Fmt(lo, stationUnit)}..{Fmt(hi, stationUnit)}]";
            }
            else
            {
                p.Proposed = chosen.Value;
                p.Why = Describe(chosen.Value, current, c, lo, hi, stationUnit) + "; " + p.Why;
            }
            // Describe also opens with "kept:" when the chosen station equals current, so unmoved
            // seams never get "flush page".
            if (flush && !p.Why.StartsWith("kept:", StringComparison.Ordinal))
                p.Why += "; flush page";
            Commit(plan, p, ref previous);
        }
        return plan;
    }

    static void Commit(McpSeamPlan plan, McpSeamProposal p, ref double? previous)
    {
        if (p is null) return;
        // The first seam is compared with its own station, so it can move later but never earlier.
        if (previous is { } prior && IsFinite(prior) && IsFinite(p.Proposed)) p.Proposed = Math.Max(prior, p.Proposed);
        plan.Seams.Add(p);
        previous = p.Proposed;
    }

    /// <summary>Lattice points (multiples of Lattice from Origin) nearest `current` inside [lo, hi].</summary>
    static IEnumerable<double> Candidates(double? lattice, double origin, double lo, double hi, double current)
    {
        if (lattice is null) yield break; // no rule beyond AVOID — nothing to snap to
        // Math.Round rounds halves to even. Example: origin 5, lattice 20, current 47: 42/20 = 2.1
        // rounds to 2, giving 45, then 25, 65, 5, 85 in that order.
        double nearest = origin + Math.Round((current - origin) / lattice.Value) * lattice.Value;
        foreach (double step in new double[] { 0, -1, 1, -2, 2, -3, 3 })
        {
            double cand = nearest + step * lattice.Value;
            // Both bounds are exclusive, so a lattice point exactly on lo or hi is dropped.
            if (cand > lo && cand < hi) yield return cand;
        }
    }

    /// <summary>Stations just outside each hard avoid's clearance band, inside [lo, hi].</summary>
    static IEnumerable<double> ClearPoints(IEnumerable<McpAvoidStation> avoid, double lo, double hi)
    {
        foreach (var a in avoid)
        {
            if (a.Kind is "LINE" or "TITLE") continue;
            // Bands without a usable clearance give no edge point here, though Hits treats a
            // missing or non-finite clearance as blocking everything.
            if (a.Clearance is var g && (!IsFinite(g) || g < 0)) continue;
            // Hits uses a strict < test, so exactly Sta ± clearance clears this band.
            if (a.Station - a.Clearance > lo && a.Station - a.Clearance < hi) yield return a.Station - a.Clearance;
            if (a.Station + a.Clearance > lo && a.Station + a.Clearance < hi) yield return a.Station + a.Clearance;
        }
    }

    /// <summary>The cleared station nearest `target`, plus how many candidates were examined.</summary>
    static double? Choose(IEnumerable<double> candidates, double target, IEnumerable<McpAvoidStation> avoid, out int considered)
    {
        double? best = null, cross = null; considered = 0;
        foreach (var cand in candidates)
        {
            considered++;
            // The comparison is strict, so on a tie the earlier candidate wins and Candidates'
            // nearest-first order decides.
            if (!Hits(avoid, cand).Any())
            {
                if (best is null || Math.Abs(cand - target) < Math.Abs(best.Value - target)) best = cand;
            }
            else if (best is null)
            {
                // While no clear candidate has been seen, the far edge of the blocking band is the
                // fallback. Example: target 100, candidate 90 inside a band at 95 with clearance 8
                // gives room 103; 103 − 100 = 3 ≤ 10, so 103 becomes cross.
                double room = Room(avoid, cand);
                if ((room <= target || (IsFinite(room) && room - target <= target - cand)) && (cross is null || room < cross.Value)) cross = room;
            }
        }
        return best ?? cross;
    }

    /// <summary>The far edge of the min-clearance interval that `station` lands inside (else station).</summary>
    static double Room(IEnumerable<McpAvoidStation> avoid, double station)
    {
        var hit = Hits(avoid, station).FirstOrDefault();
        if (hit is null) return station;
        // No finite clearance means the band never ends, and Choose then never takes it as cross.
        return hit.Clearance is { } g && IsFinite(g) ? hit.Station + g : double.PositiveInfinity;
    }

    static IEnumerable<McpAvoidStation> Hits(IEnumerable<McpAvoidStation> avoid, double station)
        => avoid.Where(a => a.Kind is not ("LINE" or "TITLE")
                         && Math.Abs(a.Station - station) < (a.Clearance is { } g && IsFinite(g) ? g : double.PositiveInfinity));

    static string Describe(double chosen, double current, McpSeamConstraints c, double lo, double hi, string unit)
    {
        double? lattice = c.Lattice is { } l && IsFinite(l) && l > 0 ? l : (double?)null;
        double origin = c.LatticeOrigin;
        // Uses c.LatticeOrigin as given, with the same 1e-6 tolerance that Moved uses.
        bool onLattice = lattice is { } step
            && Math.Abs(chosen - (origin + Math.Round((chosen - origin) / step) * step)) <= 1e-6;
        if (Math.Abs(chosen - current) <= 1e-6)
        {
            string why = onLattice ? $"already on the every-{Fmt(lattice.Value, unit)} lattice" : "already clear";
            return $"kept: {why}; {Fmt(chosen, unit)}ave [{Fmt(lo, unit)}..{Fmt(hi, unit)}]";
        }
        string rule = lattice is null ? "AVOID-safe"
            : $"every-{Fmt(lattice.Value, unit)} (origin {Fmt(origin, unit)})";
        string detail = onLattice || lattice is null ? "on lattice" : "off lattice";
        string stations = c.Avoid.Any(a => c.Keep.Contains(a.Id)) ? ", multi-sheet view"
            : c.Avoid.Count > 0 && lo + 0.5 > c.Avoid.Max(a => a.Station) ? ", page grew down through the title strip" : "";
        return $"ave [{Fmt(lo, unit)}..{Fmt(hi, unit)}]; {rule}; nearest {detail}{stations}";
    }

    static string Name(McpAvoidStation a)
        => a.Id + (string.IsNullOrWhiteSpace(a.Label) ? "" : "(\"" + a.Label + "\")") + (a.Kind == "--" ? "" : a.Kind);
    /// <summary>
    /// No format provider is passed, so the decimal separator follows the current culture; at most
    /// four decimals are shown.
    /// </summary>
    static string Fmt(double v, string unit) => v.ToString("0.####") + unit;
    /// <summary>Seam station with its repository unit — a bare number leaves AI to guess metres vs millimetres.</summary>
    public static string Sta(double v, string unit) => v.ToString("0.####") + unit;
}
