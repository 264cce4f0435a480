/*
 * Gives a fixed implementation of IBuildDecisions with no prompts. The class has no fields, so no
 * answer depends on anything kept between calls, and one instance can serve any number of runs.
 */
namespace JalraTix.Tool {
    /// <summary>
    /// Default <see cref="IBuildDecisions"/>: no UI prompts.
    /// </summary>
    internal sealed class OfflineBuildDecisions : IBuildDecisions {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetMatchlineMode(string storedMode) { return default; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OverviewElection GetOverviewElection(OverviewAsk ask, string defaultNumber, string defaultTitle, System.Collections.Generic.ISet<string> detailNumbers) { return default; }

        /// <summary>
        /// Returns true for every foundCount, including zero and negative values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool KeepUserAnnotations(int foundCount) { return true; }

        /// <summary>
        /// Returns true whatever the three counts are, even when deletedCount is 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RenumberOnDeletedTiles(int deletedCount, int baselineCount, int currentCount) { return true; }

        /// <summary>
        /// Returns true for any list of names, empty or not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ContinueOnManualLayoutCollision(System.Collections.Generic.IReadOnlyList<string> conflictNames) { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string UpdateKeyword(string question, string defaultKeyword) { return default; }
    }
}
