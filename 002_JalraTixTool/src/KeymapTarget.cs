namespace JalraTix.Tool
{
    /// <summary>Which keymap page a setting applies to.</summary>
    internal enum KeymapTarget
    {
        A,
        B,
        Both,
    }
}
