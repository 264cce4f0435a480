namespace JalraTix.Tool
{
    internal static class IntervalGuard
    {
        /// <summary>True while an idle interval lets noted work run between commands.</summary>
        internal static bool Intervening
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return false; }
        }
    }
}
