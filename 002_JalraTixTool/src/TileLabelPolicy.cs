namespace JalraTix.Tool
{
    internal static class TileLabelPolicy
    {
        /// <summary>A tile label found in paper space, before it is matched to a sheet.</summary>
        internal sealed class Candidate
        {
        }
    }
}
