namespace JalraTix.Tool
{
    /// <summary>A help topic of the support palette; the facade maps it to McpHelpTopic.</summary>
    internal sealed class SupportTopic
    {
    }
}
