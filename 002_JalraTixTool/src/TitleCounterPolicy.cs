namespace JalraTix.Tool
{
    /// <summary>
    /// Whether a build title ends with its counter.
    /// </summary>
    internal static class TitleCounterPolicy
    {
        public static string Format(string baseName, int counter, bool enabled)
            => null;
    }
}
