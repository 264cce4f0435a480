/*
 * Describes the actions an assistant-facing layer can name, and maps health-report rows to
 * suggested fixes. McpAction is a read-only record of one action: its id, its text, a command name
 * per lane, and precondition flags. McpActionTable holds the fixed list. Find looks an action up
 * by id ignoring case, and CommandFor resolves it to the command for one lane. FixForHealthRow
 * picks a fix from the category, severity and message text, handing off to SuggestedFix or Fix.
 * Fix turns a capability id into a button label and tab, trying exact ids first and then prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// The flags are only stored here. The constructor defaults needsBuilt to true and the other flags
/// to false, so an action requires a built state unless it passes needsBuilt: false.
/// </summary>
internal sealed class McpAction
{
    public string Id => _id;
    public string Description => _description;
    /// <summary>
    /// Keys are the lanes the action supports, and a lane with no key has no command. An empty map,
    /// as health_check has, gives no command on any lane.
    /// </summary>
    public IReadOnlyDictionary<McpLane, string> Commands => _commands;
    public bool ProjectControlOnly => _projectControlOnly;
    public bool NeedsBuilt => _needsBuilt;
    public bool NeedsSavedDrawing => _needsSavedDrawing;
    public bool NeedsTitleBlock => _needsTitleBlock;
    public bool NeedsOverview => _needsOverview;

    private readonly string _id, _description;
    private readonly IReadOnlyDictionary<McpLane, string> _commands;
    private readonly bool _projectControlOnly, _needsBuilt, _needsSavedDrawing, _needsTitleBlock, _needsOverview;

    public McpAction(
        string id,
        string description,
        IReadOnlyDictionary<McpLane, string> commands,
        bool projectControlOnly = false,
        bool needsBuilt = true,
        bool needsSavedDrawing = false,
        bool needsTitleBlock = false,
        bool needsOverview = false)
    {
            _id = id;
            _description = description;
            // The dictionary is stored as passed, not copied, so the caller's instance backs
            // Commands.
            _commands = commands;
            _projectControlOnly = projectControlOnly;
            _needsBuilt = needsBuilt;
            _needsSavedDrawing = needsSavedDrawing;
            _needsTitleBlock = needsTitleBlock;
            _needsOverview = needsOverview;
    }

	/// <summary>
	/// Example: update_sheets has keys Classic, Mv and Pdf, which sort ignoring case to "Classic
	/// (single viewport), Multi VP, PDF". health_check gives an empty string, and
	/// publish_project_control gives "Project Control".
	/// </summary>
	public string LanesText => string.Join(", ",
        Commands.Keys.Select(lane => LaneName(lane)).OrderBy(name => name, StringComparer.OrdinalIgnoreCase));

	/// <summary>
	/// McpLane.None is shown as Project Control. Any lane value without its own arm falls back to
	/// its enum name.
	/// </summary>
	public static string LaneName(McpLane lane) => lane switch
    {
        McpLane.Classic => "Classic (single viewport)",
        McpLane.Mv => "Multi VP",
        McpLane.Pdf => "PDF",
        McpLane.None => "Project Control",
        _ => lane.ToString()
    };
}

internal static class McpActionTable
{
    internal static readonly bool AssistantRunsActions = false;

    /// <summary>
    /// Find returns the first entry whose id matches ignoring case, so ids should stay unique
    /// ignoring case. Only the flags named in an entry differ from the constructor defaults.
    /// </summary>
    public static readonly IReadOnlyList<McpAction> Actions =
    [
        new McpAction(
            "update_sheets",
            "Re-syncs every managed sheet with its model-space tile (viewports, labels, key maps, matchlines).",
            Cmds((McpLane.Classic, "JALRATIX_UPDATE_SHEETS"), (McpLane.Mv, "JALRATIX_MV_UPDATE_SHEETS"), (McpLane.Pdf, "JALRATIX_PDF_UPDATE_SHEETS"))),

        new McpAction(
            "update_keymaps",
            "Redraws the key maps on every sheet from the current tiling. Single viewport only: Multi VP draws its key maps during Update.",
            Cmds((McpLane.Classic, "JALRATIX_UPDATE_KEYMAPS"))),

        new McpAction(
            "update_matchlines",
            "Redraws the matchlines on every sheet from the current tiling.",
            Cmds((McpLane.Classic, "JALRATIX_UPDATE_MATCHLINES"))),

        new McpAction(
            "sync_vpmax",
            "Re-reads the viewport size limit from the title block.",
            Cmds((McpLane.Classic, "JALRATIX_SYNC_VPMAX"), (McpLane.Mv, "JALRATIX_SYNC_VPMAX")),
            needsBuilt: false,
            needsTitleBlock: true),

        new McpAction(
            "ssm_update",
            "Updates the Sheet Set Manager entries for the managed sheets.",
            Cmds((McpLane.Classic, "JALRATIX_SSM_UPDATE"), (McpLane.Mv, "JALRATIX_MV_SSM_UPDATE"), (McpLane.Pdf, "JALRATIX_PDF_SSM_UPDATE")),
            needsSavedDrawing: true),

        new McpAction(
            "update_overview",
            "Rebuilds the key plan / overview sheet.",
            Cmds((McpLane.Classic, "JALRATIX_PROJECT_UPDATE_OVERVIEW"), (McpLane.Mv, "JALRATIX_PROJECT_UPDATE_OVERVIEW")),
            needsOverview: true),

        new McpAction(
            "publish_project_control",
            "Publishes the Project Control master to the project's sidecar file.",
            new Dictionary<McpLane, string> { [McpLane.None] = "JALRATIX_PROJECTCTRL_PUBLISH" },
            projectControlOnly: true,
            needsBuilt: false,
            needsSavedDrawing: true),

        new McpAction(
            "health_check",
            "Prints the full health report to the Civil 3D command line.",
            new Dictionary<McpLane, string>(),
            needsBuilt: false),
    ];

    internal static string OfferedActionId(string actionId) => null;

    /// <summary>
    /// Builds the lane-to-command map from tuples. ToDictionary throws if a lane appears twice, and
    /// that failure would occur while this class's static Actions list is being initialized.
    /// </summary>
    private static IReadOnlyDictionary<McpLane, string> Cmds(
        params (McpLane Lane, string Command)[] pairs) =>
        pairs.ToDictionary(p => p.Lane, p => p.Command);

    /// <summary>
    /// A null id returns null without searching. Otherwise the match ignores case, so "SSM_Update"
    /// finds ssm_update.
    /// </summary>
    public static McpAction Find(string id) => id is null
        ? null
        : Actions.FirstOrDefault(a => string.Equals(a.Id, id, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Returns null when the action has no command for the lane, for example update_keymaps on
    /// McpLane.Mv, or health_check on any lane.
    /// </summary>
    public static string CommandFor(McpAction action, McpLane lane) =>
        action.Commands.TryGetValue(lane, out var command) ? command : null;

    /// <summary>
    /// Checks run in a fixed order: a failing Managed project row first, then the exact,
    /// case-sensitive category names in the switch, then Tile setup compared ignoring case. A
    /// category that matches none of these, including null, yields null, and no fix is offered.
    /// </summary>
    public static McpFix FixForHealthRow(string category, string severity, string message)
    {
        // Severity is compared through HealthTools.SeverityRank, so any severity ranked at or
        // above FAIL counts here. A lower severity for this category matches no later check and
        // returns null.
        if (string.Equals(category, "Managed project", StringComparison.OrdinalIgnoreCase) &&
            HealthTools.SeverityRank(severity) >= HealthTools.SeverityRank("FAIL"))
        {
            return Fix("structure.remap");
        }

        switch (category)
        {
            case "Overview sheet":
                // When the table holds update_overview, the fix carries that action's id so the
                // action can be offered. Otherwise Fix supplies a generic fix for the capability
                // id.
                if (Find("update_overview") is McpAction overview)
                    return new McpFix("structure.remap", "Update overview", "Build", overview.Id);

                return Fix(
                    McpCommandTable.Known.MvVariant
                        ? "cad.project.update_tables"
                        : "cad.project.update_tables");

            case "Sheet set (SSM)":
                // An OK row needs no fix and returns null; any other severity gets one.
                if (HealthTools.SeverityRank(severity) == HealthTools.SeverityRank("OK"))
                    return null;

                if (Find("ssm_update") is McpAction ssm)
                    return new McpFix("cad.export.set_metadata", "Update Sheet Set Manager", "Export", ssm.Id);

                return Fix("cad.export.set_metadata");

            case "Viewport size limit":
                if (HealthTools.SeverityRank(severity) == HealthTools.SeverityRank("OK"))
                    return null;

                if (Find("sync_vpmax") is McpAction sync)
                    return new McpFix("cad.vpmax.tags", "Sync from title block", "VPMAX", sync.Id);

                // Without sync_vpmax, Fix reaches its generic cad. prefix arm and keeps the passed
                // tab, giving button Repair on tab VPMAX.
                return Fix("cad.vpmax.tags", "VPMAX");
        }

        if (string.Equals(category, "Tile setup", StringComparison.OrdinalIgnoreCase))
        {
            // Any of these phrases, matched ignoring case, maps to a structure remap. A null
            // message skips both text checks and falls through to the remap below.
            if (message != null &&
                (message.Contains("tiles extend outside", StringComparison.OrdinalIgnoreCase) ||
                 message.Contains("cover the whole model", StringComparison.OrdinalIgnoreCase) ||
                 message.Contains("adjacent tiles overlap", StringComparison.OrdinalIgnoreCase)))
                return Fix("structure.remap");

            if (message != null && message.Contains("stale since", StringComparison.OrdinalIgnoreCase))
            {
                // A stale row at FAIL or above passes only "drawing", which gives the Sheet Set
                // Manager fix with action ssm_update. A lower severity also passes "sheets", and
                // because SuggestedFix tests "sheets" first, it yields "Fix selected sheets" on
                // the Sheets tab.
                var reasons = HealthTools.SeverityRank(severity) >= HealthTools.SeverityRank("FAIL")
                    ? new[] { "drawing" }
                    : new[] { "sheets", "drawing" };

                return SuggestedFix(reasons, McpLane.Classic);
            }

            return Fix(
                McpCommandTable.Known.MvVariant
                    ? "structure.remap"
                    : "structure.remap");
        }

        return null;
    }

    /// <summary>
    /// Joins the reasons with spaces and tests for substrings ignoring case, so any reason
    /// containing "sheets" counts. "sheets" is tested before "drawing", and null or empty reasons
    /// reach the Update tables default.
    /// </summary>
    public static McpFix SuggestedFix(IEnumerable<string> reasons, McpLane lane)
    {
        var text = string.Join(" ", reasons ?? Enumerable.Empty<string>());
        if (text.Contains("sheets", StringComparison.OrdinalIgnoreCase))
            return new McpFix("sheets.update", "Fix selected sheets", "Sheets", null);

        if (text.Contains("drawing", StringComparison.OrdinalIgnoreCase))
        {
            if (Find("ssm_update") is McpAction ssm)
                return new McpFix("cad.export.set_metadata", "Update Sheet Set Manager", "Export", ssm.Id);

            return Fix("cad.export.set_metadata");
        }

        // The default is structure.remap labelled "Update tables" on Build with no action.
        // Fix("structure.remap") labels the same capability "Repair structure" instead.
        return new McpFix("structure.remap", "Update tables", "Build", null);
    }

    /// <summary>
    /// Arms are tried top to bottom, with exact ids before prefixes, so specific prefixes must stay
    /// above general ones. For example, cad.export.set_metadata hits the cad.export arm (Sheet set,
    /// Export) before the cad. arm, and projectctrl.state is caught before projectctrl.. The tab
    /// argument is used only by the structure., cad. and default arms: Fix("cad.vpmax.tags",
    /// "VPMAX") gives Repair on tab VPMAX, while Fix("structure.remap") gives Repair structure on
    /// Build. A null capabilityId passes the constant arms and throws at the first StartsWith
    /// guard.
    /// </summary>
    internal static McpFix Fix(string capabilityId, string tab = null) =>
        capabilityId switch
        {
            "cad.com" => new McpFix(capabilityId, "Claim plugin", "Preconditions", null),
            "cad.agent.build.state" => new McpFix(capabilityId, "Repair", "Build", null),
            "drawing.saved.state" => new McpFix(capabilityId, "Save drawing", "Preconditions", null),
            "cad.titleblock.field.title_block_sheet" => new McpFix(capabilityId, "Open title block", "Preconditions", null),
            "cad.titleblock.field.paper_size" or "cad.titleblock.field.sheet_grid" => new McpFix(capabilityId, "Repair sheet grid", "Preconditions", null),
            "cad.titleblock.field.color_mode" => new McpFix(capabilityId, "Fix colour mode", "Preconditions", null),
            "cad.titleblock.field.length_units" or "cad.titleblock.field.map_plane" => new McpFix(capabilityId, "Project settings", "Preconditions", null),
            "file.open.read-only" => new McpFix(capabilityId, "Reopen drawing", "Preconditions", null),
            "cad.document.ne_quadrant" => new McpFix(capabilityId, "Normalize model space", "Preconditions", null),
            var id when id.StartsWith("cad.titleblock.block.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Repair structure", "Build", null),
            var id when id.StartsWith("cad.titleblock.attribute.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Repair structure", "Build", null),
            "cad.projectsettings" => new McpFix(capabilityId, "Project settings", "Preconditions", null),
            var id when id.StartsWith("structure.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Repair structure", tab ?? "Build", null),
            var id when id.StartsWith("sheets.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Update", "Sheets", null),
            var id when id.StartsWith("keymaps.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Key maps", "Build", null),
            var id when id.StartsWith("matchlines.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Matchlines", "Build", null),
            var id when id.StartsWith("overview.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Overview", "Build", null),
            var id when id.StartsWith("panel.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Panel layout", "Panels", null),
            var id when id.StartsWith("pdf.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "PDF set", "PDF", null),
            var id when id.StartsWith("projectctrl.conveyance.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Publish changes", "Preconditions", null),
            var id when id.StartsWith("projectctrl.state", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Repair", "Preconditions", null),
            var id when id.StartsWith("projectctrl.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Project repair", "Preconditions", null),
            var id when id.StartsWith("cad.export", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Sheet set", "Export", null),
            var id when id.StartsWith("cad.", StringComparison.OrdinalIgnoreCase) => new McpFix(capabilityId, "Repair", tab ?? "Build", null),
            _ => new McpFix(capabilityId, null, tab, null)
        };

}
