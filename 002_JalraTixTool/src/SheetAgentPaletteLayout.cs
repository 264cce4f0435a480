using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>The dialog size the support palette switches between while it is shown and hidden.</summary>
    internal static class SheetAgentPaletteLayout
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyFrequentDialogSize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyNormalDialogSize()
        {
        }
    }
}
