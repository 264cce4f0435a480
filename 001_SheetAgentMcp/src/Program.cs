using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using SheetAgent.Mcp.Bridge;
using SheetAgent.Mcp.Prompts;
using SheetAgent.Mcp.Resources;
using SheetAgent.Mcp.Tools;

// stdout carries the protocol, so every log line goes to stderr.
var builder = Host.CreateApplicationBuilder(args);
builder.Logging.AddConsole(o => o.LogToStandardErrorThreshold = LogLevel.Trace);
builder.Services.AddSingleton<ISessionLocator, SessionLocator>();
builder.Services.AddSingleton<IPluginBridge, PipeBridge>();
// Types are passed as a Type list: a bare typeof(...) binds to the generic "target instance"
// overload and registers nothing. SheetAgentToolsSecondCut carries no [McpServerToolType]: its
// tools are not in ToolTable.Public.
builder.Services.AddMcpServer()
    .WithStdioServerTransport()
    .WithTools([typeof(SheetAgentTools)])
    .WithResources([typeof(HelpResources)])
    .WithPrompts([typeof(SheetAgentPrompts)]);
await builder.Build().RunAsync();
