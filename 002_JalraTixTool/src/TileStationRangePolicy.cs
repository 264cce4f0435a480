using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>
    /// Decides a captured tile's named station range only where the alignment itself decides the
    /// interval.
    /// </summary>
    internal static class TileStationRangePolicy
    {
        /// <summary>
        /// A remainder this small relative to the section being replaced is replayed only as a fringe
        /// around the planned drawn interval, not as a complete stamp with its own viewport.
        /// </summary>
        public const double SliverFraction = 0.25;

        public static double StampedAlongLength(double tileWidth, double tileHeight,
            bool alignmentBound) => 0;

        public static double PairAdjacencyThreshold(double alongA, double alongB, double fallback)
            => 0;

        /// <summary>
        /// Select the interval whose start and end identify the footprint.
        /// </summary>
        public static (double Start, double End)? SelectStampRange(
            IReadOnlyList<(double Start, double End)> inIntervals,
            (double Start, double End)? oldStamp = null, double? previousEnd = null) => null;
    }
}
