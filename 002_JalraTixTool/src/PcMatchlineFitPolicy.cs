using System.Text.Json;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Does a project control fit its own neighbours.
    ///
    /// The tolerance is expressed in model units, so it binds at the same place on
    /// every sheet scale.
    /// </summary>
    internal static class PcMatchlineFitPolicy
    {
        /// <summary>
        /// The value is in model units whatever the sheet scale. With metre units, 0.5 reads as 5
        /// mm on a 1:100 sheet and 2.5 mm on a 1:200 sheet. A tolerance rescaled per sheet would
        /// stop binding at one place.
        /// </summary>
        internal const double DefaultToleranceModel = 0.5;

        /// <param name="tolerance">Model units.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PcFitVerdict EvaluateTile(
            double tileStart, double tileEnd, double pvStart, double pvEnd,
            double tolerance = DefaultToleranceModel)
        {
            return default;
        }

        /// <summary>
        /// Whether the centreline is covered, judged from the counted samples
        /// inside and whether the alignment resolved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PcFitVerdict EvaluateCenterlineCoverage(
            int insideSampleCount, bool alignmentResolved)
        {
            return default;
        }

        /// <summary>
        /// The seam test: where the seam crosses the station line, compared
        /// against the datum's range.
        /// </summary>
        /// <remarks>
        /// The station is in model units, so it is binding at one place on every
        /// sheet scale.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PcFitVerdict EvaluateSeam(
            double seamStation, double pvStart, double pvEnd,
            double tolerance = DefaultToleranceModel)
        {
            return default;
        }
    }
}
