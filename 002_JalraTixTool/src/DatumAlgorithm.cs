using System.Linq;

namespace JalraTix.Tool
{
    internal static class DatumAlgorithm
    {
        /// <summary>The overlap index a split result starts with.</summary>
        internal const int OVERLAP_DEFAULT = 0;

        /// <summary>Whether the bands on the two sides of a seam share nothing.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool BandsApart(double seam, double bandsBelow, double bandHeight, double bottomMargin) => default;

        /// <summary>count copies of reason.</summary>
        internal static DatumCutReason[] Fill(DatumCutReason reason, int count)
            => Enumerable.Repeat(reason, count).ToArray();
    }

    internal static class BandFitPolicy
    {
        /// <summary>The model span one sheet covers for the paper height reserved for it.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double SegmentWindow(double reservedPaperH, double scale, double unitFactor,
            double bandsBelow, double bandsAbove, double topSlack, double verticalExaggeration) => default;
    }
}
