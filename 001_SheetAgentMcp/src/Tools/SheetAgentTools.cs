/*
 * Exposes read-only SheetAgent queries as MCP tools. Each public method takes the caller's
 * arguments, clamps numeric paging and size values into fixed ranges, packs them into an anonymous
 * object and hands them to Forward. Forward looks up the tool's table entry to learn whether it
 * writes. It then sends the call through the injected bridge with a label for the calling client,
 * and wraps the bridge response into the JSON string the tool returns. No method here checks
 * string arguments or works on the drawing itself, and ClientName is also called from
 * SheetAgentToolsSecondCut.
 */
using System.ComponentModel;
using System.Text.Json;
using ModelContextProtocol.Server;
using SheetAgent.Mcp.Bridge;

namespace SheetAgent.Mcp.Tools;

/// <summary>
/// The server's own tools: self-model, status, sheets, health, diagnostics.
/// Each method clamps its arguments and forwards the command to the plugin.
/// </summary>
[McpServerToolType]
internal sealed class SheetAgentTools
{
    /// <summary>
    /// Bridge to the plugin, set once through the constructor and used by every tool method via
    /// Forward; it is the class's only state, so concurrent tool calls share nothing else.
    /// </summary>
    private readonly IPluginBridge _bridge;

    public SheetAgentTools(IPluginBridge bridge) => _bridge = bridge;

    /// <summary>
    /// max is clamped before it is sent, so 0 becomes 1 and 50 becomes 10 and the plugin only ever
    /// sees 1 to 10; query and workflow pass through unchanged, a null workflow included.
    /// </summary>
    [McpServerTool(Name = "search_help", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Searches SheetAgent's built-in help for a how-to question and returns the best matching topic with its " +
                 "answer or step list, plus related topics.")]
    public Task<string> SearchHelp(
        McpServer server,
        [Description("The user's question in their own words.")] string query,
        [Description("Optional workflow key to bias the search: PLAN_SHEETS, MULTI_VP, PDF_DETAILS, KEY_PLANS or PROJECT_CONTROL.")]
        string? workflow = null,
        [Description("Maximum number of related topics to return (1-10).")] int max = 5,
        CancellationToken ct = default)
        => Forward(server, "search_help", new { query, workflow, max = Math.Clamp(max, 1, 10) }, ct);

    /// <summary>
    /// query is forwarded as given, null included, and it is the only argument, so the plugin
    /// always receives a one-member object.
    /// </summary>
    [McpServerTool(Name = "explain_situation", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Evaluates the open drawing against SheetAgent's catalogue of known stuck situations " +
                 "(wrong order, wrong tab, skipped step, aftermath) and returns the ones that apply with their " +
                 "diagnosis and fix steps.")]
    public Task<string> ExplainSituation(
        McpServer server,
        [Description("Optional free text describing what the user tried or sees.")] string? query = null,
        CancellationToken ct = default)
        => Forward(server, "explain_situation", new { query }, ct);

    /// <summary>
    /// Only limit and offset are adjusted: limit 0 becomes 1 and 250 becomes 100, a negative offset
    /// becomes 0, and an offset past the end is passed on unchanged; section, id and tab go through
    /// as given, nulls included.
    /// </summary>
    [McpServerTool(Name = "get_capabilities", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Returns SheetAgent's own model of itself: the workflow lanes and their setup order, every palette " +
                 "button with what it needs before it can run and what it changes, the product's vocabulary, and the " +
                 "rules it always follows. Use it for how the product works in general; use guide_next_step for what " +
                 "to do next in this drawing. Call it with no arguments for the index, then with a section or an id " +
                 "for detail.")]
    public Task<string> GetCapabilities(
        McpServer server,
        [Description("Optional: lanes, commands, concepts or laws. Omit for the index.")] string? section = null,
        [Description("Optional: one button, command, concept or law to return in full.")] string? id = null,
        [Description("Optional palette tab to filter commands: Single VP, Multi VP, PDF/Detail, Key Plans, Profile Split, Health, Welcome.")]
        string? tab = null,
        [Description("Commands per page when listing the whole catalogue (1-100, default 30).")] int limit = 30,
        [Description("Page offset when listing commands.")] int offset = 0,
        CancellationToken ct = default)
        => Forward(server, "get_capabilities", new { section, id, tab, limit = Math.Clamp(limit, 1, 100), offset = Math.Max(0, offset) }, ct);

    /// <summary>
    /// about is the single argument and is not checked here, so an unknown button name reaches the
    /// plugin exactly as typed.
    /// </summary>
    [McpServerTool(Name = "guide_next_step", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Tells the user what to do next in SheetAgent and why a button is unavailable, reading the open " +
                 "drawing. This is the tool for why, what next, and in what order: the workflow lane and its setup " +
                 "order, what has been done so far, the situations that apply, which actions can run with the reason " +
                 "any are blocked, and the next step. Name a button, command or term to have that one explained " +
                 "against the live drawing. Prefer this over get_project_state whenever the user asks why, what next, " +
                 "or what order.")]
    public Task<string> GuideNextStep(
        McpServer server,
        [Description("Optional button, command or term to explain against the open drawing, for example 'Update Sheets' or 'VPMAX'.")]
        string? about = null,
        CancellationToken ct = default)
        => Forward(server, "guide_next_step", new { about }, ct);

    /// <summary>
    /// Passes null as the argument object rather than an empty one, as get_health and list_actions
    /// also do; these three tools take no input besides the server and the token.
    /// </summary>
    [McpServerTool(Name = "get_project_state", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Returns the raw SheetAgent state of the active drawing: workflow lane, control or project-control " +
                 "role, sheet and tile counts, unit system, project name and licence status. For what to do next or " +
                 "why a button is unavailable, use guide_next_step instead.")]
    public Task<string> GetProjectState(McpServer server, CancellationToken ct = default)
        => Forward(server, "get_project_state", null, ct);

    /// <summary>
    /// A page size of 0 becomes 1 and 1000 becomes 500, and the offset is floored at 0; lane is not
    /// checked against auto, classic or mv here, so any other text is forwarded.
    /// </summary>
    [McpServerTool(Name = "list_sheets", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Lists the sheets SheetAgent manages in the active drawing with sheet number, layout name, title, " +
                 "area, scale and status flags.")]
    public Task<string> ListSheets(
        McpServer server,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        [Description("Page size (1-500).")] int limit = 200,
        [Description("Page offset.")] int offset = 0,
        CancellationToken ct = default)
        => Forward(server, "list_sheets", new { lane, limit = Math.Clamp(limit, 1, 500), offset = Math.Max(0, offset) }, ct);

    /// <summary>
    /// sheet is required by the signature but not checked for empty text here; it and lane are
    /// passed through unchanged.
    /// </summary>
    [McpServerTool(Name = "get_sheet", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Returns the details of one managed sheet by sheet number or layout name.")]
    public Task<string> GetSheet(
        McpServer server,
        [Description("Sheet number (for example C3-05) or layout name.")] string sheet,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
        => Forward(server, "get_sheet", new { sheet, lane }, ct);

    [McpServerTool(Name = "get_health", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Runs SheetAgent's health checks on the active drawing and returns each warning with its category, " +
                 "severity and the SheetAgent button that clears it.")]
    public Task<string> GetHealth(McpServer server, CancellationToken ct = default)
        => Forward(server, "get_health", null, ct);

    /// <summary>
    /// lines is clamped to 10..300, so 5 becomes 10 and 1000 becomes 300; reading the log itself is
    /// left to the plugin.
    /// </summary>
    [McpServerTool(Name = "get_diagnostics", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Returns plugin version, host product, licence status and a digest of SheetAgent's own log " +
                 "(warning and error counts of the last 24 hours and the last five of them) for troubleshooting.")]
    public Task<string> GetDiagnostics(
        McpServer server,
        [Description("How many trailing lines of the agent log the digest reads (10-300).")] int lines = 80,
        CancellationToken ct = default)
        => Forward(server, "get_diagnostics", new { lines = Math.Clamp(lines, 10, 300) }, ct);

    /// <summary>
    /// Only lane is sent; the comparison of sheets against tiles and viewports runs entirely in the
    /// plugin.
    /// </summary>
    [McpServerTool(Name = "get_sheet_impacts", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Compares each managed sheet against its current model-space tile and viewport and returns the " +
                 "sheets that need an edit, the reason, and the SheetAgent button that applies it.")]
    public Task<string> GetSheetImpacts(
        McpServer server,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
        => Forward(server, "get_sheet_impacts", new { lane }, ct);

    /// <summary>
    /// Pressing nothing is a property of this method: it only forwards list_actions with a null
    /// argument object.
    /// </summary>
    [McpServerTool(Name = "list_actions", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Lists the SheetAgent palette buttons that apply to the active drawing and whether the conditions of " +
                 "each are met right now, with the reason when they are not. The buttons are pressed by the user in " +
                 "SheetAgent; this server runs none of them.")]
    public Task<string> ListActions(McpServer server, CancellationToken ct = default)
        => Forward(server, "list_actions", null, ct);

    /// <summary>
    /// Sends the call to the plugin, telling the bridge whether the tool writes.
    /// </summary>
    private async Task<string> Forward(McpServer server, string tool, object? args, CancellationToken ct)
    {
        // The table entry for the tool name supplies IsWrite, so the bridge is told whether the
        // call writes from the table, not from the ReadOnly setting in the tool's attribute.
        var spec = ToolTable.Get(tool);
        // Awaits the bridge with the client label and the cancellation token; an exception thrown
        // by CallAsync is not caught here and propagates to the caller of the tool.
        var response = await _bridge.CallAsync(tool, args, ClientName(server), spec.IsWrite, ct);
        // ToolReply.From turns the response into JSON with an ok flag: a success carries the
        // result, or {ok:true} when there is none, plus the duration, and a failure carries the
        // error code and a message, so bridge-reported errors come back as text rather than
        // exceptions.
        return ToolReply.From(response);
    }

    /// <summary>Who is calling, as name or name/version.</summary>
    internal static string ClientName(McpServer server)
    {
        // Null-conditional access covers both a null server and a missing ClientInfo; either case
        // yields the label unknown.
        var info = server?.ClientInfo;
        if (info is null) return "unknown";
        // A blank or whitespace version drops the slash: Name tool-client with Version 2.1 gives
        // tool-client/2.1, with an empty Version just tool-client.
        return string.IsNullOrWhiteSpace(info.Version) ? info.Name : $"{info.Name}/{info.Version}";
    }
}
