/*
 * Lays out new tile centres for a grid of rotated tiles under a new size and overlap. Centres are
 * turned into each tile's rotated frame, and the distinct local x and y values become column and
 * row starts. New centres are then laid row by row at the new stride and turned back with the
 * first tile's angle. Fold and QuarterTurnsOff are angle helpers for that frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool
{
    internal static class ArrayAdjustPolicy
    {
        internal struct TileIn
        {
            public string Name;
            public double Cx, Cy, Angle, W, H;
        }

        internal struct TileOut
        {
            public int Index;
            public int Row, Col;
            public double Cx, Cy;
        }

        internal static bool TryPlan(
            IReadOnlyList<TileIn> tiles,
            double oldOverlap, double newOverlap, double newW, double newH,
            out List<TileOut> placed, out string why)
        {
            // Step between neighbouring centres; e.g. overlap 0.2 and width 100 give 80.
            double finalStride      = (1.0 - newOverlap) * newW;
            double finalRowStride   = (1.0 - newOverlap) * newH;
            double[] cosA = new double[tiles.Count];
            double[] sinA = new double[tiles.Count];
            double[] localX = new double[tiles.Count];
            double[] localY = new double[tiles.Count];
            for (int i = 0; i < tiles.Count; i++)
            {
                var t = tiles[i];
                cosA[i] = Math.Cos(t.Angle);
                sinA[i] = Math.Sin(t.Angle);
                // Rotates the centre by minus the tile's angle, so tiles in one row share a local
                // y and tiles in one column share a local x.
                localX[i] = t.Cx * cosA[i] + t.Cy * sinA[i];
                localY[i] = t.Cy * cosA[i] - t.Cx * sinA[i];
            }

            var colCands = new List<(double lx, int firstIdx)>();
            var sortedByLx = Enumerable.Range(0, tiles.Count).OrderBy(i => localX[i]).ToList();
            for (int k = 0; k < sortedByLx.Count; k++)
            {
                int i = sortedByLx[k];
                // A new column start is added only when the value is more than 0.01 past that
                // cluster's first value, so near-equal x values merge into one column.
                if (colCands.Count == 0 || localX[i] - colCands[^1].lx > 0.01)
                    colCands.Add((localX[i], i));
            }

            var rowCands = new List<(double ly, int first)>();
            // Row starts run from the highest local y downward, and rows are laid at decreasing y.
            var sortedByLy = Enumerable.Range(0, tiles.Count).OrderByDescending(i => localY[i]).ToList();
            for (int k = 0; k < sortedByLy.Count; k++)
            {
                int i = sortedByLy[k];
                if (rowCands.Count == 0 || rowCands[^1].ly - localY[i] > 0.01)
                    rowCands.Add((localY[i], i));
            }

            for (int rs = 0; rs < rowCands.Count; rs++)
            for (int cs = 0; cs < colCands.Count; cs++)
            {
                var placedTest = new List<TileOut>();
                bool ok = false;
                // Each row holds as many tiles as there are column starts; e.g. 5 tiles over 3
                // columns put three in row 0 and two in row 1.
                for (int r = 0; r < tiles.Count && !ok; r++)
                for (int c = 0; c < colCands.Count; c++)
                {
                    double targetLocalX = colCands[cs].lx + c * finalStride;
                    double targetLocalY = rowCands[rs].ly - r * finalRowStride;
                    // Rotates back by the first tile's angle, so every new centre shares that
                    // orientation.
                    double nCx =  targetLocalX * cosA[0] - targetLocalY * sinA[0];
                    double nCy =  targetLocalX * sinA[0] + targetLocalY * cosA[0];
                    placedTest.Add(new TileOut { Index = placedTest.Count, Row = r, Col = c, Cx = nCx, Cy = nCy });
                    if (placedTest.Count >= tiles.Count) { ok = true; break; }
                }
                // The first pair tried is taken: the highest row start and the leftmost column
                // start. The failure below is reached only when there are no candidates, as with
                // an empty tile list.
                placed = placedTest; why = null!;
                return true;
            }
            placed = [];
            why = $"阵列范围超出图象/dwg 可布置范围：尝试了 {rowCands.Count} 行起点 × {colCands.Count} 列起点，全部放不下 {tiles.Count} 张图象。";
            return false;
        }

        /// <summary>
        /// Wraps by whole turns into [-π, π]; e.g. 3π/2 becomes -π/2.
        /// </summary>
        internal static double Fold(double angle)
        {
            while (angle >  Math.PI) angle -= 2 * Math.PI;
            while (angle < -Math.PI) angle += 2 * Math.PI;
            return angle;
        }

        /// <summary>
        /// Counts quarter turns from axis, wrapped into 0..3. With axis 0, an angle of π gives 2,
        /// and -π/2 gives k = -1, hence 3.
        /// </summary>
        internal static int QuarterTurnsOff(double angle, double axis)
        {
            double folded = Fold(angle - axis);
            int k = (int)Math.Round(folded / (Math.PI / 2));
            return (k % 4 + 4) % 4;
        }

        private static bool AngleClose(double a, double b) =>
            Math.Abs(Fold(a - b)) <= 0.5;
    }
}
