/*
 * Checks the MCP server as a client sees it, comparing its listed prompts, tools and resources
 * with ToolTable and checking the reply to a tool call when no plug-in session exists. Each test
 * instance creates its own temp discovery folder and passes it to the child process through the
 * bridge's environment variable. InitializeAsync connects the client and DisposeAsync disposes it
 * before deleting the folder.
 */
using System.Text.Json;
using ModelContextProtocol.Client;
using ModelContextProtocol.Protocol;
using SheetAgent.Mcp;
using SheetAgent.Mcp.Bridge;
using SheetAgent.Mcp.Prompts;
using SheetAgent.Mcp.Tools;
using Xunit;

namespace SheetAgent.Mcp.Tests;

/// <summary>
/// Starts the built server as a child process over stdio, as an MCP client does, with an empty
/// discovery directory so no plug-in session can be found. xUnit makes one instance per test,
/// so every test gets its own server.
/// </summary>
public sealed class StdioServerTests : IAsyncLifetime
{
    /// <summary>
    /// Created in the field initialiser so the folder exists before InitializeAsync passes it to
    /// the server.
    /// </summary>
    private readonly string _discoveryDir = Directory.CreateTempSubdirectory("sheetagent-mcp-").FullName;
    private McpClient _client = null!;

    public async Task InitializeAsync()
    {
        var transport = new StdioClientTransport(new StdioClientTransportOptions
        {
            Name = "SheetAgentMcp",
            Command = "dotnet",
            // The referenced server assembly is copied next to the test assembly.
            Arguments = [typeof(ToolTable).Assembly.Location],
            EnvironmentVariables = new Dictionary<string, string?> { [BridgeProtocol.DirectoryEnvVar] = _discoveryDir },
        });
        // Connecting through the stdio transport launches the server process and completes the MCP
        // handshake before any test runs.
        _client = await McpClient.CreateAsync(transport);
    }

    public async Task DisposeAsync()
    {
        // The client goes first, ending the session that uses the folder, and only then is the
        // folder deleted.
        await _client.DisposeAsync();
        Directory.Delete(_discoveryDir, recursive: true);
    }

    /// <summary>
    /// Fails unless the content holds exactly one block and that block is text.
    /// </summary>
    private static string Text(IEnumerable<ContentBlock> content) => Assert.IsType<TextContentBlock>(Assert.Single(content)).Text;

    [Fact]
    public async Task Prompts_are_listed_and_return_their_text()
    {
        var prompts = await _client.ListPromptsAsync();
        // Both sides are sorted so only the set of names matters, not the server's order.
        Assert.Equal(ToolTable.Prompts.Select(p => p.Name).Order(), prompts.Select(p => p.Name).Order());

        const string question = "Why is Update Sheets greyed out?";
        var help = await _client.GetPromptAsync("help_me_with_sheetagent",
            new Dictionary<string, object?> { ["question"] = question });
        var helpText = Text(help.Messages.Select(m => m.Content));
        Assert.Contains(question, helpText);
        // The reply must match the prompt method's output exactly, not just contain the question.
        Assert.Equal(SheetAgentPrompts.HelpMeWithSheetAgent(question), helpText);

        var diagnose = await _client.GetPromptAsync("diagnose_sheets");
        Assert.Equal(SheetAgentPrompts.DiagnoseSheets(), Text(diagnose.Messages.Select(m => m.Content)));
    }

    [Fact]
    public async Task Tools_and_resources_are_exactly_the_public_catalogue()
    {
        var tools = await _client.ListToolsAsync();
        Assert.Equal(ToolTable.Public.Select(t => t.Name).Order(), tools.Select(t => t.Name).Order());

        var fixedUris = (await _client.ListResourcesAsync()).Select(r => (r.Uri, r.Name));
        var templates = (await _client.ListResourceTemplatesAsync()).Select(r => (r.UriTemplate, r.Name));
        // ToolTable.Resources lists fixed URIs and templates under one field, so both server
        // listings are merged before comparing.
        Assert.Equal(ToolTable.Resources.Select(r => (r.UriTemplate, r.Name)).Order(), fixedUris.Concat(templates).Order());
    }

    [Fact]
    public async Task Tool_call_without_a_plugin_session_answers_no_session()
    {
        var result = await _client.CallToolAsync(ToolTable.GetProjectState);
        var text = Text(result.Content);
        // With no session the tool returns the NoSession failure text, whose JSON error field is
        // "no_session".
        Assert.Equal(ToolReply.Fail(BridgeErrors.NoSession), text);
        Assert.Equal("no_session", JsonDocument.Parse(text).RootElement.GetProperty("error").GetString());
    }
}
