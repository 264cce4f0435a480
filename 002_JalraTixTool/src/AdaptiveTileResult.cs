/*
 * Holds one tile's station span along an alignment, its middle station, and the center point and
 * tangent direction at that station.
 */
namespace JalraTix.Tool
{
    internal struct AdaptiveTileResult
    {
        public double StationCoverage { get { return 0; } }

        public double StationStart;
        public double StationEnd;
        public double MidStation;
        public double CenterX;
        public double CenterY;
        public double TangentX;
        public double TangentY;
    }
}
