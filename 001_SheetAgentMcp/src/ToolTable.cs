/*
 * Holds the static catalogue this server works from: the tool names with their descriptions and
 * flags, the resource URI templates, the prompts, and the palette actions with the lanes each
 * belongs to. Get resolves a tool name to its spec and throws on an unknown one, while
 * IsKnownAction only answers yes or no for an action id. Public is built from Tools when the class
 * is initialized and keeps the 11 tools whose Exposed flag is left at its default of true. The 7
 * tools set to Exposed: false include both write tools, run_action and apply_matchlines, so Public
 * holds only read-only tools.
 */
namespace SheetAgent.Mcp;

/// <summary>
/// What this server offers. <see cref="Tools"/> is the full set as handled;
/// <see cref="Public"/> is the subset marked as exposed.
/// </summary>
internal static class ToolTable
{
    /// <summary>
    /// Each tool is named by one of these constants and looked up by it with an ordinal,
    /// case-sensitive comparison in Get, so the spelling and case here must match the incoming name
    /// exactly.
    /// </summary>
    public const string SearchHelp = "search_help";
    public const string ExplainSituation = "explain_situation";
    public const string GetCapabilities = "get_capabilities";
    public const string GuideNextStep = "guide_next_step";
    public const string GetProjectState = "get_project_state";
    public const string ListSheets = "list_sheets";
    public const string GetSheet = "get_sheet";
    public const string GetHealth = "get_health";
    public const string GetDiagnostics = "get_diagnostics";
    public const string GetSheetImpacts = "get_sheet_impacts";
    public const string ListActions = "list_actions";
    public const string RunAction = "run_action";
    public const string GetMatchlinePlan = "get_matchline_plan";
    public const string ProposeMatchlines = "propose_matchlines";
    public const string ApplyMatchlines = "apply_matchlines";
    public const string GetSheetFrames = "get_sheet_frames";
    public const string LocatePoint = "locate_point";
    public const string IsLabelSafe = "is_label_safe";

    /// <summary>
    /// Full table, exposed or not, and the one Get searches. It must stay above Public, because
    /// static initializers run in textual order and Public is built by filtering this list; moved
    /// below, Public would read a null list when the class loads. ToleratesNoDocument is true only
    /// for search_help, get_capabilities and get_diagnostics, the entries that read help, the
    /// product model or the log rather than the open drawing. Names are meant to be unique: Get
    /// returns the first match, so a later duplicate could never be reached.
    /// </summary>
    public static readonly IReadOnlyList<ToolSpec> Tools =
    [
        new(SearchHelp,
            "Searches SheetAgent's built-in help for a how-to question and returns the best "
            + "matching topic with its answer or step list, plus related topics.",
            IsWrite: false, ToleratesNoDocument: true),
        new(ExplainSituation,
            "Evaluates the open drawing against SheetAgent's catalogue of known stuck situations "
            + "(wrong order, wrong tab, skipped step, aftermath) and returns the ones that apply "
            + "with their diagnosis and fix steps.",
            IsWrite: false, ToleratesNoDocument: false),
        new(GetCapabilities,
            "Returns SheetAgent's own model of itself: the workflow lanes and their setup order, "
            + "every palette button with what it needs before it can run and what it changes, the "
            + "product's vocabulary, and the rules it always follows. Use it for how the product "
            + "works in general; use guide_next_step for what to do next in this drawing. Call it "
            + "with no arguments for the index, then with a section or an id for detail.",
            IsWrite: false, ToleratesNoDocument: true),
        new(GuideNextStep,
            "Tells the user what to do next in SheetAgent and why a button is unavailable, reading "
            + "the open drawing. This is the tool for why, what next, and in what order: the "
            + "workflow lane and its setup order, what has been done so far, the situations that "
            + "apply, which actions can run with the reason any are blocked, and the next step. "
            + "Name a button, command or term to have that one explained against the live drawing. "
            + "Prefer this over get_project_state whenever the user asks why, what next, or what order.",
            IsWrite: false, ToleratesNoDocument: false),
        new(GetProjectState,
            "Returns the raw SheetAgent state of the active drawing: workflow lane, control or "
            + "project-control role, sheet and tile counts, unit system, project name and licence "
            + "status. For what to do next or why a button is unavailable, use guide_next_step "
            + "instead.",
            IsWrite: false, ToleratesNoDocument: false),
        new(ListSheets,
            "Lists the sheets SheetAgent manages in the active drawing with sheet number, layout name, "
            + "title, area, scale and status flags.",
            IsWrite: false, ToleratesNoDocument: false),
        new(GetSheet,
            "Returns the details of one managed sheet by sheet number or layout name.",
            IsWrite: false, ToleratesNoDocument: false),
        new(GetHealth,
            "Runs SheetAgent's health checks on the active drawing and returns each warning with "
            + "its category, severity and the SheetAgent button that clears it.",
            IsWrite: false, ToleratesNoDocument: false),
        new(GetDiagnostics,
            "Returns plugin version, host product, licence status and a digest of SheetAgent's "
            + "own log (warning and error counts of the last 24 hours and the last five of them) "
            + "for troubleshooting.",
            IsWrite: false, ToleratesNoDocument: true),
        new(GetSheetImpacts,
            "Compares each managed sheet against its current model-space tile and viewport and "
            + "returns the sheets that need an edit, the reason, and the SheetAgent button that "
            + "applies it.",
            IsWrite: false, ToleratesNoDocument: false),
        new(ListActions,
            "Lists the SheetAgent palette buttons that apply to the active drawing and whether the "
            + "conditions of each are met right now, with the reason when they are not. The buttons "
            + "are pressed by the user in SheetAgent; this server runs none of them.",
            IsWrite: false, ToleratesNoDocument: false),
        new(RunAction,
            "Executes one SheetAgent action (for example update_sheets or update_keymaps) in the "
            + "active drawing through the plugin's own command and returns what changed. "
            + "Requires confirm=true.",
            IsWrite: true, ToleratesNoDocument: false, Exposed: false),
        new(GetMatchlinePlan,
            "Returns the matchline seams between neighbouring sheets: where each one sits now and "
            + "the station window SheetAgent can move it inside without breaking coverage. Read "
            + "this before proposing matchline changes.",
            IsWrite: false, ToleratesNoDocument: false, Exposed: false),
        new(ProposeMatchlines,
            "Works out where the matchlines should go from constraints you supply: a station "
            + "lattice to snap to, stations to keep clear with a clearance each (a PC, a PT, a "
            + "manhole, a driveway), seams to leave alone, and a minimum sheet length. Returns a "
            + "proposed station per seam with the reason it moved and any constraint that had to be "
            + "relaxed. Changes nothing; SheetAgent decides what is possible inside its own windows.",
            IsWrite: false, ToleratesNoDocument: false, Exposed: false),
        new(ApplyMatchlines,
            "Applies a matchline proposal: pins the chosen seam stations and runs SheetAgent's update "
            + "so the matchlines and sheets follow. Pass the same constraints you gave "
            + "propose_matchlines, plus confirm=true after the user has agreed.",
            IsWrite: true, ToleratesNoDocument: false, Exposed: false),
        new(GetSheetFrames,
            "Returns where the managed sheets' viewport windows sit: per viewport the tile in model "
            + "coordinates (centre, size, rotation, station range), the viewport rectangle in paper "
            + "space, the scale and the label-safe margins. Named with a sheet it returns that sheet "
            + "in full, including tile corners and the matchline and furniture exclusion polygons; "
            + "without one it returns a paged summary. For placing or checking a single label, "
            + "locate_point and is_label_safe are the direct answers.",
            IsWrite: false, ToleratesNoDocument: false, Exposed: false),
        new(LocatePoint,
            "Given a model-space point, returns every managed sheet and viewport that shows it, its "
            + "paper-space position there, and whether a label at that point would sit in the "
            + "label-safe area.",
            IsWrite: false, ToleratesNoDocument: false, Exposed: false),
        new(IsLabelSafe,
            "Checks a label position (model-space centre, optional width and height) against the "
            + "managed sheets that show it and reports, per sheet, whether it stays inside the "
            + "viewport, clear of the edge margin and outside matchline bands and reserved furniture.",
            IsWrite: false, ToleratesNoDocument: false, Exposed: false),
    ];

    /// <summary>
    /// Resources addressed by URI; the entries ending in {topicId} and {section} are templates
    /// whose braces mark a value filled in per request, while the other two are fixed addresses.
    /// Each is paired with a short name, a description and the application/json MIME type.
    /// </summary>
    public static readonly IReadOnlyList<ResourceSpec> Resources =
    [
        new("sheetagent://help", "help_index",
            "Index of SheetAgent help topics (id and title).", "application/json"),
        new("sheetagent://help/{topicId}", "help_topic",
            "One SheetAgent help topic with its answer or step list.", "application/json"),
        new("sheetagent://capabilities", "capabilities",
            "SheetAgent's model of itself: lanes, buttons with their preconditions and effects, vocabulary and rules.",
            "application/json"),
        new("sheetagent://capabilities/{section}", "capabilities_section",
            "One section of SheetAgent's model: lanes, commands, concepts or laws.",
            "application/json"),
    ];

    /// <summary>
    /// Named prompts with the text that describes each; the entries hold no argument list, only a
    /// name and a description.
    /// </summary>
    public static readonly IReadOnlyList<PromptSpec> Prompts =
    [
        new("help_me_with_sheetagent",
            "Answer a SheetAgent how-to or 'I am stuck' question using the live drawing state and the product help."),
        new("diagnose_sheets",
            "Find out what is wrong with the sheets in the open drawing and which SheetAgent button fixes it."),
    ];

    /// <summary>
    /// Palette buttons that run_action can refer to, such as update_sheets and update_keymaps in
    /// its description. IsKnownAction checks ids against this list only. The Lanes column is a
    /// comma-separated string of lane names, or "all", kept as plain text and not parsed anywhere
    /// in this class.
    /// </summary>
    public static readonly IReadOnlyList<ActionSpec> Actions =
    [
        new("update_sheets", "Re-syncs every managed sheet with its model-space tile (viewports, labels, key maps, matchlines).", "classic, mv, pdf"),
        new("update_keymaps", "Redraws the key maps on every sheet from the current tiling. Single viewport only: Multi VP draws its key maps during Update.", "classic"),
        new("update_matchlines", "Redraws the matchlines on every sheet from the current tiling.", "classic"),
        new("sync_vpmax", "Re-reads the viewport size limit from the title block.", "classic, mv"),
        new("ssm_update", "Updates the Sheet Set Manager entries for the managed sheets.", "classic, mv, pdf"),
        new("update_overview", "Rebuilds the key plan / overview sheet.", "classic, mv"),
        new("publish_project_control", "Publishes the Project Control master to the project's sidecar file.", "project_control"),
        new("health_check", "Prints the full health report to the Civil 3D command line.", "all"),
    ];

    /// <summary>
    /// Looks up a tool spec by exact name. It searches all of Tools, not just Public, so it also
    /// finds tools with Exposed set to false; whether such a tool may be served is left to the
    /// caller.
    /// </summary>
    public static ToolSpec Get(string name)
    {
        // Linear scan in table order; with 18 entries this stays cheap, and the first match wins.
        foreach (var t in Tools)
        {
            // Ordinal comparison, so "Get_Sheet" does not match get_sheet. A null name matches no
            // entry, because no Name is null, and so it falls through to the throw below.
            if (string.Equals(t.Name, name, StringComparison.Ordinal)) return t;
        }
        // Unknown names fail loudly rather than returning null, so callers that might receive
        // arbitrary input should catch ArgumentException or check the name against Tools first.
        throw new ArgumentException($"Unknown tool '{name}'.", nameof(name));
    }

    /// <summary>True when <paramref name="id"/> is one of the listed <see cref="Actions"/>.</summary>
    public static bool IsKnownAction(string id) =>
        Actions.Any(a => string.Equals(a.Id, id, StringComparison.Ordinal));

    /// <summary>
    /// <see cref="Tools"/> without the ones marked as not exposed.
    /// </summary>
    public static readonly IReadOnlyList<ToolSpec> Public = Tools.Where(t => t.Exposed).ToList();

    /// <summary>
    /// Describes one tool. IsWrite marks the tools that change the drawing; ToleratesNoDocument
    /// marks the tools that can run with no drawing open. Exposed defaults to true, so a new entry
    /// appears in Public unless it passes Exposed: false explicitly.
    /// </summary>
    public sealed record ToolSpec(
        string Name,
        string Description,
        bool IsWrite,
        bool ToleratesNoDocument,
        bool Exposed = true);

    /// <summary>
    /// UriTemplate may contain a brace placeholder; Name is the short identifier and MimeType the
    /// content type of what the resource returns.
    /// </summary>
    public sealed record ResourceSpec(string UriTemplate, string Name, string Description, string MimeType);
    /// <summary>
    /// A prompt carries only its name and description, matching the two-value entries in Prompts.
    /// </summary>
    public sealed record PromptSpec(string Name, string Description);

    /// <summary>A button in the plugin's palette: its id, what it does and the lanes it belongs to.</summary>
    public sealed record ActionSpec(string Id, string Description, string Lanes);
}
