/*
 * Finds where one alignment's end meets another's start, and ties each such join to tiles.
 * FindSeams builds Seam records. The tile methods read two parallel lists of tile guids and
 * stations, so the same index must mean the same tile in both. With those lists, a tile index can
 * learn whether it ends or starts a seam and which tile lies across it.
 */
using System;
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal static class AlignmentSeamPolicy
    {
        /// <summary>
        /// The largest end-to-start gap, in the same units as the coordinates, that still counts as
        /// a seam. The check includes this value.
        /// </summary>
        public const double DefaultTolerance = 2.0;

        /// <summary>
        /// One end-to-start join. It sits at the From alignment's end point and keeps that end's
        /// tangent and the measured gap.
        /// </summary>
        public sealed class Seam
        {
            public string FromGuid   = "";
            public string ToGuid     = "";
            public double X;
            public double Y;
            public double Tangent;
            public double Distance;
        }

        public struct AlignmentEnds
        {
            public string Guid;
            public double StartX, StartY;
            public double EndX, EndY;
            public double EndTangent;
        }

        /// <summary>
        /// Every ordered pair is tested. Two alignments whose ends meet both ways give two seams,
        /// and one end can join several starts.
        /// </summary>
        public static List<Seam> FindSeams(
            IReadOnlyList<AlignmentEnds> aligns, double tolerance = DefaultTolerance)
        {
            var seams = new List<Seam>();
            int n = aligns.Count;
            for (int i = 0; i < n; i++)
            for (int j = 0; j < n; j++)
            {
                if (i == j) continue;
                double dx = aligns[i].EndX - aligns[j].StartX, dy = aligns[i].EndY - aligns[j].StartY;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                if (dist > tolerance) continue;
                seams.Add(new Seam
                {
                    FromGuid = aligns[i].Guid, ToGuid = aligns[j].Guid,
                    X = aligns[i].EndX, Y = aligns[i].EndY,
                    Tangent = aligns[i].EndTangent, Distance = dist,
                });
            }
            return seams;
        }

        public static int LastTileIndexOf(IReadOnlyList<string> tileGuids, IReadOnlyList<double> tileStations, string guid) =>
            BoundaryIndex(tileGuids, tileStations, guid, wantHigh: true);

        public static int FirstTileIndexOf(IReadOnlyList<string> tileGuids, IReadOnlyList<double> tileStations, string guid) =>
            BoundaryIndex(tileGuids, tileStations, guid, wantHigh: false);

        /// <summary>
        /// Among tiles whose guid matches, picks the index with the highest station (wantHigh) or
        /// the lowest. The strict comparison keeps the earliest index on ties, and -1 means no tile
        /// has the guid.
        /// </summary>
        private static int BoundaryIndex(
            IReadOnlyList<string> tileGuids, IReadOnlyList<double> tileStations, string guid, bool wantHigh)
        {
            int best = -1; double bestStation = 0;
            for (int k = 0; k < tileGuids.Count; k++)
            {
                if (tileGuids[k] != guid) continue;
                if (best == -1 || (wantHigh ? tileStations[k] > bestStation : tileStations[k] < bestStation))
                { best = k; bestStation = tileStations[k]; }
            }
            return best;
        }

        /// <summary>
        /// Seams are tried in list order, and the From side is checked before the To side, so the
        /// first match wins. thisIsA is true when i is the last tile of the seam's From alignment.
        /// </summary>
        public static bool TrySeamBoundary(
            IReadOnlyList<string> tileGuids, IReadOnlyList<double> tileStations, int i,
            IReadOnlyList<Seam> seams, out Seam seam, out bool thisIsA)
        {
            foreach (var s in seams)
            {
                int lastA  = LastTileIndexOf (tileGuids, tileStations, s.FromGuid);
                int firstB = FirstTileIndexOf(tileGuids, tileStations, s.ToGuid);
                if (i == lastA)  { seam = s; thisIsA = true;  return true; }
                if (i == firstB) { seam = s; thisIsA = false; return true; }
            }
            seam = null!; thisIsA = false; return false;
        }

        public struct Partner
        {
            public int Index;
            public Seam Seam;
            public bool ThisIsA;
        }

        /// <summary>
        /// The partner is the tile across the seam: the first tile of To when i ends From,
        /// otherwise the last tile of From. Returns false when that alignment has no tiles.
        /// </summary>
        public static bool TrySeamPartner(
            IReadOnlyList<string> tileGuids, IReadOnlyList<double> tileStations, int i,
            IReadOnlyList<Seam> seams, out Partner partner)
        {
            partner = default;
            if (!TrySeamBoundary(tileGuids, tileStations, i, seams, out var seam, out bool thisIsA)) return false;
            int other = thisIsA
                ? FirstTileIndexOf(tileGuids, tileStations, seam.ToGuid)
                : LastTileIndexOf (tileGuids, tileStations, seam.FromGuid);
            if (other < 0) return false;
            partner = new Partner { Index = other, Seam = seam, ThisIsA = thisIsA };
            return true;
        }
    }
}
