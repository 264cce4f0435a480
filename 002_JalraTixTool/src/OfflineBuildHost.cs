namespace JalraTix.Tool
{
    /// <summary>The host a drawing is built in when it is not the open document.</summary>
    internal sealed class OfflineBuildHost
    {
    }
}
