/*
 * Offers one static call for refreshing the support palette's independent page count; calling it
 * changes no state here.
 */
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>The support palette's page state.</summary>
    internal static class SheetAgentSupportPage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RefreshIndependentPageCount()
        {
        }
    }
}
