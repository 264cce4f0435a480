/*
 * Holds the fixed values both sides of the pipe must agree on: the protocol version, size limits,
 * timeouts, JSON settings and the folder where sessions announce themselves.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SheetAgent.Mcp.Bridge;

internal static class BridgeProtocol
{
	public const int Version = 1;

	public const string PipePrefix = "SheetAgent.Mcp.";

	/// <summary>
	/// 262144 bytes is 256 KiB, including the trailing newline; PipeBridge checks the same figure
	/// as a literal.
	/// </summary>
	public const int MaxRequestBytes = 262144;

	public const int MaxResponseBytes = 1048576;

	public const string DirectoryEnvVar = "SHEETAGENT_MCP_DIR";

	public static string DiscoveryDirectory
	{
		get
		{
			// A non-blank value overrides the default folder; blank or whitespace falls through.
			string text = Environment.GetEnvironmentVariable("SHEETAGENT_MCP_DIR");
			if (!string.IsNullOrWhiteSpace(text))
			{
				return text;
			}
			// Defaults to a folder beneath the roaming application data folder.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bralelor", "SheetAgent", "mcp");
		}
	}

	public static readonly TimeSpan ReadTimeout = TimeSpan.FromSeconds(20.0);

	/// <summary>
	/// Write calls may wait on a user prompt, so they get 31 minutes against 20 seconds for reads.
	/// </summary>
	public static readonly TimeSpan WriteTimeout = TimeSpan.FromMinutes(31.0);

	public static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(3.0);

	/// <summary>
	/// Web defaults give camelCase names and case-insensitive reading; nulls are left out when
	/// writing.
	/// </summary>
	public static readonly JsonSerializerOptions Json = new JsonSerializerOptions(JsonSerializerDefaults.Web)
	{
		DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
		WriteIndented = false
	};
}
