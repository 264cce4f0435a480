/*
 * Tests a tile's declared station range against a profile's range and reports the outcome as text.
 * Decide intersects the two ranges into a shared span and picks a verdict. Describe then reads
 * that Decision, together with the same raw ranges and labels, and builds one message per verdict,
 * passing every number through FormatStation.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool;

using static System.Math;

internal static class PpTileCoveragePolicy
{
	// --- Verdict. A tile whose range covers the profile is clean; a tile whose
	// range is wholly clear of it is a mis-aim, not a coverage short; a tile with no declared
	// coverage to test has no deterministic floor.
	public enum Verdict { Covered, NoOverlap, NoData }

	/// <summary>
	/// SharedStart and SharedEnd are filled on every path, so they are inverted on NoOverlap and
	/// may be NaN on NoData.
	/// </summary>
	public struct Decision
	{
		public Verdict Verdict;
		public double SharedStart;
		public double SharedEnd;
	}

	/// <summary>
	/// Any NaN bound gives NoData; otherwise an empty or touching intersection gives NoOverlap. For
	/// example, tile 100→250 on profile 200→400 shares 200→250 and is Covered. Tile 100→200 shares
	/// 200→200 and is NoOverlap, because the test is end &lt;= start.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Decision Decide(double tileStart, double tileEnd, double profStart, double profEnd)
    {
        // Math.Max and Math.Min return NaN when either argument is NaN, so a missing bound carries
        // straight into the shared span.
        double sharedStart = Max(tileStart, profStart), sharedEnd = Min(tileEnd, profEnd);
        if (double.IsNaN(tileStart) || double.IsNaN(tileEnd) || double.IsNaN(profStart) || double.IsNaN(profEnd) || sharedEnd <= sharedStart)
            return new()
            {
                Verdict = sharedEnd <= sharedStart && !double.IsNaN(tileStart) && !double.IsNaN(tileEnd) && !double.IsNaN(profStart) && !double.IsNaN(profEnd) ? Verdict.NoOverlap : Verdict.NoData,
                SharedStart = sharedStart,
                SharedEnd = sharedEnd
            };
        return new() { Verdict = Verdict.Covered, SharedStart = sharedStart, SharedEnd = sharedEnd };
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string Describe(string tileLabel, string sheetLabel, double tileStart, double tileEnd,
		double profStart, double profEnd, Decision d)
	{
		const string CovFmt = "covered {0}→{1} of profile {2}→{3}";
        // NoData has no case of its own and takes the default message.
        return d.Verdict switch
        {
            Verdict.NoOverlap => $"{tileLabel} on {sheetLabel}: declared {FormatStation(tileStart)}→{FormatStation(tileEnd)} does not reach profile {FormatStation(profStart)}→{FormatStation(profEnd)} at all. Its station band is clear of that profile, so the gate that knows the tile bounds is knowing it stacks at -3.0.",
            Verdict.Covered => $"{tileLabel} on {sheetLabel}: declared {FormatStation(tileStart)}→{FormatStation(tileEnd)} holds profile " + string.Format(CovFmt, FormatStation(d.SharedStart), FormatStation(d.SharedEnd), FormatStation(profStart), FormatStation(profEnd)) + ", but lies in its low half OUTSIDE the extrusions its band actually carries. The extrusion list a profile tile draws is viewport-shaped, not reader-shaped, and its floor carries none of the declared alignment geometry (the path highway→barr is ONE object ending at R+1, so the declared range has no floor extrusion to bind).",
            _ => $"{tileLabel} on {sheetLabel}: no declared coverage to test against profile {FormatStation(profStart)}→{FormatStation(profEnd)}.",
        };
	}

	/// <summary>
	/// A value within 0.005 of a whole number prints as that integer; any other value prints with
	/// one decimal in invariant culture. So 12.996 gives "13", 12.34 gives "12.3" and NaN gives
	/// "NaN".
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string FormatStation(double v)
        => double.IsNaN(v) ? "NaN" : Abs(v - Round(v)) < 0.005 ? Round(v).ToString("0") : v.ToString("0.0", CultureInfo.InvariantCulture);
}
