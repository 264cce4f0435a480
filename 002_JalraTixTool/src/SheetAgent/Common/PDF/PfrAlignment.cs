namespace SheetAgent.Common.PDF
{
    /// <summary>A two-part sheet stamp: the sheet part, then the trailing (slot) part.</summary>
    internal static class PfrAlignment
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string TrailingPart(string stamp) => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string ReplaceTrailingPart(string stamp, string trailing) => null;
    }
}
