/*
 * Sheet-numbering helpers that take a prefix or a separator text. Each one is marked NoInlining,
 * so calls to it stay real calls.
 */
namespace E2Sheet.csv
{
    internal static class SheetNumbering
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasLetter(string prefix) => false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string SeparatorForLabel(string separator) => null;
    }
}
