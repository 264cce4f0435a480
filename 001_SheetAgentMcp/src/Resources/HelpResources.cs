using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using SheetAgent.Mcp.Bridge;
using ModelContextProtocol.Server;
using SheetAgent.Mcp.Tools;

namespace SheetAgent.Mcp.Resources;

[McpServerResourceType]
internal sealed class HelpResources
{
	/// <summary>
	/// Tool names used for calls that do not appear as public actions.
	/// </summary>
	public const string HelpIndexCall = "_help_index";
	public const string HelpTopicCall = "_help_topic";

	private readonly IPluginBridge _bridge;

	public HelpResources(IPluginBridge bridge)
	{
		_bridge = bridge;
	}

	[McpServerResource(UriTemplate = "sheetagent://help", Name = "help_index", MimeType = "application/json"), Description("Index of SheetAgent help topics (id and title).")]
	public async Task<string> HelpIndex(McpServer server, CancellationToken ct = default(CancellationToken))
	{
		// No arguments are sent, so the request carries no args field.
		return ToolReply.From((await _bridge.CallAsync(HelpIndexCall, null, SheetAgentTools.ClientName(server), false, ct)));
	}

	[McpServerResource(UriTemplate = "sheetagent://help/{topicId}", Name = "help_topic", MimeType = "application/json"), Description("One SheetAgent help topic with its answer or step list.")]
	public async Task<string> HelpTopic(McpServer server, string topicId, CancellationToken ct = default(CancellationToken))
	{
		// The topic id taken from the URI is sent unchecked as the topicId argument.
		return ToolReply.From((await _bridge.CallAsync(HelpTopicCall, new { topicId }, SheetAgentTools.ClientName(server), false, ct)));
	}

	[McpServerResource(UriTemplate = "sheetagent://capabilities", Name = "capabilities", MimeType = "application/json"), Description("SheetAgent's model of itself: lanes, buttons with their preconditions and effects, vocabulary and rules.")]
	public async Task<string> Capabilities(McpServer server, CancellationToken ct = default(CancellationToken))
	{
		// The bare capabilities URI asks for the "index" section.
		return ToolReply.From((await _bridge.CallAsync("get_capabilities", new { section = "index" }, SheetAgentTools.ClientName(server), false, ct)));
	}

	[McpServerResource(UriTemplate = "sheetagent://capabilities/{section}", Name = "capabilities_section", MimeType = "application/json"), Description("One section of SheetAgent's model: lanes, commands, concepts or laws.")]
	public async Task<string> CapabilitiesSection(McpServer server, string section, CancellationToken ct = default(CancellationToken))
	{
		// The section from the URI is passed through as given.
		return ToolReply.From((await _bridge.CallAsync("get_capabilities", new { section }, SheetAgentTools.ClientName(server), false, ct)));
	}
}
