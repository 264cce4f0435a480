/*
 * Station arithmetic for matchline tiles along an alignment. SnapStationToRound moves a station
 * down onto a multiple of an increment that lies inside a window. ComputeTileStationRange decides
 * whether a tile's live station range can be used or whether the stamped range passed in should
 * replace it, with IsLiveStationRangePlausible as the test.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using Civil = Autodesk.Civil.DatabaseServices;

namespace JalraTix.Tool
{

    internal static class MatchlineOptimizer
    {
                internal const double SnapIncrement = 5.0;

                /// <summary>
                /// Only multiples at or below the floored value are tried, stepping down by the
                /// increment for at most 200 steps. The first pass finds the smallest distance
                /// inside the window, and the second returns the highest candidate at that
                /// distance. With natural 123.4, increment 5 and window 100 to 118, 120 lies above
                /// the window and 115 is returned; with window 121 to 130 the first candidate is
                /// already below the window, so the result is null.
                /// </summary>
                internal static double? SnapStationToRound(
            double natural, double windowLo, double windowHi, double increment = SnapIncrement)
        {
                                                // The 0.0001 nudge makes a value like 124.99999
                                                // floor to 125 instead of 120.
                                                double floored = Math.Floor(natural / increment + 0.0001) * increment;
                        double best = double.MaxValue;
            double candidate = floored;
            for (int k = 0; k < 200; k++)
            {
                if (candidate < windowLo - 0.0001) break;      
                if (candidate <= windowHi + 0.0001)            
                {
                    double d = Math.Abs(candidate - natural);
                    if (d < best) best = d;
                }
                candidate -= increment;
            }
            if (best == double.MaxValue) return null;

            double chosen = floored;
            for (int k = 0; k < 200; k++)
            {
                if (chosen < windowLo - 0.0001) break;
                if (chosen <= windowHi + 0.0001
                    && Math.Abs(Math.Abs(chosen - natural) - best) < 0.01)
                    return chosen;
                chosen -= increment;
            }
            return null;
        }

                internal static bool IsLiveStationRangePlausible(
            double liveLo, double liveHi,
            double stampedLo, double stampedHi,
            double tileLength)
        {
            double currentLength = liveHi - liveLo;
            double stampedLength = stampedHi - stampedLo;

                                    double drift    = Math.Abs(currentLength - stampedLength);
            // The allowed length drift is 5 or 0.2% of the stamped length, whichever is larger: a
            // length of 1000 gives 5, and 5000 gives 10.
            double tolerance = Math.Max(SnapIncrement, 0.002 * Math.Max(stampedLength, 1.0));
            if (drift > tolerance + 1e-3) return false;

                        return currentLength >= tileLength - 0.1;
        }

                internal static (double Start, double End)? ComputeTileStationRange(
            Civil.Alignment align, Polyline tile, double stampLo, double stampHi, double tileLength)
        {
                        bool staleByGeometry = false;
            try
            {
                double curS = 0, curE = 0, off = 0;
                align.StationOffset(tile.StartPoint.X, tile.StartPoint.Y, ref curS, ref off);
                align.StationOffset(tile.EndPoint.X,   tile.EndPoint.Y,   ref curE, ref off);
                double pLo = Math.Min(curS, curE), pHi = Math.Max(curS, curE);
                // If the projected ends fall more than 0.5 outside the stamped range, the live
                // geometry is treated as stale; if projection throws, the live range is still
                // tried.
                staleByGeometry = pLo < stampLo - 0.5 || pHi > stampHi + 0.5;
            }
            catch { }

                        double lo, hi;
            if (staleByGeometry)
            {
                lo = stampLo; hi = stampHi;
            }
            else
            {
                double gdLo, gdHi;
                AlignmentMath.GetSegmentStationRange(align, tile, out gdLo, out gdHi);
                lo = gdLo; hi = gdHi;
                if (IsLiveStationRangePlausible(lo, hi, stampLo, stampHi, tileLength))
                    return (lo, hi);
                lo = stampLo; hi = stampHi;
            }

                        // A fallback range shorter than the tile length minus 0.1 gives null.
                        if (hi - lo < tileLength - 0.1) return null;

            return (lo, hi);
        }

                /// <summary>
                /// No plausibility check or fallback; the live range is always returned.
                /// </summary>
                internal static (double Start, double End)? ComputeTileStationRange(
            Civil.Alignment align, Polyline tile)
        {
            double gdLo, gdHi;
            AlignmentMath.GetSegmentStationRange(align, tile, out gdLo, out gdHi);
            return (gdLo, gdHi);
        }
    }
}
