using System;
using System.Globalization;

namespace JalraTix.Tool;

/// <summary>
/// Project-side accumulator-blindness defense: measure each TWIN/MANUAL sheet
/// after Regenerate from the same model the client just rebuilt and compare
/// regenerated stations against the prior takeoff record extents.
/// Profile-slice coordinates are recorded as model-station span plus
/// perpendicular station; orthogonal WCS XY is only a fallback. Pure decision
/// + formatting surface.
/// </summary>
internal static class PcTwinCoveragePolicy
{
    internal static string RecordName(string sheetId)
        => PcPaths.TakeoffPrefix + sheetId + PcPaths.TakeoffExtension;

    /// <summary>
    /// The midpoint is rounded to two decimals, with midpoints going away from zero. For example,
    /// (0, 0.25) gives 0.125, which becomes 0.13.
    /// </summary>
    internal static double MidStation(double start, double end)
        => Math.Round((start + end) / 2.0, 2, MidpointRounding.AwayFromZero);

    internal static bool IsMeasurable(double start, double end)
    {
        return !double.IsNaN(start) && !double.IsInfinity(start)
            && !double.IsNaN(end) && !double.IsInfinity(end)
            && end > start;
    }

    /// <summary>
    /// Returns the verdict and the shortfall: how far the recorded span reaches
    /// past the live span (0 when covered or not comparable).
    /// </summary>
    internal static (PcTwinCoverageVerdict, double) Decide(bool hasRecord,
        double recordedStart, double recordedEnd, double liveStart, double liveEnd)
    {
        // The live span is checked first: an unmeasurable live span wins over a missing record.
        if (!IsMeasurable(liveStart, liveEnd))
            return (PcTwinCoverageVerdict.Unmeasurable, 0);
        if (!hasRecord)
            return (PcTwinCoverageVerdict.Unrecorded, 0);
        double eps = PcSsmMeasurements.MeasurementTolerance;
        // Tolerance widens the live span on both ends. For example, recorded 100–200 and live
        // 100.5–200 gives a shortfall of 0.5, which is Extended when 0.5 exceeds the tolerance.
        bool covered = liveStart <= recordedStart + eps
                       && liveEnd >= recordedEnd - eps;
        double shortfall = Math.Max(0, Math.Max(liveStart - recordedStart, recordedEnd - liveEnd));
        return covered ? (PcTwinCoverageVerdict.Covered, 0) : (PcTwinCoverageVerdict.Extended, shortfall);
    }

    /// <summary>
    /// Format a record as "start-end". Writes at full round-trip precision
    /// ("G17") so a CAD-coordinate value never lands on disk truncated — a
    /// truncated save flips near-boundary comparisons.
    /// </summary>
    internal static string FormatRecord(double start, double end)
        => start.ToString("G17", CultureInfo.InvariantCulture) + "-"
         + end.ToString("G17", CultureInfo.InvariantCulture);

    /// <summary>
    /// Tolerant "start-end" parse for the comparator's read side (the legacy
    /// adj_start/adj_end columns carry the same "-"-separated pair). Accepts
    /// ASCII hyphen-minus or U+2013; false on anything else.
    /// </summary>
    internal static bool TryParseRecord(string raw, out double start, out double end)
    {
        start = 0; end = 0;
        string s = (raw ?? "").Trim();
        // The first hyphen after the first character wins, and the en dash is tried only when there
        // is no such hyphen. A leading minus on start is kept as part of the start value.
        int i = s.Length > 1 ? s.IndexOf('-', 1) : -1;
        if (i < 0) i = s.IndexOf('–');
        if (i <= 0) return false;
        return double.TryParse(s.Substring(0, i).Trim(), NumberStyles.Float,
                   CultureInfo.InvariantCulture, out start)
            && double.TryParse(s.Substring(i + 1).Trim(), NumberStyles.Float,
                   CultureInfo.InvariantCulture, out end);
    }
}
