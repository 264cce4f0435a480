/*
 * Drift for one tile over a start-to-end station range: the largest drift, a severity string, a
 * description and the alignment's guid and name.
 */
namespace JalraTix.Tool
{
    internal struct TileDriftResult
    {
        public string TileGuid;
        public double StationStart;
        public double StationEnd;
        public double MaxDrift;
        public string Severity;
        public string Description;
        public string AlignmentGuid;
        public string AlignmentName;
    }
}
