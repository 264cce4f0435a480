/*
 * Enums for MCP client kinds, document lanes and tile and viewport states; the lane, tile and
 * viewport enums start at 0 with None or Unknown.
 */
namespace JalraTix.Tool.Mcp
{
    internal enum McpClientKind
    {
        ClaudeDesktop = 0,
        ClaudeCode = 1,
        Cursor = 2,
        VsCode = 3,
        Windsurf = 4,
        GeminiCli = 5,
        ChatGpt = 6,
    }

    internal enum McpLane
    {
        None = 0,
        Classic = 1,
        Mv = 2,
        Pdf = 3,
        /// <summary>The dispatcher's names for the single- and multi-viewport lanes.</summary>
        Sheet = Classic,
        /// <summary>
        /// Aliases share values, so Matchline equals Mv (2), and a switch cannot hold case labels
        /// for both.
        /// </summary>
        Matchline = Mv,
    }

    internal enum McpTileState
    {
        Unknown = 0,
        Unchanged = 1,
        Moved = 2,
        Resized = 3,
        Missing = 4,
    }

    internal enum McpViewportState
    {
        Unknown = 0,
        Ok = 1,
        Missing = 2,
        Drift = 3,
    }
}
