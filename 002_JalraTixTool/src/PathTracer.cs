namespace JalraTix.Tool
{
    internal static class PathTracer
    {
        /// <summary>The path of the drawing last seen as active, kept for use away from the main thread.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetCachedDwgPath() => null;
    }
}
