/*
 * Carries the data of a datum split. An input holds the station window, the profile point lists,
 * the matchline and grade-break stations and the sizing values. A result comes back with its
 * segments, any overflows and per-seam arrays. The types only hold data.
 */
using System;
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal sealed class DatumSegment
    {
        public double Start;
        public double End;
        public double Datum;
        public DatumCutReason Reason;
    }

    /// <summary>
    /// An immutable pair of a station and the span needed there. Its fields are read-only, so a
    /// copy of the struct can never change.
    /// </summary>
    internal readonly struct DatumOverflow
    {
        private readonly double runningStation;
        private readonly double neededSpan;

        public DatumOverflow(double station, double neededSpan)
        {
            this.runningStation = station;
            this.neededSpan = neededSpan;
        }

        public double Station => runningStation;
        public double NeededSpan => neededSpan;
    }

    internal sealed class DatumSplitInput
    {
        public double WindowStart;
        public double WindowEnd;
        /// <summary>
        /// The lists default to empty arrays, so an input built without them enumerates as empty
        /// rather than null.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<(double Station, double Elevation)>> Profiles =
            Array.Empty<IReadOnlyList<(double Station, double Elevation)>>();
        public double SegmentSpan;
        public double DatumStep;
        public double PadBelow;
        public double PadAbove;
        public IReadOnlyList<double> MatchlineStations = Array.Empty<double>();
        public double SeamMargin;
        public IReadOnlyList<double> GradeBreakStations = Array.Empty<double>();
        public double StationRound;
        public double MinSegmentLength;
        public int RequestedSegments;
        public double BandHeight, BandsBelow, BandsAbove, BottomMargin, WindowH, ProfileMargin;
    }

    internal sealed class DatumSplitResult
    {
        public double SegmentHeight;
        public IReadOnlyList<DatumSegment> Segments = Array.Empty<DatumSegment>();
        public IReadOnlyList<DatumOverflow> Overflows = Array.Empty<DatumOverflow>();

        /// <summary>
        /// True only for two or more segments. An empty or single-segment result needs no split.
        /// </summary>
        public bool NeedsSplit => Segments.Count > 1;

        /// <summary>
        /// Unlike the lists above, these fields start as null until they are set.
        /// </summary>
        public double[] Seams, Datums;
        public int PortionCount, OverlapIndex;
        public string Warning;
        public bool Fitted;
        public List<DatumSplitBoundary> Boundaries;
        public DatumCutReason[] CutReasons;
        public List<double[]> LinePortions;
    }

    internal sealed class DatumSplitBoundary
    {
    }
}
