/*
 * Defines the kinds of match the adoption scanner reports and the fixed words the adopt dialog
 * shows for a match or a detected element. The words are plain English constants, not looked up by
 * key.
 */
namespace JalraTix.Tool
{
    internal static partial class AdoptionScanner
    {
        internal enum MatchStatus
        {
            NewMatch,
            /// <summary>
            /// The second kind is a block-reference match whose layout still needs confirming.
            /// </summary>
            BlockRefMatch_NeedsLayoutConfirm,
        }

        /// <summary>The words the adopt dialog shows for a match or a detected element.</summary>
        internal static class MatchStatusDisplay
        {
            internal const string New = "New";
            internal const string AlreadyTracked = "Already tracked";
            internal const string PartialMatch = "Partial match";
            internal const string AlreadyTrackedByOtherFile = "Tracked by another file";
            /// <summary>
            /// The last entries cover elements that cannot be adopted as they stand, such as a
            /// layout outside the project or a bad scale.
            /// </summary>
            internal const string NotAProjectLayout = "Not a project layout";
            internal const string InvalidScale = "Invalid scale";
            internal const string NotFound = "Not found";
            internal const string Editable = "Editable";
            internal const string ReadOnly = "Read-only";

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static string Map(MatchStatus status) => null;
        }
    }
}
