using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace JalraTix.Tool.Mcp;

/// <summary>The palette's actions: which apply to the drawing, and whether their conditions are met.</summary>
internal sealed partial class McpToolDispatcher
{
    private McpResponse ListActions(McpRequest req, out string laneName)
    {
        laneName = LaneWireName(_f.ClaimedLane());
        return McpResponse.Success(new { lane = laneName, note = ListActionsNote, actions = ActionRows() });
    }

    private object[] ActionRows()
    {
        var lane = _f.ClaimedLane();
        return McpActionTable.Actions.Select(a =>
        {
            var code = GuardAction(a, lane, out var why);
            return (object)new { id = a.Id, description = a.Description, lanes = a.LanesText, runnable = code == null, reason = code == null ? null : why };
        }).ToArray();
    }

    /// <summary>
    /// The first of the action's own conditions the drawing does not meet, as a BridgeErrors code
    /// with its reason; null when every condition is met.
    /// </summary>
    private string GuardAction(McpAction action, McpLane lane, out string msg)
    {
        string code;
        (code, msg) = (action.ProjectControlOnly ? _f.Workflow?.IsProjectControl != true : action.Commands.Count > 0 && McpActionTable.CommandFor(action, lane) == null)
                ? ("not_applicable_lane", action.ProjectControlOnly ? "Only a Project Control master publishes."
                    : lane == McpLane.None ? "This drawing has no SheetAgent workflow yet."
                    : $"'{action.Id}' has no command in this drawing's workflow ({McpAction.LaneName(lane)}).")
            : action.NeedsBuilt && !_f.HasBuiltSheets(lane) ? ("not_built", "No SheetAgent sheets have been built in this drawing yet.")
            : action.NeedsSavedDrawing && _f.Document?.Titled != true ? ("refused_untitled", "Save the drawing first; this action needs a saved .dwg.")
            : action.NeedsTitleBlock && _f.Status?.HasTitleBlock != true ? ("not_built", "No title block is set in this drawing.")
            : action.NeedsOverview && _f.Status?.OverviewExists != true ? ("not_built", "No overview sheet exists in this drawing.")
            : (null, null);
        return code;
    }

    private async Task<(McpResponse, string)> RunActionAsync(McpRequest req, Stopwatch clock)
    {
        var lane = _f.ClaimedLane();
        var action = McpActionTable.Find(req.TryString("action"));
        if (action == null) return (McpResponse.Refusal(McpRefusal.UnsupportedAction, $"'{req.TryString("action")}' is not a SheetAgent action."), LaneWireName(lane));
        var blocked = GuardAction(action, lane, out var msg);
        if (blocked != null) return (McpResponse.Refusal(blocked, msg), LaneWireName(lane));
        // The assistant runs no button while McpActionTable.AssistantRunsActions is false.
        if (!McpActionRules.AllowedActions.Contains(action)) return (McpResponse.Refusal(McpRefusal.UnsupportedAction, ListActionsNote), LaneWireName(lane));
        var r = await _f.RunCommandAsync(McpActionTable.CommandFor(action, lane), (int)McpToolApis.ConfirmDeadline.TotalMilliseconds).ConfigureAwait(false);
        if (r == null || !r.Ran || r.Error != null) return (McpResponse.Fault($"'{action.Id}' did not complete: " + (r?.Error ?? "the command did not run")), LaneWireName(lane));
        return (McpResponse.Success(new { action = action.Id, warnings = r.Warnings }), LaneWireName(lane));
    }

    /// <summary>The pipe host's door: the pre-check gate (PreCheck) first, then the call itself.</summary>
    internal async Task<(McpResponse Response, bool Refused)> ResolveAsync(McpRequest req)
    {
        var refused = PreCheck(req);
        return (refused ?? await ExecuteAsync(req).ConfigureAwait(false), refused != null);
    }

    /// <summary>The answer to a call that arrives while another is in flight.</summary>
    internal Task<McpResponse> RejectBusyAsync(McpRequest req)
        => Task.FromResult(McpResponse.Refusal(ErrorCodes.SheetLockContention, ErrorCodes.ErrorMessages[ErrorCodes.SheetLockContention]));

    private static string LaneWireName(McpLane lane) => lane switch { McpLane.Classic => "classic", McpLane.Mv => "mv", McpLane.Pdf => "pdf", _ => null };

    // A measurement sensor's answer: where the point falls, per sheet row, with the
    // unit's calibration when the geometry ledger holds one.
    private static object SnapView(McpSnapView view, string calibration) => new
    {
        lane = view.Lane,
        sheet = view.Sheet,
        designator = view.Designator,
        source = view.Source,
        mtime = view.Mtime,
        unit = view.Unit,
        calibration,
        rows = view.Rows?.Select(r => SnapRowView(r, view.Unit ?? "")).ToArray()
    };

    private static object SnapRowView(McpSnapRow r, string unit) => new { sheet = r.Sheet, designator = r.Designator, x = r.X, y = r.Y, unit, inside = r.Inside };
}
