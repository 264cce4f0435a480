namespace JalraTix.Tool
{
    internal static class TextUtilitiesService
    {
        /// <summary>True only when the text reads as true ("True", "true"); value holds the parse.</summary>
        internal static bool TryParseBoolValue(string text, out bool value)
            => bool.TryParse(text, out value) && value;
    }
}
