/*
 * Checks recorded matchline gaps against the current profile range and turns them into report
 * lines. DescribeIfCurrent drops a record whose gaps no longer match that range, then passes the
 * record to Describe, which decodes it again and writes one line per gap.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool;

internal static class ProfileMatchlineGapPolicy
{
    public const double CurrentTolerance = 0.01;

    public readonly struct Gap
    {
        public readonly string Sheet;
        public readonly char Side;
        public readonly double Station;
        public readonly double ProfileStart;
        public readonly double ProfileEnd;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gap(string sheet, char side, double station, double profileStart, double profileEnd)
        {
            Sheet = sheet;
            Side = side;
            Station = station;
            ProfileStart = profileStart;
            ProfileEnd = profileEnd;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string Encode(IEnumerable<Gap> gaps)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<Gap> Decode(string @record)
    {
        return null;
    }

    /// <summary>
    /// Returns null as soon as one gap's start or end differs from the current value by more than
    /// CurrentTolerance. For example, a recorded start of 100.00 against a current 100.02 differs
    /// by 0.02, which exceeds 0.01, so the record counts as stale. A null decode skips the check.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string DescribeIfCurrent(string @record, double profileStart, double profileEnd)
    {
        var recorded = Decode(@record);
        if (recorded != null)
            foreach (var g in recorded)
                if (System.Math.Abs(g.ProfileStart - profileStart) > CurrentTolerance || System.Math.Abs(g.ProfileEnd - profileEnd) > CurrentTolerance)
                    return null;
        return ProfileMatchlineGapPolicy.Describe(@record);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string Describe(string @record)
    {
        var gaps = Decode(@record);
        if (gaps == null || gaps.Count == 0) return "no gaps";
        var sb = new System.Text.StringBuilder();
        foreach (var g in gaps)
        {
            // Sides 'O' and 'C' get their own wording; every other character, including an unset
            // '\0', is treated as a profile matchline.
            string family = g.Side == 'O' ? "the overview" : g.Side == 'C' ? "a corridor overview" : "a profile";

            string key = g.Side == 'O' ? "a Matchline_Description_Overview" : g.Side == 'C' ? "a Matchline_Description_Corridor_Overview" : "a Matchline_Description_Profile";
            sb.AppendLine($"{g.Sheet}: {family} matchline at {TelemetryText.Number(g.Station)} needs {key}.");
        }
        return sb.ToString();
    }
}
