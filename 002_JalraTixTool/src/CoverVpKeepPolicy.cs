/*
 * Chooses what happens to a cover viewport, from the state of its entry or from a typed answer.
 */
using System;

namespace JalraTix.Tool
{
    internal static class CoverVpKeepPolicy
    {
        /// <summary>
        /// Rules apply in order: no entry covers, and a revert press or a detached entry reverts. A
        /// shifted entry asks only when asking is possible, and anything else keeps.
        /// </summary>
        public static CoverVpAction Decide(bool hasEntry, bool detached, bool shifted, bool revertPressed, bool canAsk)
        {
            if (!hasEntry) return CoverVpAction.Cover;
            if (revertPressed) return CoverVpAction.RevertToSheet;
            if (detached) return CoverVpAction.RevertToSheet;
            if (shifted) return canAsk ? CoverVpAction.Ask : CoverVpAction.Keep;
            return CoverVpAction.Keep;
        }

        /// <summary>
        /// Revert matches are tested before keep, so an answer holding both '1' and '2' reverts.
        /// Blank or unmatched answers cancel.
        /// </summary>
        public static CoverVpAction FromAnswer(string? answer)
        {
            if (string.IsNullOrWhiteSpace(answer)) return CoverVpAction.Cancel;
            if (answer.IndexOf('1') >= 0 ||
                answer.IndexOf("还原", StringComparison.Ordinal) >= 0 ||
                answer.IndexOf("标准", StringComparison.Ordinal) >= 0)
                return CoverVpAction.RevertToSheet;
            if (answer.IndexOf('2') >= 0 ||
                answer.IndexOf("保持", StringComparison.Ordinal) >= 0)
                return CoverVpAction.Keep;
            return CoverVpAction.Cancel;
        }

        public static bool LeavesViewport(CoverVpAction a) =>
            a == CoverVpAction.Cover || a == CoverVpAction.RevertToSheet;
    }
}
