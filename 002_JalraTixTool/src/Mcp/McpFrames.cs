/*
 * Cached sheet and viewport geometry is turned into model-space polygons so that label points can
 * be checked against the drawable tile and its forbidden areas. McpGeometry rotates points between
 * model space and a tile-local frame (origin at the tile center, axes along the tile), and maps
 * that local frame linearly to paper space. TileCorners, LabelSafeCorners and Exclusions all build
 * their rectangles in local coordinates and rotate them back into model space through LocalRect.
 * LabelSafeVerdict ties these together: it tests each point with an even-odd polygon test and
 * reports the first rule it breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool.Mcp
{
    /// <summary>Viewport geometry cached from the sheet's matchline block. Loaded as a snapshot
    /// at session start.</summary>
    internal sealed class McpViewportFrame
    {
        /// <summary>
        /// Matchline block role string, kept as loaded; the geometry code here never reads it.
        /// </summary>
        public string Role { get; set; }
        /// <summary>
        /// Model-space center of the tile; ToLocal and FromLocal use it as the origin of the
        /// tile-local frame.
        /// </summary>
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        /// <summary>
        /// Full tile width in model units; the geometry code halves it to get the local extent from
        /// -Width/2 to +Width/2.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Tile rotation in degrees, counter-clockwise from the model X axis, turned into radians
        /// before each rotation.
        /// </summary>
        public double RotationDeg { get; set; }
        public double? StationStart { get; set; }
        public double? StationEnd { get; set; }
        /// <summary>
        /// Paper point that the tile center maps to; ModelToPaper subtracts the scaled local offset
        /// from it.
        /// </summary>
        public double PaperOriginX { get; set; }
        public double PaperOriginY { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        /// <summary>
        /// Scale divisor between spaces, so that a paper length times this value gives the model
        /// length; a zero value makes ModelToPaper divide by zero.
        /// </summary>
        public double ModelUnitsPerPaperUnit { get; set; }
        public string ScaleText { get; set; }
        /// <summary>
        /// Side letters E, W, N or S, matched after trimming and upper-casing; any other entry is
        /// skipped by Exclusions.
        /// </summary>
        public List<string> MatchlineSides { get; set; }
        /// <summary>
        /// Paper-space rectangles kept clear of labels; Exclusions turns each one with positive
        /// size into a frame-margin polygon.
        /// </summary>
        public List<McpPaperRect> Reserved { get; set; }
        public string Designator { get; set; }
        public int ViewportNumber { get; set; }
        public string ViewportStatus { get; set; }
        public string BindingStatus { get; set; }
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public McpFrameCenter Center { get; set; }
        public double WidthIn { get; set; }
        public double HeightIn { get; set; }
        public bool Partial { get; set; }
        public string RealizedScale { get; set; }
        public string GeometrySource { get; set; }
    }

    internal sealed class McpSheetFrames
    {
        public string SheetNo { get; set; }
        public string LayoutName { get; set; }
        public List<McpViewportFrame> Viewports { get; set; }
        public McpUnitsInfo Units { get; set; }
        public bool Active { get; set; }
        public string Paper { get; set; }
        public double PlotRotation { get; set; }
    }

    internal sealed class McpUnitsInfo
    {
        public string Model { get; set; }
        public string Paper { get; set; }
        public double MatchlineBandPaper { get; set; }
        public double LabelMarginPaper { get; set; }
        public string Unit { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public Dictionary<string, double> ConversionFactors { get; set; }
        public int ConversionDecimals { get; set; }
    }

    internal readonly struct McpPoint
    {
        /// <summary>
        /// Two-argument construction leaves Unit and Designator null and MissingColumn false.
        /// </summary>
        public readonly double X, Y;
        public readonly string Unit, Designator;
        public readonly bool MissingColumn;
        public McpPoint(double x, double y) { X = x; Y = y; }
        public McpPoint(double x, double y, string unit, string designator, bool missingColumn) { X = x; Y = y; Unit = unit; Designator = designator; MissingColumn = missingColumn; }
        public double[] ToArray() => new[] { X, Y };
    }

    internal sealed class McpExclusion
    {
        /// <summary>
        /// Exclusions only ever sets the two values listed here; Side is set only for
        /// matchline-band entries.
        /// </summary>
        public string Kind { get; set; }                      // matchline-band | frame-margin
        public string Side { get; set; }
        public McpPoint[] ModelCorners { get; set; }
        public McpPaperRect PaperRect { get; set; }
    }

    /// <summary>Geometry-aware forbidden-area model. In model space the tile is centered at
    /// CenterX/CenterY with the tile's rotation; label-safe space is the tile minus the
    /// exclusions.</summary>
    internal static class McpGeometry
    {
        public static McpPoint ToLocal(McpViewportFrame f, McpPoint p)
        {
            // Translates to the tile center and then rotates by minus the tile angle, which is the
            // inverse of FromLocal, so FromLocal(f, ToLocal(f, p)) gives back p up to rounding.
            double dx = p.X - f.CenterX, dy = p.Y - f.CenterY;
            double t = f.RotationDeg * Math.PI / 180.0;
            double c = Math.Cos(t), s = Math.Sin(t);
            return new McpPoint(dx * c + dy * s, -dx * s + dy * c);
        }

        public static McpPoint FromLocal(McpViewportFrame f, McpPoint local)
        {
            double t = f.RotationDeg * Math.PI / 180.0;
            double c = Math.Cos(t), s = Math.Sin(t);
            return new McpPoint(local.X * c - local.Y * s + f.CenterX,
                                local.X * s + local.Y * c + f.CenterY);
        }

        /// <summary>Model point -> paper point through the band's linear map.</summary>
        public static McpPoint ModelToPaper(McpViewportFrame f, McpPoint p)
        {
            McpPoint local = ToLocal(f, p);
            // Local offsets are divided into paper units and subtracted, so both paper axes run
            // opposite to the local axes; with scale 40 and local (80, -40) the paper point is
            // (PaperOriginX - 2, PaperOriginY + 1).
            return new McpPoint(f.PaperOriginX - local.X / f.ModelUnitsPerPaperUnit,
                                f.PaperOriginY - local.Y / f.ModelUnitsPerPaperUnit);
        }

        public static McpPoint PaperToModel(McpViewportFrame f, McpPoint paper)
        {
            // Exact inverse of ModelToPaper: the subtraction is undone first, then the result is
            // scaled back to model units and rotated back out of the local frame.
            McpPoint local = new McpPoint((f.PaperOriginX - paper.X) * f.ModelUnitsPerPaperUnit,
                                          (f.PaperOriginY - paper.Y) * f.ModelUnitsPerPaperUnit);
            return FromLocal(f, local);
        }

        /// <summary>The tile = where content may go.</summary>
        public static McpPoint[] TileCorners(McpViewportFrame f)
        {
            // The rectangle is symmetric about the center, so each half extent is enough to place
            // the four corners.
            double hw = f.Width / 2, hh = f.Height / 2;
            return LocalRect(f, -hw, -hh, hw, hh);
        }

        /// <summary>The tile inset by the label margin (paper units scaled to the model).</summary>
        public static McpPoint[] LabelSafeCorners(McpViewportFrame f, McpUnitsInfo u)
        {
            // The paper margin is scaled into model units, for example 0.25 paper times 40 gives
            // 10 model units; a null units record means no inset, and the result is then equal to
            // the tile.
            double margin = u == null ? 0 : u.LabelMarginPaper * f.ModelUnitsPerPaperUnit;
            // Each half extent is clamped at zero, so a margin wider than half the tile collapses
            // it to a line or a point instead of turning it inside out.
            double hw = Math.Max(0, f.Width / 2 - margin), hh = Math.Max(0, f.Height / 2 - margin);
            return LocalRect(f, -hw, -hh, hw, hh);
        }

        public static List<McpExclusion> Exclusions(McpViewportFrame f, McpUnitsInfo u)
        {
            var list = new List<McpExclusion>();
            if (f.MatchlineSides != null && u != null && u.MatchlineBandPaper > 0)
            {
                double hw = f.Width / 2, hh = f.Height / 2;
                // The band depth is given in paper units and scaled to the model, for example 0.5
                // times 40 gives a 20-unit strip along the chosen edge.
                double band = u.MatchlineBandPaper * f.ModelUnitsPerPaperUnit;
                foreach (string raw in f.MatchlineSides)
                {
                    string side = (raw ?? "").Trim().ToUpperInvariant();
                    double x0, y0, x1, y1;
                    // Each side gives a full-length strip inside the tile edge; for E it runs from
                    // hw - band to hw across the whole height.
                    if (side == "E") { x0 = hw - band; y0 = -hh; x1 = hw; y1 = hh; }
                    else if (side == "W") { x0 = -hw; y0 = -hh; x1 = -hw + band; y1 = hh; }
                    else if (side == "N") { x0 = -hw; y0 = hh - band; x1 = hw; y1 = hh; }
                    else if (side == "S") { x0 = -hw; y0 = -hh; x1 = hw; y1 = -hh + band; }
                    else continue;
                    var corners = LocalRect(f, x0, y0, x1, y1);
                    // Corners 0 and 2 are opposite corners of the strip. Because the paper axes
                    // are flipped, Min and Abs are needed to rebuild a rectangle with positive
                    // width and height.
                    McpPoint a = ModelToPaper(f, corners[0]), b = ModelToPaper(f, corners[2]);
                    list.Add(new McpExclusion { Kind = "matchline-band", Side = side,
                        ModelCorners = corners,
                        PaperRect = new McpPaperRect { X = Math.Min(a.X, b.X), Y = Math.Min(a.Y, b.Y),
                                                     W = Math.Abs(b.X - a.X), H = Math.Abs(b.Y - a.Y) } });
                }
            }
            if (f.Reserved != null)
                foreach (McpPaperRect r in f.Reserved)
                {
                    // Null or zero-area rectangles would produce degenerate polygons, so they are
                    // dropped.
                    if (r == null || r.W <= 0 || r.H <= 0) continue;
                    // Paper corners go in order around the rectangle so that the model polygon
                    // stays simple for Inside.
                    var c = new[] {
                        PaperToModel(f, new McpPoint(r.X, r.Y)),
                        PaperToModel(f, new McpPoint(r.X + r.W, r.Y)),
                        PaperToModel(f, new McpPoint(r.X + r.W, r.Y + r.H)),
                        PaperToModel(f, new McpPoint(r.X, r.Y + r.H)) };
                    list.Add(new McpExclusion { Kind = "frame-margin",
                        ModelCorners = c, PaperRect = r });
                }
            return list;
        }

        /// <summary>
        /// Corners come back in order around the rectangle, starting at (x0, y0), which Inside and
        /// the corner-0/corner-2 pairing in Exclusions rely on.
        /// </summary>
        private static McpPoint[] LocalRect(McpViewportFrame f, double x0, double y0, double x1, double y1) =>
            new[] { FromLocal(f, new McpPoint(x0, y0)), FromLocal(f, new McpPoint(x1, y0)),
                    FromLocal(f, new McpPoint(x1, y1)), FromLocal(f, new McpPoint(x0, y1)) };

        /// <summary>
        /// Even-odd ray cast toward +X: each edge that straddles p.Y and lies to the right of p
        /// flips the result. Points exactly on an edge may fall either way.
        /// </summary>
        public static bool Inside(McpPoint[] poly, McpPoint p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                // The division only runs once the straddle test has passed, so the two Y values
                // differ and a horizontal edge never divides by zero.
                if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) &&
                    p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                    inside = !inside;
            }
            return inside;
        }

        public static bool InsideTile(McpViewportFrame f, McpPoint p) => Inside(TileCorners(f), p);

        /// <summary>Returns null when every point is label-safe; otherwise the reason, with the
        /// kind of the exclusion that was hit.</summary>
        public static string LabelSafeVerdict(McpViewportFrame f, McpUnitsInfo u, IEnumerable<McpPoint> points,
                                              out string exclusionKind)
        {
            // exclusionKind stays null for the tile and frame failures and also for an all-safe
            // result.
            exclusionKind = null;
            McpPoint[] safe = LabelSafeCorners(f, u);
            List<McpExclusion> exclusions = Exclusions(f, u);
            // Points are checked in order and the first failure returns, so later points are never
            // examined; an empty sequence returns null.
            foreach (var q in points)
            {
                // Checks run from coarse to fine: first the raw tile, then the margin inset, then
                // matchline bands before reserved areas, in the order Exclusions built them.
                if (!InsideTile(f, q)) return "outside-tile";
                if (!Inside(safe, q)) return "outside-frame";
                foreach (var ex in exclusions)
                    if (Inside(ex.ModelCorners, q))
                    { exclusionKind = ex.Kind; return ex.Kind; }
            }
            return null;
        }

        /// <summary>
        /// Each point is flattened to an [X, Y] pair, for example for output as nested arrays.
        /// </summary>
        public static double[][] Corners(IEnumerable<McpPoint> pts) =>
            pts.Select(p => p.ToArray()).ToArray();
    }
}
