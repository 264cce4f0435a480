/*
 * Verdicts a twin coverage check reaches: covered, extended, unrecorded, unmeasurable.
 */
namespace JalraTix.Tool
{
    internal enum PcTwinCoverageVerdict
    {
        Covered,
        Extended,
        Unrecorded,
        Unmeasurable,
    }

    internal enum PcFitVerdict
    {
    }
}
