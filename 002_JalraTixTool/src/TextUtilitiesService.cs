namespace JalraTix.Tool
{
    internal static class TextUtilitiesService
    {
        /// <summary>True when the text reads as a bool ("True", "false"); value holds the parse.</summary>
        internal static bool TryParseBoolValue(string text, out bool value)
            => bool.TryParse(text, out value);
    }
}
