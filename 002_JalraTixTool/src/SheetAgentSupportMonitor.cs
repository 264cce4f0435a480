using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>Watches the session while the support palette is shown.</summary>
    internal static class SheetAgentSupportMonitor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Stop()
        {
        }
    }
}
