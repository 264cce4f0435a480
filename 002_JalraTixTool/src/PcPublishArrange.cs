namespace JalraTix.Tool;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;


/// <summary>
/// Pure per-sheet geometry for region placement (v2.3.0): works out the
/// rectangles regions are built from on the sheet being spawned. Runs on the
/// main thread.
/// </summary>
internal static class PcRegionPolicy
{
    /// <summary>The four corners of the rectangle spanned by diagonal corners
    /// <paramref name="a"/> and <paramref name="b"/>, ordered around their
    /// centre, with its sides along the paper's twist rather than the world
    /// axes (v2.3.5). The corners are computed in the PAPER's own frame, not in
    /// the world.</summary>
    /// <param name="a">One diagonal corner, world XY.</param>
    /// <param name="b">The opposite diagonal corner, world XY.</param>
    /// <param name="twistRad">The paper's twist about world Z, counter-clockwise
    /// positive.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ValueTuple<double, double>[] ViewAlignedRectangle(ValueTuple<double, double> a, ValueTuple<double, double> b, double twistRad)
    {
        var midX = (a.Item1 + b.Item1) / 2.0;
        var midY = (a.Item2 + b.Item2) / 2.0;
        var c = Math.Cos(twistRad);
        var s = Math.Sin(twistRad);

        // Rotates an offset from the paper frame into world XY by the twist.
        ValueTuple<double, double> World(double x, double y) => (x * c - y * s, x * s + y * c);

        // Half the diagonal, turned into the paper's own frame.
        var dx = (b.Item1 - a.Item1) / 2.0;
        var dy = (b.Item2 - a.Item2) / 2.0;
        // Rotating by minus the twist takes the half-diagonal into the paper frame. Abs makes the
        // result independent of which corner a is.
        var halfX = Math.Abs(dx * c + dy * s);
        var halfY = Math.Abs(-dx * s + dy * c);

        // The corners go counter-clockwise from the paper's +X/+Y corner, and a and b always come
        // out as two of them. Example: a=(0,0), b=(4,2), twist 0 gives (4,2),(0,2),(0,0),(4,0).
        var p1 = World(halfX, halfY);
        var p2 = World(-halfX, halfY);
        var p3 = World(-halfX, -halfY);
        var p4 = World(halfX, -halfY);
        return new[]
        {
            (midX + p1.Item1, midY + p1.Item2),
            (midX + p2.Item1, midY + p2.Item2),
            (midX + p3.Item1, midY + p3.Item2),
            (midX + p4.Item1, midY + p4.Item2)
        };
    }
}

/// <summary>
/// Renumbering rules that keep each number unique within a region. Keys match ignoring case
/// throughout.
/// </summary>
internal static class PcRenumberPolicy
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Dictionary<string, int> Resolve(IReadOnlyList<PcSheetSlot> sheets, string movedKey, int typedNumber)
    {
        var moved = (sheets ?? Array.Empty<PcSheetSlot>()).FirstOrDefault(s => string.Equals(s.Key, movedKey, StringComparison.OrdinalIgnoreCase));
        // A null or empty sheet list also ends here.
        if (moved == null) throw new InvalidOperationException("Sheet not found in current sheet set.");
        // Typing a sheet's current number never throws, even when a duplicate already exists.
        if (typedNumber != moved.Number && sheets.Any(s => !string.Equals(s.Key, movedKey, StringComparison.OrdinalIgnoreCase) && s.Region == moved.Region && s.Number == typedNumber))
            throw new InvalidOperationException($"Region {moved.Region} already has sheet {typedNumber}; renumbering now would make two sheets the same number.");
        // ToDictionary throws if two sheets share a key once case is ignored.
        return sheets.ToDictionary(s => s.Key, s => string.Equals(s.Key, movedKey, StringComparison.OrdinalIgnoreCase) ? typedNumber : s.Number, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>New tile numbers when one tile is renumbered (v2.6.3). Throws when
    /// another tile of the same region already has the typed number.
    /// <paramref name="sheetMoves"/> is the (old, new) sheet number move that goes
    /// with it, or <c>null</c> where the tile's number is shared by tiles in another
    /// region, which cannot be resolved.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Dictionary<string, int> ResolveTiles(IReadOnlyList<PcTileNumber> tiles, string movedTileKey, int typedNumber, out List<ValueTuple<int, int>> sheetMoves)
    {
        sheetMoves = null;
        var tile = (tiles ?? Array.Empty<PcTileNumber>()).FirstOrDefault(s => string.Equals(s.TileKey, movedTileKey, StringComparison.OrdinalIgnoreCase));
        if (tile == null) throw new InvalidOperationException("Tile not found in the index set.");
        var overlapping = (tiles ?? Array.Empty<PcTileNumber>()).Where(s => !string.Equals(s.TileKey, movedTileKey, StringComparison.OrdinalIgnoreCase) && s.Region == tile.Region && s.Number == typedNumber).ToList();
        // As for sheets, keeping the current number is always accepted.
        if (typedNumber != tile.Number && overlapping.Count > 0)
            throw new InvalidOperationException($"Region {tile.Region} already has tile {typedNumber}; renumbering now would make two tiles the same number.");

        var result = tiles.ToDictionary(t => t.TileKey, t => string.Equals(t.TileKey, movedTileKey, StringComparison.OrdinalIgnoreCase) ? typedNumber : t.Number, StringComparer.OrdinalIgnoreCase);
        result[movedTileKey] = typedNumber;

        // A sheet whose slots are split between regions has more than one tile.
        if (tiles.Any(t => t.Number == tile.Number && t.Region != tile.Region)) return result;

        // This is an empty list, not null, when the number is unchanged. Example: tile 3 typed as
        // 5 with no other region using 3 gives [(3,5)].
        sheetMoves = new List<ValueTuple<int, int>>();
        if (typedNumber != tile.Number)
            sheetMoves.Add((tile.Number, typedNumber));
        return result;
    }

    // Which letter a stamp's sheet occupies in a two-slot tile; single-viewport
    // stamps carry none.
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SlotLetterOf(string stamp, bool multiVp)
        => multiVp ? SheetAgent.Common.PDF.PfrAlignment.TrailingPart(stamp) : "";

    /// <summary>
    /// For multi-viewport stamps only the trailing part is read, so the sheet part never supplies
    /// the number.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int StampNumberOf(string stamp, bool multiVp)
        => TrailingNumberOf(multiVp ? SheetAgent.Common.PDF.PfrAlignment.TrailingPart(stamp) : stamp);

    /// <summary>
    /// A single-viewport stamp is replaced whole by the formatted number.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string RenumberedStamp(string stamp, int number, string suffixStart, bool multiVp)
        => multiVp ? SheetAgent.Common.PDF.PfrAlignment.ReplaceTrailingPart(stamp, FormatNumber(number, suffixStart))
                   : FormatNumber(number, suffixStart);

    /// <summary>Pairs each label with the tile whose rectangle holds its point -- the
    /// smallest one where tiles overlap.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Dictionary<string, string> PairLabels(IReadOnlyList<PcTileRect> tiles, IReadOnlyList<PcLabelPoint> labels)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (tiles == null || labels == null) return result;
        foreach (var l in labels)
        {
            if (l == null || string.IsNullOrEmpty(l.Key)) continue;
            PcTileRect best = null;
            foreach (var t in tiles)
            {
                if (t == null) continue;
                // Bounds are inclusive, so a label on a shared edge fits both tiles. The smaller
                // area wins, and on equal area the earlier tile wins.
                if (l.X < t.MinX || l.X > t.MaxX || l.Y < t.MinY || l.Y > t.MaxY) continue;
                if (best == null || t.Area < best.Area) best = t;
            }
            // Labels inside no tile are left out of the result. A repeated label key keeps the
            // last match.
            if (best != null) result[l.Key] = best.Key;
        }
        return result;
    }

    /// <summary>The number as text, zero-padded to as many leading digits as
    /// <paramref name="suffixStart"/> has.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string FormatNumber(int number, string suffixStart)
    {
        var text = number.ToString(CultureInfo.InvariantCulture);
        int width = 0;
        foreach (var ch in suffixStart ?? "")
        {
            if (!char.IsDigit(ch)) break;
            width++;
        }
        // Example: 7 with "001" gives "007". "A1" gives width 0, so "7". A number wider than the
        // width is never cut: 1234 with "01" gives "1234".
        return text.PadLeft(width, '0');
    }

    /// <summary>The last run of digits in the label, ignoring a trailing letter
    /// suffix; zero when there is none.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int TrailingNumberOf(string label)
    {
        // Example: "A-12b" gives 12 and "S3-04" gives 4. A run too large for int gives 0.
        var m = Regex.Match(label ?? "", @"(\d+)\D*$");
        return m.Success && int.TryParse(m.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
    }

    /// <summary>
    /// A null suffixStart means no padding.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string TileNumberText(PcTileNumber t) => FormatNumber(t.Number, null);

    internal sealed class PcSheetSlot
    {
        public string Key { get; set; }
        public int Number { get; set; }
        public int Region { get; set; }
    }

    internal sealed class PcTileNumber
    {
        public string TileKey;
        public int Number;
        public int Region;
    }

    /// <summary>One viewport of the tile set (v2.6.4): its world-XY extent in the paper
    /// frame, and the sheet number it carries now. Only XY matters: the renumber pass renames objects, never moves them.</summary>
    internal sealed class PcTileRect
    {
        public string Key;
        public string LinkId;
        public int Number;
        public double MinX, MinY, MaxX, MaxY;
        /// <summary>
        /// Area is meaningful only while Max is not less than Min on both axes.
        /// </summary>
        public double Area => (MaxX - MinX) * (MaxY - MinY);
    }

    /// <summary>One label on the tile layout, with where it was put (v2.6.4).</summary>
    internal sealed class PcLabelPoint
    {
        public string Key;
        public string LinkKey;
        public double X, Y;
        public int Number;
    }
}
