using System.Text.Json;
using SheetAgent.Mcp.Bridge;

namespace SheetAgent.Mcp.Tools;

/// <summary>
/// Turns a bridge response into the text a tool returns. On failure it
/// carries the code and the plain-English message, which the model can
/// show to the user without translation.
/// </summary>
internal static class ToolReply
{
    public static string From(BridgeResponse r)
    {
        if (r.Ok)
        {
            // A success with no result still carries an object, {"ok":true}, so Result is never
            // null.
            var result = r.Result ?? JsonSerializer.SerializeToElement(new { ok = true }, BridgeProtocol.Json);
            return JsonSerializer.Serialize(new Success(true, result, r.DurationMs), BridgeProtocol.Json);
        }
        // A missing error code becomes "error", and a missing message falls back to the
        // explanation for the code.
        return JsonSerializer.Serialize(new Failure(false, r.Error ?? "error",
            r.Message ?? BridgeErrors.Explain(r.Error ?? "")), BridgeProtocol.Json);
    }

    public static string Fail(string code, string? message = null)
        => JsonSerializer.Serialize(new Failure(false, code,
            message ?? BridgeErrors.Explain(code)), BridgeProtocol.Json);

    private sealed record Success(bool Ok, JsonElement Result, long DurationMs);
    private sealed record Failure(bool Ok, string Error, string Message);
}
