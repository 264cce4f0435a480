/*
 * Sends one named tool call with optional arguments to the plugin and returns its answer.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SheetAgent.Mcp.Bridge;

internal interface IPluginBridge
{
	Task<BridgeResponse> CallAsync(string tool, object? args, string? client, bool isWrite, CancellationToken ct);
}
