using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JalraTix.Tool.Mcp;

namespace JalraTix.Tool.App.Matchline;

/// <summary>A point of a sheet slot, in the slot's unit (plain doubles).</summary>
internal sealed class MatchlinePoint
{
    public double X { get; }
    public double Y { get; }
    public string Unit { get; }
    public string Designator { get; }
    public bool MissingColumn { get; }

    public MatchlinePoint(double x, double y, string unit, string designator, bool missingColumn)
    {
        X = x;
        Y = y;
        Unit = unit;
        Designator = designator;
        MissingColumn = missingColumn;
    }
}

/// <summary>The matchline pass: plateau proposals over the described seams.</summary>
internal static class MatchlineChainPlanner
{
    public const double DefaultGapTolerance = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static McpSeamPlan Plan(IReadOnlyList<McpSeamInfo> seams, Func<MatchlineStop, string> isAvoided, double gapTolerance,
        double? builtInClearance, double? contractualClearance, double? publishedClearance, int? maxPlateauSteps)
    {
        return null;
    }
}

internal static class MatchlineConnectivity
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<MatchlineComponent> Report(IReadOnlyList<McpSeamInfo> seams)
    {
        return null;
    }
}

internal static class HashGuard
{
    /// <summary>A hash is supplied when it is a present, non-empty string.</summary>
    public static bool Supplied(string hash) => !string.IsNullOrEmpty(hash);
}
