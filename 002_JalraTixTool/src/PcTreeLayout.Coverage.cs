namespace JalraTix.Tool;

internal static partial class PcTreeLayout
{
    /// <summary>The view that shares a model's profile visibility with the base profile; null when none.</summary>
    internal sealed class ProfileCoverage
    {
        public string viewCode { get; set; }
        public string visibility { get; set; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static ProfileCoverage ProfileVisibilityCovering(string model, string baseProfile) => null;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string ProfileVisibilityCoveragePhrase(string visibility) => null;
}
