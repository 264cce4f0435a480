/*
 * Exposes matchline planning, viewport geometry queries and the two tools that change the drawing,
 * all forwarded to the plugin in the same way as SheetAgentTools and reusing its ClientName. The
 * writing tools check their own gates before anything is sent. run_action first rejects ids that
 * ToolTable.IsKnownAction does not accept and then requires confirm, while apply_matchlines
 * requires confirm. A failed gate returns a ToolReply failure without calling the bridge.
 * propose_matchlines and apply_matchlines both build their arguments with BuildConstraints, so the
 * same inputs produce the same constraint keys, and apply only adds confirm.
 */
using System.ComponentModel;
using System.Text.Json;
using ModelContextProtocol.Server;
using SheetAgent.Mcp.Bridge;

namespace SheetAgent.Mcp.Tools;

/// <summary>
/// Matchline planning, model-space verification (sheet frames,
/// locate point, is-label-safe) and the guarded actions.
/// <see cref="RunAction"/> and <see cref="ApplyMatchlines"/> change the drawing
/// and do nothing without confirm=true; <see cref="RunAction"/> also needs an
/// action id from the allowlist.
/// </summary>
internal sealed class SheetAgentToolsSecondCut
{
    /// <summary>
    /// Injected plugin bridge and the class's only state; every tool reaches it through this
    /// class's own Forward.
    /// </summary>
    private readonly IPluginBridge _bridge;
    public SheetAgentToolsSecondCut(IPluginBridge bridge) => _bridge = bridge;

    /// <summary>
    /// Declared neither read-only nor idempotent, unlike the query tools; the allowlist and the
    /// confirmation are enforced by the method body, not by these attribute settings.
    /// </summary>
    [McpServerTool(Name = "run_action", ReadOnly = false, Destructive = false, Idempotent = false, OpenWorld = false),
     Description("Executes one SheetAgent action (for example update_sheets or update_keymaps) in the active drawing " +
                 "through the plugin's own command and returns what changed. Requires confirm=true.")]
    public Task<string> RunAction(
        McpServer server,
        [Description("Action id from list_actions, for example update_sheets, update_keymaps, ssm_update, publish_project_control.")] string action,
        [Description("Must be true. Set it only after the user has agreed to run this action on their drawing.")] bool confirm = false,
        CancellationToken ct = default)
    {
        // The allowlist check runs before the confirm check, so an unknown id is reported as
        // unknown_action even when confirm is false, and the message echoes the rejected id back
        // to the caller.
        if (!ToolTable.IsKnownAction(action))
            return Task.FromResult(ToolReply.Fail("unknown_action",
                $"'{action}' is not a SheetAgent action. Call list_actions for the allowed ids."));
        // Without confirm the call ends here with confirm_required, whose message comes from
        // BridgeErrors.Explain; no bridge call is made, so an unconfirmed action never reaches the
        // plugin.
        if (!confirm) return Task.FromResult(ToolReply.Fail("confirm_required"));
        // confirm is sent as the literal true rather than the parameter, since only the confirmed
        // path reaches this line.
        return Forward(server, "run_action", new { action, confirm = true }, ct);
    }

    // ----- matchlines -----

    [McpServerTool(Name = "get_matchline_plan", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Returns the matchline seams between neighbouring sheets: where each one sits now and the station " +
                 "window SheetAgent can move it inside without breaking coverage. Read this before proposing " +
                 "matchline changes.")]
    public Task<string> GetMatchlinePlan(
        McpServer server,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
        => Forward(server, "get_matchline_plan", new { lane }, ct);

    /// <summary>
    /// Arguments go through BuildConstraints, so zero or blank values are left out of the payload
    /// rather than sent; a malformed avoid string throws during JSON parsing before the bridge is
    /// called.
    /// </summary>
    [McpServerTool(Name = "propose_matchlines", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Works out where the matchlines should go from constraints you supply: a station lattice to snap " +
                 "to, stations to keep clear with a clearance each (a PC, a PT, a manhole, a driveway), seams to " +
                 "leave alone, and a minimum sheet length. Returns a proposed station per seam with the reason it " +
                 "moved and any constraint that had to be relaxed. Changes nothing; SheetAgent decides what is " +
                 "possible inside its own windows.")]
    public Task<string> ProposeMatchlines(
        McpServer server,
        [Description("Snap seams to multiples of this many stations (for example 25). Omit for no lattice.")] double lattice = 0,
        [Description("Measure the lattice from this station instead of zero.")] double latticeOrigin = 0,
        [Description("Stations to keep clear, as JSON: [{\"station\":1247.2,\"kind\":\"PC\",\"clearance\":10,\"label\":\"curve start\"}].")] string? avoid = null,
        [Description("Seams to leave exactly where they are, comma separated: the id or the label from get_matchline_plan, for example PP-03/PP-04.")] string? keep = null,
        [Description("Smallest station span a sheet may end up with.")] double minSheetLength = 0,
        [Description("Which constraints may be given up if nothing fits, in order: lattice, avoid.")] string mayRelax = "lattice,avoid",
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
        => Forward(server, "propose_matchlines", BuildConstraints(lattice, latticeOrigin, avoid, keep, minSheetLength, mayRelax, lane), ct);

    [McpServerTool(Name = "apply_matchlines", ReadOnly = false, Destructive = false, Idempotent = true, OpenWorld = false),
     Description("Applies a matchline proposal: pins the chosen seam stations and runs SheetAgent's update so the " +
                 "matchlines and sheets follow. Pass the same constraints you gave propose_matchlines, plus " +
                 "confirm=true after the user has agreed.")]
    public Task<string> ApplyMatchlines(
        McpServer server,
        [Description("Must be true. Set it only after the user has agreed to move the matchlines.")] bool confirm = false,
        [Description("Snap seams to multiples of this many stations (for example 25). Omit for no lattice.")] double lattice = 0,
        [Description("Measure the lattice from this station instead of zero.")] double latticeOrigin = 0,
        [Description("Stations to keep clear, as JSON, the same list you passed to propose_matchlines.")] string? avoid = null,
        [Description("Seams to leave exactly where they are, comma separated: the id or the label from get_matchline_plan.")] string? keep = null,
        [Description("Smallest station span a sheet may end up with.")] double minSheetLength = 0,
        [Description("Which constraints may be given up if nothing fits, in order: lattice, avoid.")] string mayRelax = "lattice,avoid",
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
    {
        // The confirm check comes before BuildConstraints, so an unconfirmed call returns
        // confirm_required without parsing avoid, even when that JSON is malformed.
        if (!confirm) return Task.FromResult(ToolReply.Fail("confirm_required"));
        var args = BuildConstraints(lattice, latticeOrigin, avoid, keep, minSheetLength, mayRelax, lane);
        // confirm is added after the constraints are built, so the payload is the
        // propose_matchlines payload plus confirm=true; this is why BuildConstraints returns a
        // mutable dictionary rather than an anonymous object.
        args["confirm"] = true;
        return Forward(server, "apply_matchlines", args, ct);
    }

    /// <summary>
    /// Builds a dictionary so each optional constraint is present only when it carries a value,
    /// with lane the one key always sent. Example: lattice 25, latticeOrigin 0, keep 'PP-03/PP-04,
    /// ,PP-07', minSheetLength 0 and mayRelax 'lattice' give lane, lattice=25, keep=[PP-03/PP-04,
    /// PP-07] and mayRelax=[lattice], with no latticeOrigin or minSheetLength key.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, object?> BuildConstraints(
        double lattice, double latticeOrigin, string? avoid, string? keep, double minSheetLength,
        string? mayRelax, string lane)
    {
        var args = new System.Collections.Generic.Dictionary<string, object?> { { "lane", lane } };
        // Zero and negative lattice values both mean no lattice, so the key is omitted rather than
        // sent as 0.
        if (lattice > 0) args["lattice"] = lattice;
        // Any nonzero origin is sent, negative included; only the default 0 is omitted.
        if (latticeOrigin != 0) args["latticeOrigin"] = latticeOrigin;
        // A minSheetLength of 0 or below counts as no minimum and is omitted.
        if (minSheetLength > 0) args["minSheetLength"] = minSheetLength;
        // Entries are split on commas, trimmed and emptied entries dropped, so 'A, ,B,' becomes
        // [A, B]; a whitespace-only keep sends no key at all.
        if (!string.IsNullOrWhiteSpace(keep))
            args["keep"] = keep.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // An explicitly blank mayRelax omits the key, unlike the default 'lattice,avoid', which
        // sends [lattice, avoid]; entries keep the order given.
        if (!string.IsNullOrWhiteSpace(mayRelax))
            args["mayRelax"] = mayRelax.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // avoid must be valid JSON: JsonDocument.Parse throws a JsonException on anything else,
        // and the exception leaves BuildConstraints, so neither propose_matchlines nor
        // apply_matchlines reaches the bridge.
        if (!string.IsNullOrWhiteSpace(avoid))
        {
            // Pass the caller's list through as structured data, not a string.
            using var doc = System.Text.Json.JsonDocument.Parse(avoid);
            // Clone copies the root element out of the document, which is disposed when the using
            // scope ends; storing RootElement itself would keep a reference into the disposed
            // document.
            args["avoid"] = doc.RootElement.Clone();
        }
        return args;
    }

    /// <summary>
    /// limit is clamped to 1..100 and offset floored at 0, and both are sent even when a sheet is
    /// named; detail and sheet pass through unchecked, so detail text other than summary or full
    /// reaches the plugin as typed.
    /// </summary>
    [McpServerTool(Name = "get_sheet_frames", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Returns where the managed sheets' viewport windows sit: per viewport the tile in model coordinates " +
                 "(centre, size, rotation, station range), the viewport rectangle in paper space, the scale and the " +
                 "label-safe margins. Named with a sheet it returns that sheet in full, including tile corners and " +
                 "the matchline and furniture exclusion polygons; without one it returns a paged summary. For " +
                 "placing or checking a single label, locate_point and is_label_safe are the direct answers.")]
    public Task<string> GetSheetFrames(
        McpServer server,
        [Description("Optional sheet number or layout name; that sheet comes back in full detail.")] string? sheet = null,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        [Description("summary (default) or full. Full includes every polygon and is large on big sets.")] string detail = "summary",
        [Description("Sheets per page when no sheet is named (1-100, default 25).")] int limit = 25,
        [Description("Page offset.")] int offset = 0,
        CancellationToken ct = default)
        => Forward(server, "get_sheet_frames", new { sheet, lane, detail, limit = Math.Clamp(limit, 1, 100), offset = Math.Max(0, offset) }, ct);

    /// <summary>
    /// x and y are required doubles with no range check; lane is the only optional argument.
    /// </summary>
    [McpServerTool(Name = "locate_point", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Given a model-space point, returns every managed sheet and viewport that shows it, its " +
                 "paper-space position there, and whether a label at that point would sit in the label-safe area.")]
    public Task<string> LocatePoint(
        McpServer server,
        [Description("Model-space X (WCS).")] double x,
        [Description("Model-space Y (WCS).")] double y,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
        => Forward(server, "locate_point", new { x, y, lane }, ct);

    /// <summary>
    /// width and height default to 0 and are always sent, 0 included, which the parameter
    /// descriptions define as a point check; negative sizes are not rejected here.
    /// </summary>
    [McpServerTool(Name = "is_label_safe", ReadOnly = true, Idempotent = true, OpenWorld = false),
     Description("Checks a label position (model-space centre, optional width and height) against the managed " +
                 "sheets that show it and reports, per sheet, whether it stays inside the viewport, clear of the " +
                 "edge margin and outside matchline bands and reserved furniture.")]
    public Task<string> IsLabelSafe(
        McpServer server,
        [Description("Model-space X of the label centre (WCS).")] double x,
        [Description("Model-space Y of the label centre (WCS).")] double y,
        [Description("Label width in model units (0 = point check).")] double width = 0,
        [Description("Label height in model units (0 = point check).")] double height = 0,
        [Description("Optional sheet number or layout name to check only that sheet.")] string? sheet = null,
        [Description("Which manifest to read: auto (default), classic or mv.")] string lane = "auto",
        CancellationToken ct = default)
        => Forward(server, "is_label_safe", new { x, y, width, height, sheet, lane }, ct);

    /// <summary>
    /// Same steps as SheetAgentTools.Forward: look up the table entry for IsWrite, await the bridge
    /// with the shared client label, then wrap the response with ToolReply.From; for run_action and
    /// apply_matchlines the write flag comes from the table entry, not from the attribute.
    /// </summary>
    private async Task<string> Forward(McpServer server, string tool, object? args, CancellationToken ct)
    {
        var spec = ToolTable.Get(tool);
        var response = await _bridge.CallAsync(tool, args, SheetAgentTools.ClientName(server), spec.IsWrite, ct);
        return ToolReply.From(response);
    }
}
