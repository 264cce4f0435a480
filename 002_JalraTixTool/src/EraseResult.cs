/*
 * An immutable record of an erased count, a skipped count and a log tag.
 */
namespace JalraTix.Tool
{
    internal sealed record EraseResult(int Erased, int Skipped, string LogTag)
    {
        internal static EraseResult Create(int erased, int skipped, string logTag) => new(erased, skipped, logTag);
    }
}
