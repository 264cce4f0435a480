/*
 * Defines the line protocol with the MCP server: one JSON request per line in, one JSON answer per
 * line out. McpTransport reads a size-capped line into McpRequest, and its Try helpers pull typed
 * arguments from Args. The dispatcher answers through McpResponse's Success, Refusal or Fault
 * factories. McpWire.Serialize flattens that record, and WriteFrame sends it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace JalraTix.Tool.Mcp;

/// <summary>One request line from the MCP server: {id, token, client, tool, args}.</summary>
internal sealed class McpRequest
{
    public string Id { get; set; }
    public string Token { get; set; }
    public string Client { get; set; }
    public string Tool { get; set; }
    public JsonElement? Args { get; set; }
    public string UnexpectedParameter { get; set; }

    public bool TryNamed(string name, out JsonElement value)
    {
        // The value is reset first, so a false return never leaves a stale element. Args that is
        // null or not a JSON object gives false.
        value = default;
        return Args is { ValueKind: JsonValueKind.Object } a && a.TryGetProperty(name, out value);
    }

    public string TryString(string name) => TryNamed(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

    /// <summary>
    /// Null unless the argument is a JSON number that fits Int32: 7 gives 7, while 3000000000 gives
    /// null.
    /// </summary>
    public int? TryInt(string name) => TryNamed(name, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : null;
}

internal sealed record McpError
{
    public string Code { get; init; }
    public string Kind { get; init; }
    public string Message { get; init; }
}

/// <summary>One answer line: {id, ok, error, message, result, durationMs}; McpWire flattens Error.</summary>
internal sealed record McpResponse
{
    public string Id { get; init; } = string.Empty;
    public JsonNode Result { get; init; }
    public McpError Error { get; init; }
    public long DurationMs { get; init; }
    public string ExceptionType { get; init; }
    /// <summary>
    /// True when there is no error or the error is a refusal; among the factories here, only Fault
    /// sets Kind to DispatchFault.
    /// </summary>
    public bool DispatchSucceeded => Error?.Kind != "DispatchFault";
    public string Status => Error == null ? "ok" : Error.Kind == "Refusal" ? "refused" : "error";

    /// <summary>
    /// The factories set neither Id nor DurationMs, so those stay empty and 0 until assigned.
    /// </summary>
    public static McpResponse Success(object result) => new() { Result = JsonSerializer.SerializeToNode(result, McpWire.Json) };

    /// <summary>The dispatcher's own refusal names travel as the server's BridgeErrors codes (McpRefusal).</summary>
    public static McpResponse Refusal(string code, string message) => new() { Error = new McpError { Code = code switch
    {
        "parameter_invalid" => McpRefusal.ParameterInvalid, "config_invalid" => McpRefusal.ConfigInvalid,
        "needs_repair" => McpRefusal.NeedsRepair, "unsupported_action" => McpRefusal.UnsupportedAction, _ => code
    }, Kind = "Refusal", Message = message } };

    public static McpResponse Fault(string message) => new() { Error = new McpError { Code = ErrorCodes.PluginCrash, Kind = "DispatchFault", Message = message } };
}

/// <summary>The server's BridgeErrors codes; the string value is what travels.</summary>
internal static class ErrorCodes
{
    public const string Unauthorized = "unauthorized";
    public const string SheetLockContention = "busy";
    public const string PluginCrash = "transport_error";

    public static readonly IReadOnlyDictionary<string, string> ErrorMessages = new Dictionary<string, string>
    {
        [Unauthorized] = "The plugin refused the connection token; restart Civil 3D and try again.",
        [SheetLockContention] = "SheetAgent is busy with another request or a Project Control run.",
        [PluginCrash] = "SheetAgent faulted while answering; its log has the detail.",
    };
}

/// <summary>Refusal codes of the dispatcher, as the server's BridgeErrors codes.</summary>
internal static class McpRefusal
{
    /// <summary>
    /// ParameterInvalid and ConfigInvalid share "bad_request", so the server can tell them apart
    /// only by message, not by code.
    /// </summary>
    public const string ParameterInvalid = "bad_request";
    public const string ConfigInvalid = "bad_request";
    public const string NeedsRepair = "no_document";
    public const string UnsupportedAction = "unknown_action";
    public const string NotFound = "not_found";
}

internal static class McpToolApis
{
    /// <summary>Below the server's 31-minute write timeout, so the answer still reaches it.</summary>
    public static readonly TimeSpan ConfirmDeadline = TimeSpan.FromMinutes(30);

    /// <summary>
    /// 262144 bytes is 256 KiB, the limit passed to McpPipeHost.ReadLine for each request line.
    /// </summary>
    public const int MaxRequestBytes = 262144;
}

internal static class McpWire
{
    /// <summary>
    /// Web defaults write camelCase names and read property names ignoring case, so "tool" binds to
    /// Tool. Null values are left out when writing, so a success omits error and message, and a
    /// refusal omits result.
    /// </summary>
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    public static string Serialize(McpResponse r) => JsonSerializer.Serialize(new
    {
        id = r.Id,
        ok = r.Error == null,
        error = r.Error?.Code,
        message = r.Error?.Message,
        result = r.Result,
        durationMs = r.DurationMs
    }, Json);
}

internal static class McpTransport
{
    /// <summary>One '\n'-ended UTF-8 request line, or null when it is empty, too large or not a request.</summary>
    public static McpRequest ReadRequest(Stream s)
    {
        try
        {
            var line = McpPipeHost.ReadLine(s, McpToolApis.MaxRequestBytes);
            var req = string.IsNullOrWhiteSpace(line) ? null : JsonSerializer.Deserialize<McpRequest>(line, McpWire.Json);
            // A line that parses but names no tool counts as no request.
            return string.IsNullOrEmpty(req?.Tool) ? null : req;
        }
        catch (Exception ex) when (ex is JsonException || ex is InvalidOperationException || ex is McpPipeHost.PayloadTooLargeException)
        {
            return null;
        }
    }

    public static void WriteFrame(Stream s, string json)
    {
        // System.Text.Json escapes control characters inside strings, so the appended newline is
        // the only one in the frame and ends it. Flush pushes the frame out before the next read.
        var bytes = Encoding.UTF8.GetBytes(json + "\n");
        s.Write(bytes, 0, bytes.Length);
        s.Flush();
    }
}

internal static class McpStamp
{
    /// <summary>Last request's tool and time beside the discovery files; never the token.</summary>
    public static void Write(string token, McpRequest req)
        => File.WriteAllText(Path.Combine(McpDiscoveryFile.DefaultDirectory(), "last-request.stamp"),
            req.Tool + " " + DateTime.UtcNow.ToString("o"));
}

internal static class McpRandom
{
    public static byte[] Bytes(int count)
    {
        // A count of 0 gives an empty array; a negative count throws before any randomness is
        // drawn.
        var bytes = new byte[count];
        using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
        return bytes;
    }
}
