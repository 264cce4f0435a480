/*
 * Five static checks over layout names and text, all with fixed results: the four bool checks
 * return false and DeriveSheetNumber returns null for any argument, null included.
 */
namespace JalraTix.Tool
{
    /// <summary>The layout-name pattern adoption matches sheets by.</summary>
    internal static class MatchPattern
    {
        /// <summary>
        /// NoInlining keeps each of these methods a real call, so the JIT never copies its body
        /// into callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsMatch(string layoutName) => false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsSubSheet(string layoutName, string mvMode) => false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string DeriveSheetNumber(string layoutName) => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ContainsPlaceholder(string text) => false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ContainsMTextPlaceholder(string text) => false;
    }
}
