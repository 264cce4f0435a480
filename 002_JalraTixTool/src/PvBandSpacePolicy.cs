/*
 * Groups a row-fraction constant of 0.07 with three band-space methods that take a graph height,
 * the bounds of two rectangles or gap values; as written, each method ignores its inputs and
 * returns zero or an all-zero tuple.
 */
namespace JalraTix.Tool
{
    internal static class PvBandSpacePolicy
    {
        internal const double LegacyRowFraction = 0.07;

        internal static double LegacyBelowEstimate(double graphHeight, int bottomBandCount)
            => 0;

        internal static (double image, double table, double near, double far) SpacesFromRects(
            double frameMinX, double frameMinY, double frameMaxX, double frameMaxY,
            double footMinX, double footMinY, double footMaxX, double footMaxY)
            => default;

        internal static double RequiredSpace(double measuredGap, double declaredModel, double legacyEstimate)
            => 0;
    }
}
