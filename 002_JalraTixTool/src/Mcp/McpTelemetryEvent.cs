namespace JalraTix.Tool.Mcp;

/// <summary>
/// One tool call. Carries ONLY these fields — never arguments, never station text, paths or
/// file names.
/// </summary>
internal sealed class McpTelemetryEvent
{
    /// <summary>
    /// Each added field widens what leaves the process. Keep the fields to what the summary above
    /// allows.
    /// </summary>
    public string Tool { get; set; }
    public long DurationMs { get; set; }
    /// <summary>ok | error | refused | unknown-tool</summary>
    public string Status { get; set; }
    public string Client { get; set; }
    public string Lane { get; set; }
    public string Action { get; set; }
    public string ExceptionType { get; set; }
    public McpTelemetryEvent() { }

    /// <summary>A refusal is already told by Status "refused"; no field of its own.</summary>
    public McpTelemetryEvent(string lane, string tool, string action, string status, bool refusal, string exType, long elapsedMs)
    {
        Lane = lane;
        Tool = tool;
        Action = action;
        Status = status;
        ExceptionType = exType;
        DurationMs = elapsedMs;
    }
}
