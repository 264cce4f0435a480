using System;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool;

using static System.Math;

/// <summary>
/// Slack, in station units, used by Resolve and DrawableOnProfile. It is also the shortest window
/// length that DrawableOnProfile treats as a real restriction.
/// </summary>
internal static class PpSeamPolicy
{
    public const double ButtTolerance = 0.01;

    public const double EdgeSnapFraction = 0.03;

    public const double EdgeSnapMinStations = 5.0;

    // ----------------------------------------------------------------------
    // The ground two adjacent profiles share at a seam. Either input (or
    // both) may be NaN when the probe missed an edge; NaN if neither is known.
    // ----------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static (double lo, double hi) CommonGround(double thisProfileEnd, double nextProfileStart, double planLo, double planHi)
    {
        // Each side also needs its plan edge. If planHi is NaN, a known thisProfileEnd is still
        // discarded. Past this check, only the NaN test is made on the plan values.
        var thisKnown = !double.IsNaN(thisProfileEnd) && !double.IsNaN(planHi);
        var nextKnown = !double.IsNaN(nextProfileStart) && !double.IsNaN(planLo);
        if (!thisKnown && !nextKnown) return (double.NaN, double.NaN);
        // With one side unknown, low and high take the same station, giving a zero-width window.
        // Example: end 1200, start NaN gives (1200, 1200).
        var low = thisKnown ? thisProfileEnd : nextProfileStart;
        var high = nextKnown ? nextProfileStart : thisProfileEnd;
        // Ordering makes lo <= hi whether the profiles overlap or leave a gap. Example: end 1200
        // and start 1180 give (1180, 1200).
        return (Min(low, high), Max(low, high));
    }

    // ----------------------------------------------------------------------
    // Gates one candidate mid-seam station against the seam window.
    //   NoWindow       - neither end of the window is known; the natural
    //                    station stands.
    //   Kept           - inside the window: the natural station.
    //   Clamped        - outside: the station is pulled to the nearer end.
    //   Butt           - the nearer end lies within ButtTolerance of the
    //                    natural station.
    //   NoCommonGround - only one end of the window is known; no landing.
    // ----------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static (double landed, Verdict verdict) Resolve(double natural, double windowLo, double windowHi)
    {
        if (double.IsNaN(windowLo) && double.IsNaN(windowHi)) return (natural, Verdict.NoWindow);
        if (double.IsNaN(windowLo) || double.IsNaN(windowHi)) return (double.NaN, Verdict.NoCommonGround);
        // The window is widened by ButtTolerance on both ends. A natural station 0.005 outside the
        // window is therefore Kept unchanged.
        if (natural >= (windowLo - ButtTolerance) && natural <= (windowHi + ButtTolerance)) return (natural, Verdict.Kept);
        // On an exact tie the low end wins. Example: window 1180→1200 with natural 1250 lands
        // Clamped at 1200.
        var nearLo = Abs(natural - windowLo) <= Abs(natural - windowHi);

        var end = nearLo ? windowLo : windowHi;
        return Abs(end - natural) <= ButtTolerance ? (end, Verdict.Butt) : (end, Verdict.Clamped);
    }

    // ----------------------------------------------------------------------
    // Whether a station lies on a drawn profile window. A window with an
    // unknown end, or one shorter than ButtTolerance, does not restrict it.
    // ----------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool DrawableOnProfile(double station, double windowStart, double windowEnd)
    {
        // && binds tighter than ||, so the range test applies only when the window is known and
        // not degenerate. Example: window 1000→1100 accepts station 999.995.
        return (double.IsNaN(windowStart) || double.IsNaN(windowEnd)
            || Abs(windowEnd - windowStart) < ButtTolerance)
            || station >= windowStart - ButtTolerance
                && station <= windowEnd + ButtTolerance;
    }

    // ----------------------------------------------------------------------
    // Pulls a seam window rigidly onto a plan profile's record: the window
    // keeps its width, is centred on the record and kept inside it. A window
    // already aligned with the record, one centred outside it, or one that
    // does not fit falls back to the unsnapped window.
    // ----------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static (double lo, double hi) SnapWindowToRecord(double lo, double hi, double recLo, double recHi)
    {
        if (double.IsNaN(lo) || double.IsNaN(hi) || double.IsNaN(recLo) || double.IsNaN(recHi)) return (lo, hi);
        var w = hi - lo;
        var center = (lo + hi) / 2.0;
        // The window is moved only when both ends are more than 0.5 away from the record's ends
        // and its centre lies on the record. A window already sharing either end with the record
        // stays put.
        bool offRecord = Abs(lo - recLo) > 0.5 && Abs(hi - recHi) > 0.5, centerInside = center >= recLo && center <= recHi;
        // A window up to 0.5 wider than the record passes here. It then falls back at the final
        // bounds check.
        if (!(offRecord && centerInside) || w <= 0.0 || w > recHi - recLo + 0.5) return (lo, hi);
        // The window is centred on the record, not on itself. Example: window 120→180 on record
        // 100→300 becomes 170→230.
        double recCenter = (recLo + recHi) / 2.0, snappedLo = recCenter - w / 2.0, snappedHi = recCenter + w / 2.0;
        bool belowRec = snappedLo < recLo - 1e-6, aboveRec = snappedHi > recHi + 1e-6;
        if (belowRec && !aboveRec)
        {
            (snappedLo, snappedHi) = (recLo, recLo + w);
        }
        else if (aboveRec && !belowRec)
        {
            (snappedLo, snappedHi) = (recHi - w, recHi);
        }
        // The 1e-6 slack absorbs rounding from the centre arithmetic. Without it, an exact fit
        // could be rejected and fall back.
        return snappedLo >= recLo - 1e-6 && snappedHi <= recHi + 1e-6 && snappedHi - snappedLo > 0.0 ? (snappedLo, snappedHi) : (lo, hi);
    }

    public enum Verdict { NoWindow, Kept, Clamped, Butt, NoCommonGround }
}
