/*
 * Finds the plugin session to talk to, or null when none is live.
 */
namespace SheetAgent.Mcp.Bridge;

internal interface ISessionLocator
{
	SessionDiscovery? Locate();
}
