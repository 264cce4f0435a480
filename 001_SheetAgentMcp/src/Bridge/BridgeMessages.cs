/*
 * Carries the shapes that travel over the pipe and through the discovery folder. PipeBridge fills
 * a BridgeRequest and reads back a BridgeResponse, while SessionLocator reads SessionDiscovery
 * records from JSON files.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SheetAgent.Mcp.Bridge;

internal sealed class BridgeRequest
{
	/// <summary>
	/// A new dash-free GUID per request, so even a failure built before any pipe opens carries an
	/// id.
	/// </summary>
	public string Id { get; set; } = Guid.NewGuid().ToString("N");

	public string Token { get; set; } = "";

	public string? Client { get; set; }

	public string Tool { get; set; } = "";

	public JsonElement? Args { get; set; }
}

internal sealed class BridgeResponse
{
	public string Id { get; set; } = "";

	public bool Ok { get; set; }

	public string? Error { get; set; }

	public string? Message { get; set; }

	public JsonElement? Result { get; set; }

	public long DurationMs { get; set; }

	/// <summary>
	/// With no message given, the text comes from BridgeErrors.Explain for the same code.
	/// </summary>
	public static BridgeResponse Fail(string id, string code, string? message = null)
	{
		return new BridgeResponse
		{
			Id = id,
			Ok = false,
			Error = code,
			Message = message ?? BridgeErrors.Explain(code)
		};
	}
}

internal sealed class SessionDiscovery
{
	/// <summary>
	/// SessionLocator drops any record whose value is not 1.
	/// </summary>
	public int Protocol { get; set; } = 1;

	public int Pid { get; set; }

	public string PipeName { get; set; } = "";

	public string Token { get; set; } = "";

	public string? PluginVersion { get; set; }

	public string? Product { get; set; }

	public DateTime StartedUtc { get; set; }
}
