using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Text;
using System.Text.Json;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// Routes a <c>tools/call</c> to the facade, confirming the intended drawing's
/// identity first and on the drawings' own thread (ADR-0008). On a wrong
/// drawing it returns a needs_repair refusal carrying the repair-and-retry
/// observation — it never moves or deletes anything.
///
/// One disposition, client-chosen (ADR-0019): transport faults raise fail-fast;
/// execution faults surface in <c>result</c> with <c>isError</c>. The facade's
/// typed preconditions are converted into that same result disposition, not
/// left to leak as raised faults.
/// </summary>
internal sealed partial class McpToolDispatcher
{
    private readonly IMcpDocumentFacade _f;
    private readonly Action<string>? _onError;
    // Diagnostics only (ADR-0059): null in tests and until startup wiring; the
    // server already swallows telemetry faults, the null-conditional invocation
    // avoids even constructing a throwaway event.
    private readonly Action<McpTelemetryEvent>? _track;

    internal static readonly string[] SheetsBuiltKeys = { "sheets_built_plan", "sheets_built_mv", "sheets_built_pdf" };
    internal static readonly string[] TitleBlockSetKeys = { "tb_state_saved_raw" };
    internal static readonly string[] ViewportSizeSavedKeys = { "vpmax_saved" };

    internal const string ListActionsNote = "These are SheetAgent buttons. The user presses them in SheetAgent; this server runs none of them. \"runnable\" says the button's own conditions are met in this drawing right now, not that an assistant can run it.";

    public McpToolDispatcher(IMcpDocumentFacade facade, Action<McpTelemetryEvent>? track = null,
        Action<string>? onError = null)
    {
        _f = facade;
        _track = track;
        _onError = onError;
    }

    public async Task<McpResponse> ExecuteAsync(McpRequest req)
    {
        try
        {
            return await ExecuteCoreAsync(req).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Every exception from the pipeline, including a facade precondition or a JsonElement
            // conversion failure, becomes a fault result rather than escaping. The base
            // exception's message is used, with "fault" if it is null.
            return McpResponse.Fault(ex.GetBaseException().Message ?? "fault");
        }
    }

    /// <summary>
    /// The pre-confirmation refusal gates of the run_action path, hoisted onto
    /// the monitor's ToolCallGate contract: it returns null (proceed: arm the
    /// window, run on the drawing's thread) or the refusal response, and never
    /// arms, begins, ends, or closes a monitor window itself. run_action keeps
    /// its in-pipeline guard unchanged — the gate is an outer defence in
    /// depth, not a replacement. Read-only: no COM beyond the cached probe.
    /// </summary>
    public McpResponse? PreCheck(McpRequest req)
    {
        // Only SheetAgent_AgentRun is pre-checked, and the name must match ordinally, case
        // included. Every other tool gets null here and proceeds to ExecuteAsync.
        if (!string.Equals(req.TryString("tool"), "SheetAgent_AgentRun", StringComparison.Ordinal)) return null;
        // The generic Enum.TryParse used here is case-sensitive and also accepts numeric strings.
        // Anything unparseable falls back to McpAction.None, so membership in AllowedActions is
        // the only bound on the value.
        var action = McpActionTable.Find(req.TryString("action"));
        if (!McpActionRules.AllowedActions.Contains(action))
            return McpResponse.Refusal("unsupported_action", $"Action '{req.TryString("action")}' is not wrapped.");
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        if (refusal != null) return McpResponse.Refusal("parameter_invalid", refusal);
        // GuardAction returns a refusal code or null. msg is read only when a code came back.
        var blocked = GuardAction(action, lane, out var msg);
        return blocked == null ? null : McpResponse.Refusal(blocked, msg!);
    }

    /// <summary>Pre-call confirmation: provenance of the targeted drawing first.</summary>
    private async Task<McpResponse> ExecuteCoreAsync(McpRequest req)
    {
        // Always-on observability (ADR-0059): every tools/call is timed and
        // recorded as an event with its outcome — never which file it touched.
        var clock = Stopwatch.StartNew();
        // lane stays null for tools that take no lane. Track then records the call under
        // "no_lane".
        string? lane = null;
        var action = req.TryString("action");
        McpResponse? resp = null;
        // get_capabilities is the only tool that skips the drawing-identity check. Every other
        // name, including unknown ones, must pass provenance before it reaches its handler or the
        // unsupported-tool refusal.
        if (req.Tool != "get_capabilities")
        {
            // A null provenance means the target drawing cannot be identified at all. It is
            // refused as needs_repair without probing.
            var target = _f.QueryProvenanceAsync().GetAwaiter().GetResult();
            if (target == null)
                resp = McpResponse.Refusal(McpRefusal.NeedsRepair,
                    "Cannot confirm the target drawing — open exactly one drawing, or complete the intended sheet setup first.");
            else if (!_f.ProbeDrawing(target).Ok)
            {
                // The repair is prepared before the refusal is returned, on every call that finds
                // the wrong drawing. The retry advice in the message relies on that preparation
                // already being in place.
                _f.PrepareRepairAsync(target).GetAwaiter().GetResult();
                resp = McpResponse.Refusal(McpRefusal.NeedsRepair,
                    $"Wrong drawing — '{target.FilePath}' is open claiming '{target.ClaimedFilePath}'. Repair is prepared; retry the same tool after invoking the SheetAgent_Repair slash command on the intended drawing and completing any dialog it shows.");
            }
        }
        // run_action and apply_matchlines are the only awaited handlers. The resp == null test
        // means a provenance refusal always wins and neither handler runs.
        if (resp == null && req.Tool == "run_action")
            (resp, lane) = await RunActionAsync(req, clock).ConfigureAwait(false);
        else if (resp == null && req.Tool == "apply_matchlines")
            (resp, lane) = await ApplyMatchlinesAsync(req).ConfigureAwait(false);
        // A needs_attention preflight (WF_ENTITY_*) lets its artifact type through
        // its own lane — the facade refuses that lane while it is open, so reset/
        // cleanup reaches its own graceful lane-open gate.
        resp ??= req.Tool switch
        {
            "get_capabilities" => GetCapabilities(req),
            // Guide tools (ADR-0051) are like get_capabilities: read-only and free
            // of any lane — guide_next_step is a pure advisor over the cached probe,
            // list_actions/run_action run over whichever runtime is open right now.
            "guide_next_step" => GuideNextStep(req),
            "search_help" => SearchHelp(req),
            "explain_situation" => ExplainSituation(req),
            "get_project_state" => GetProjectState(req),
            "list_sheets" => ListSheets(req, out lane),
            "get_sheet" => GetSheet(req, out lane),
            "get_sheet_frames" => GetSheetFrames(req, out lane),
            "list_actions" => ListActions(req, out lane),
            // Measurement sensors (ADR-0058): lane-gated, read-only, never write.
            "locate_point" => LocatePoint(req, out lane),
            "is_label_safe" => IsLabelSafe(req, out lane),
            // Matchline pass (ADR-0067): propose is read-only; apply commits one
            // agent trail via the owning editor, one mover at a time.
            "get_matchline_plan" => GetMatchlinePlan(req, out lane),
            "propose_matchlines" => ProposeMatchlines(req, out lane),
            "get_health" => GetHealth(req),
            "get_sheet_impacts" => GetSheetImpacts(req, out lane),
            "_help_index" => HelpIndex(req),
            "_help_topic" => HelpTopic(req),
            "get_diagnostics" => GetDiagnostics(req),
            _ => McpResponse.Refusal(McpRefusal.UnsupportedAction, $"Tool '{req.Tool}' is not implemented in this slice.")
        };
        clock.Stop();
        // A response whose dispatch did not succeed is always counted as "fault", whatever its own
        // Status says.
        Track(req, clock, !resp.DispatchSucceeded ? "fault" : resp.Status, lane, action, resp.ExceptionType);
        return resp;
    }

    /// <summary>
    /// One row per tools/call into the attempted product path's appendix
    /// (ADR-0059 §1.1). The lane handed back is the one the observed call
    /// actually targeted — never the chattiest lane that happens to be open.
    /// </summary>
    private void Track(McpRequest req, Stopwatch clock, string status, string? lane, string? action, string? exType)
    {
        // The refusal flag is set only when the status is exactly "refused". Faults and successes
        // both record false.
        _track?.Invoke(new McpTelemetryEvent { Lane = lane ?? "no_lane", Tool = req.Tool, Action = action, Status = status,
            Client = req.Client, ExceptionType = exType, DurationMs = clock.ElapsedMilliseconds });
    }

    // ---------------------------------------------------------------------
    // Lane resolution (ADR-0043 §3)
    // ---------------------------------------------------------------------

    /// <summary>
    /// Resolves the runtime lane a lane-taking tool should operate on. An
    /// explicit <c>lane</c> parameter wins; otherwise the open drawing is
    /// classified into the one lane matching its claimed artifact type, so a
    /// drawing that is open runtime is never silently reported as "absent"
    /// just because it was opened fresh rather than re-attached. A drawing
    /// whose claimed artifact type does not fit exactly one lane cannot be
    /// resolved automatically and is refused.
    /// </summary>
    internal McpLane ResolveLane(string? requested, out string? refusal)
    {
        refusal = null;
        // An explicit lane wins even when the open drawing claims the other artifact type. An
        // empty string counts as not given and falls through to classification.
        if (!string.IsNullOrEmpty(requested) && requested != "auto")
        {
            if (McpLaneResolver.TryParseLaneName(requested, out var named)) return Probe(named, out refusal);
            refusal = $"'{requested}' is not 'auto', 'classic', 'mv' or 'pdf'.";
            // On refusal the default lane is returned. Callers must test refusal before trusting
            // the lane value.
            return default;
        }
        var state = _f.GetProjectStateAsync().GetAwaiter().GetResult();
        // An open drawing with no claimed artifact type is refused exactly like no drawing at all.
        if (!state.DrawingOpen || state.ClaimedArtifactType == null)
        {
            refusal = "No drawing is open, or it has no SheetAgent workflow yet — open one, or pass an explicit lane.";
            return default;
        }
        // Classification needs the claim to map to exactly one lane. Anything else is refused
        // rather than guessed.
        if (!McpLaneResolver.TryByClaimedArtifactType(state.ClaimedArtifactType, out var byClaim))
        {
            refusal = $"This drawing claims artifact type '{state.ClaimedArtifactType}', which is not exactly one lane's — pass an explicit lane instead.";
            return default;
        }
        return Probe(byClaim, out refusal);
    }

    /// <summary>
    /// Maps a probed lane to its resolved lane, or the specific refusal
    /// (disposition per ADR-0044 §2.1: a missing session module on an
    /// otherwise-open drawing is a transport-class fault, thrown out of the
    /// awaited facade call and caught by <c>OnMessage</c>'s outer handler,
    /// never reaching here).
    /// </summary>
    private McpLane Probe(McpLane lane, out string refusal)
    {
        refusal = null!;
        // Only McpLane.Sheet uses ProbeLane; every other lane value is probed as the matchline
        // lane.
        var probe = _f.ProbeLane(lane);
        // Only Absent and Unusable set a refusal. Any other probe state leaves it null and counts
        // as usable. The lane is returned in every case, so callers can still report which lane
        // the call targeted.
        switch (probe.State)
        {
            case McpLaneState.Absent:
                refusal = $"Open a drawing claiming '{LaneName(lane)}' first, or complete the intended sheet setup.";
                return lane;
            case McpLaneState.Unusable:
                // An Unusable probe without a reason gets a generic message, so the refusal text
                // is never null.
                refusal = probe.Reason ?? "The runtime is present but not usable for this tool.";
                return lane;
            default:
                return lane;
        }
    }

    /// <summary>
    /// The Absent refusal names the lane as the palette does (McpAction.LaneName).
    /// </summary>
    private static string LaneName(McpLane lane) => McpAction.LaneName(lane);

    private McpResponse SearchHelp(McpRequest req)
    {
        // A missing query becomes the empty string and the search still runs. The facet values are
        // passed through raw, unvalidated.
        var q = req.TryString("query") ?? string.Empty;
        var match = _f.SearchHelp(q, req.TryString("workflow"), req.TryInt("max") ?? 5);
        var hits = (match.Suggestions ?? new List<McpHelpTopic>()).Select(TopicView).ToArray();
        return McpResponse.Success(new { query = q, workflow = match.WorkflowKey, best = match.Best == null ? null : TopicView(match.Best), count = hits.Length, topics = hits });
    }

    // A search hit, in summary form (ADR-0050 §2.2): identity, lane, summary and
    // tier — deliberately without bodies. The facade's topic matching is already
    // entity-aware (ADR-0049), so a hit on "mv-crop-view" is the MV-CROP-VIEW
    // topic itself, not a substring coincidence.
    private static object TopicView(McpHelpTopic t)
        => new { id = t.Id, title = t.Title, type = t.Type, answer = t.Answer, steps = t.Steps,
            learnMoreUrl = t.LearnMoreUrl, followUps = t.FollowUps };

    // Why this situation, and what is safe, politely (ADR-0050): the
    // deterministic, situation-grounded companion to guide_next_step. Read-only.
    private McpResponse ExplainSituation(McpRequest req)
    {
        var query = req.TryString("query");
        var found = string.IsNullOrWhiteSpace(query) ? null : _f.MatchSituation(query);
        var all = found != null ? new[] { found } : _f.EvaluateSituations(_f.GatherFacts()).ToArray();
        return McpResponse.Success(new { query, count = all.Length, situations = all.Select(SituationView).ToArray() });
    }

    private static object SituationView(McpSituationInfo s) => new
    {
        id = s.Id, tab = s.Tab, button = s.Button, kind = s.Kind, diagnosis = s.Diagnosis, fixSteps = s.FixSteps
    };

    private McpResponse HelpIndex(McpRequest req)
    {
        var topics = _f.HelpIndex();
        return McpResponse.Success(new { count = topics.Count, topics = topics.Select(t => new { id = t.Id, title = t.Title }).ToArray() });
    }

    private McpResponse HelpTopic(McpRequest req)
    {
        var slug = req.TryString("topicId") ?? string.Empty;
        var t = _f.HelpTopic(slug);
        // An unknown slug is refused as parameter_invalid rather than returned as an empty topic.
        if (t == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, $"No help topic '{slug}'.");
        return McpResponse.Success(TopicView(t));
    }

    private static object LaneView(McpLaneInfo l, bool full)
        => full ? new { id = l.Id, tab = l.Tab, label = l.Label, purpose = l.Purpose, whenToUse = l.WhenToUse, setupOrder = l.SetupOrder }
            : (object)new { id = l.Id, tab = l.Tab, label = l.Label };

    private static object CommandView(McpCommandInfo c, bool full)
        => full ? new { id = c.Id, commandId = c.CommandId, button = c.Button, tab = c.Tab, does = c.Does, needs = c.Needs,
                effects = c.Effects, never = c.Never, needsPicks = c.NeedsPicks, actionId = c.ActionId }
            : (object)new { id = c.Id, button = c.Button, tab = c.Tab, does = c.Does };

    private static object ConceptView(McpConceptInfo c)
        => new { id = c.Id, term = c.Term, means = c.Means, whyItMatters = c.WhyItMatters };

    private static object LawView(McpLawInfo l)
        => new { id = l.Id, law = l.Law, because = l.Because };

    private McpResponse GetCapabilities(McpRequest req)
    {
        // A pure projection of McpCapabilities, with nothing refused. This keeps the tool usable
        // before any drawing is confirmed. An id wins over a section; no section gives the index.
        var section = req.TryString("section") ?? "index";
        var id = req.TryString("id");
        if (!string.IsNullOrWhiteSpace(id))
        {
            var hit = McpCapabilities.Resolve(id, req.TryString("tab"));
            if (hit == null) return McpResponse.Refusal(McpRefusal.NotFound, $"No button, command, lane, concept or law '{id}'.");
            var (kind, key, _) = hit.Value;
            return McpResponse.Success(new { kind, item = kind == "command" ? CommandView(McpCapabilities.FindCommand(key, req.TryString("tab")), true)
                : kind == "lane" ? LaneView(McpCapabilities.FindLane(key), true)
                : kind == "concept" ? ConceptView(McpCapabilities.FindConcept(key))
                : LawView(McpCapabilities.Laws.First(l => l.Id == key)) });
        }
        var tab = req.TryString("tab");
        var commands = McpCapabilities.Commands.Where(c => tab == null || string.Equals(c.Tab, tab, StringComparison.OrdinalIgnoreCase)).ToList();
        return section switch
        {
            "lanes" => McpResponse.Success(new { section, lanes = McpCapabilities.Lanes.Select(l => LaneView(l, true)).ToArray() }),
            "commands" => McpResponse.Success(new { section, total = commands.Count,
                commands = commands.Skip(req.TryInt("offset") ?? 0).Take(req.TryInt("limit") ?? 30).Select(c => CommandView(c, true)).ToArray() }),
            "concepts" => McpResponse.Success(new { section, concepts = McpCapabilities.Concepts.Select(ConceptView).ToArray() }),
            "laws" => McpResponse.Success(new { section, laws = McpCapabilities.Laws.Select(LawView).ToArray() }),
            "index" => McpResponse.Success(new { section, ontologyVersion = McpCapabilities.OntologyVersion,
                lanes = McpCapabilities.Lanes.Select(l => LaneView(l, false)).ToArray(), commandCount = McpCapabilities.Commands.Count,
                concepts = McpCapabilities.Concepts.Select(c => c.Id).ToArray(), laws = McpCapabilities.Laws.Select(l => l.Id).ToArray() }),
            _ => McpResponse.Refusal(McpRefusal.ParameterInvalid, $"'section' must be lanes, commands, concepts, laws or index — got '{section}'.")
        };
    }

    /// <summary>
    /// Workflow predicates: the corrigible-license / release gate and the
    /// matched-interior record. Missing or unknown facts read as unverified,
    /// so no degraded fact set can fake a gate (ADR-0070).
    /// </summary>
    private static bool OnMultiVpSide(McpWorkflowInfo w) =>
        w.PlacementMode == MultiViewportPlacement.OnMultipleSheet;

    private static bool OnSingleVpSide(McpWorkflowInfo w) =>
        w.PlacementMode == MultiViewportPlacement.OnSingleSheet && !OnMultiVpSide(w);

    /// <summary>
    /// Every listed key must be present and exactly true. A missing key, false or null all read as
    /// unverified. Example: {a: true, b: null} with keys a, b gives false. With no keys at all the
    /// result is true.
    /// </summary>
    private static bool Fact(IReadOnlyDictionary<string, bool?> facts, params string[] keys)
    {
        foreach (var k in keys)
            if (!facts.TryGetValue(k, out var v) || v != true) return false;
        return true;
    }

    private McpResponse GuideNextStep(McpRequest req)
    {
        // The lane and its setup order, the facts and situations of the drawing, the actions with
        // the reason any is blocked, and the record of what 'about' names.
        var about = req.TryString("about");
        var w = _f.Workflow;
        var facts = _f.GatherFacts();
        var hit = string.IsNullOrWhiteSpace(about) ? null : McpCapabilities.Resolve(about, null, w?.Lane);
        return McpResponse.Success(new
        {
            lane = w?.Lane,
            setupOrder = McpCapabilities.FindLane(w?.Lane ?? "")?.SetupOrder,
            observedFacts = facts?.Select(f => new { key = f.Key, value = f.Value }).ToArray(),
            situations = (facts == null ? null : _f.EvaluateSituations(facts))?.Select(SituationView).ToArray(),
            actions = ActionRows(),
            about = hit == null ? null : new { kind = hit.Value.kind, id = hit.Value.id, name = hit.Value.name }
        });
    }

    private McpResponse GetProjectState(McpRequest req)
    {
        // A pure projection of the project state. Each optional sub-record is null when the facade
        // has none. The licence is reported by its status only, never as authorized.
        var w = _f.Workflow;
        var st = _f.Status;
        var p = _f.Project;
        return McpResponse.Success(new
        {
            drawingOpen = _f.Document != null,
            lane = LaneWireName(_f.ClaimedLane()),
            workflow = w == null ? null : new { lane = w.Lane, isControlDrawing = w.IsControlDrawing, isProjectControl = w.IsProjectControl },
            status = st,
            project = p,
            licenceStatus = _f.License?.Status ?? "unverified"
        });
    }

    private static string LaneWireName(McpLane lane) => lane switch { McpLane.Classic => "classic", McpLane.Mv => "mv", McpLane.Pdf => "pdf", _ => null };

    private McpResponse ListSheets(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        // laneName is set before the refusal check, so a refused call is still attributed to the
        // lane it targeted. Every lane other than Matchline, including the default returned on a
        // failed resolve, is reported as "sheet".
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var sheets = _f.LoadSheets(lane) ?? new List<McpSheetInfo>();
        return McpResponse.Success(new { lane = LaneWireName(lane), count = sheets.Count,
            sheets = sheets.Skip(req.TryInt("offset") ?? 0).Take(req.TryInt("limit") ?? 200).Select(SheetSummary).ToArray() });
    }

    private McpResponse GetSheet(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        // Same order as ListSheets: lane attribution first, refusal second.
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // A missing name becomes the empty string and is still asked of the facade. A null result
        // becomes a parameter_invalid refusal, not an empty success.
        var name = req.TryString("sheet") ?? string.Empty;
        var s = (_f.LoadSheets(lane) ?? new List<McpSheetInfo>()).FirstOrDefault(x => string.Equals(x.SheetNo, name, StringComparison.OrdinalIgnoreCase)
            || string.Equals(x.LayoutName, name, StringComparison.OrdinalIgnoreCase));
        if (s == null) return McpResponse.Refusal(McpRefusal.NotFound, $"No sheet numbered or laid out as '{name}' in the lane.");
        return McpResponse.Success(new { lane = LaneWireName(lane), sheet = s });
    }

    private static object SheetSummary(McpSheetInfo e) => new
    {
        sheetNo = e.SheetNo, layoutName = e.LayoutName, title = e.Title, area = e.Area, scale = e.Scale, flags = e.Flags
    };

    // ---------------------------------------------------------------------
    // Health and diagnostics (ADR-0060)
    // ---------------------------------------------------------------------

    private McpResponse GetHealth(McpRequest req)
    {
        // Each warning of the drawing's health checks with the button that clears it, when one does.
        var warnings = _f.TryGetHealthWarnings() ?? new List<McpHealthWarning>();
        return McpResponse.Success(new
        {
            count = warnings.Count,
            warnings = warnings.Select(w => new { category = w.Category, severity = w.Severity, message = w.Message,
                fix = McpActionTable.FixForHealthRow(w.Category, w.Severity, w.Message)?.ToReply() }).ToArray()
        });
    }

    private McpResponse GetDiagnostics(McpRequest req)
    {
        // Version, host and licence status (never authorized), and the digest of the log's tail.
        var lines = _f.LogTail("agent", req.TryInt("lines") ?? 80) ?? new List<string>();
        var groups = HealthClassifier.GroupForDigest(lines);
        return McpResponse.Success(new
        {
            pluginVersion = _f.PluginVersion,
            host = _f.Host,
            os = _f.Os,
            licenceStatus = _f.License?.Status ?? "unverified",
            warnings24h = groups.Where(g => g.Category == "WARN").Sum(g => g.Lines.Count),
            errors24h = groups.Where(g => g.Category == "ERROR").Sum(g => g.Lines.Count),
            log = LogDigest(lines)
        });
    }

    /// <summary>
    /// Combines raw log fact lines into operator-text groups for the sidebar's
    /// semantic log (ADR-0080): the same fault repeated every timer tick is one
    /// operator fact with a count, never N identical lines (the SourceAgent
    /// pane lesson). The MCP fault-event fields ride along per group, so the
    /// exception class, message, and the COM code/name stay queryable from an
    /// MCP call exactly as before — the text operators read is the deduped,
    /// plain-statement projection. Pure data → data (no runtime translator
    /// call), so a display change cannot turn a read path into a mutation or a
    /// fault path.
    /// </summary>
    internal static object LogDigest(IReadOnlyList<string> lines) => new
    {
        count = lines.Count,
        recent = lines.Count == 0 ? Array.Empty<string>() : lines.Skip(Math.Max(0, lines.Count - HealthClassifier.DigestRecentCap)).ToArray(),
        // Ordinal stable sort: identical inputs always group and summarize
        // identically, never in the ordinal-ignore-case pair flips a
        // path-like token would otherwise produce (review.md §5).
        groups = HealthClassifier.GroupForDigest(lines).OrderBy(g => g.Summary, StringComparer.Ordinal).Select(g => (object)new
        {
            summary = g.Summary,
            category = g.Category,
            count = g.Lines.Count,
            first = g.FirstTime,
            last = g.LastTime,
            // Report-escalation detail keeps the path in the opaque quote.
            detail = g.Lines[0].Trim('"'),
            exceptionClass = g.Group.ExceptionClass,
            exceptionMessage = g.Group.ExceptionMessage,
            osCode = g.Group.OsCode,
            osName = g.Group.OsName
        }).ToArray()
    };

    /// <summary>
    /// Why a sheet is restated (ADR-0067 §1.5) — a pure function of the wire
    /// row: the flag matchline_sync_blocks is set on, or the exclusion
    /// endpoints disagreeing, named in prose. Read-only derivation.
    /// </summary>
    internal static List<string> ImpactReasons(McpSheetInfo e)
    {
        var reasons = new List<string>();
        // Every reason that applies, in this order. A sheet with none gets an empty list, not null.
        if (e.TileState is McpTileState.Moved or McpTileState.Resized or McpTileState.Missing)
            reasons.Add("its model-space tile is " + e.TileState.ToString().ToLowerInvariant());
        if (e.ViewportState is McpViewportState.Missing or McpViewportState.Drift)
            reasons.Add(e.ViewportState == McpViewportState.Missing ? "its viewport is missing" : "its viewport no longer shows the tile");
        if (e.ProfileChanged)
            reasons.Add("its profile changed");
        return reasons;
    }

    private McpResponse GetSheetImpacts(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = LaneWireName(lane);
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var fix = McpActionTable.Find("update_sheets");
        var impacted = (_f.LoadSheets(lane) ?? new List<McpSheetInfo>()).Select(e => (e, reasons: ImpactReasons(e))).Where(x => x.reasons.Count > 0).ToArray();
        return McpResponse.Success(new
        {
            lane = laneName,
            count = impacted.Length,
            sheets = impacted.Select(x => new { sheetNo = x.e.SheetNo, layoutName = x.e.LayoutName, reasons = x.reasons,
                button = McpActionTable.CommandFor(fix, lane) == null ? null : "Update Sheets", actionId = fix.Id }).ToArray()
        });
    }

    // One ViewportFrame entry (ADR-0073): the tile in model space and its viewport on paper, with
    // the model and paper units declared beside it.
    private static object FrameSummaryView(McpViewportFrame f, McpUnitsInfo u) => new
    {
        role = f.Role,
        center = new[] { f.CenterX, f.CenterY },
        width = f.Width, height = f.Height, rotationDeg = f.RotationDeg,
        stationStart = f.StationStart, stationEnd = f.StationEnd,
        scale = f.ScaleText,
        paper = new { x = f.PaperOriginX, y = f.PaperOriginY, width = f.PaperWidth, height = f.PaperHeight }
    };

    /// <summary>
    /// The full view adds the tile corners, the label-safe corners and the exclusion polygons to
    /// the summary.
    /// </summary>
    private static object FrameView(McpViewportFrame f, McpUnitsInfo u) => new
    {
        frame = FrameSummaryView(f, u),
        tileCorners = McpGeometry.Corners(McpGeometry.TileCorners(f)),
        labelSafeCorners = McpGeometry.Corners(McpGeometry.LabelSafeCorners(f, u)),
        exclusions = McpGeometry.Exclusions(f, u).Select(e => new { kind = e.Kind, side = e.Side,
            modelCorners = McpGeometry.Corners(e.ModelCorners),
            paperRect = e.PaperRect == null ? null : new { x = e.PaperRect.X, y = e.PaperRect.Y, w = e.PaperRect.W, h = e.PaperRect.H } }).ToArray()
    };

    // ---------------------------------------------------------------------
    // Measurement sensors (ADR-0058)
    // ---------------------------------------------------------------------

    private McpResponse GetSheetFrames(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = LaneWireName(lane);
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var only = req.TryString("sheet");
        var full = string.Equals(req.TryString("detail"), "full", StringComparison.OrdinalIgnoreCase);
        // 'full' without 'sheet' is refused before any facade call, so full geometry is only ever
        // produced for a single named sheet.
        if (full && only == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, "detail 'full' requires 'sheet' (one sheet only)");
        var sheets = _f.LoadFrames(lane) ?? new List<McpSheetFrames>();
        var selected = only == null
            ? sheets.Skip(req.TryInt("offset") ?? 0).Take(req.TryInt("limit") ?? 25).ToList()
            : sheets.Where(x => Named(x, only)).ToList();
        // Sheet names match case-insensitively. A named sheet that is not found is refused, while
        // omitting 'sheet' returns a page of every sheet in the lane.
        if (only != null && selected.Count == 0)
            return McpResponse.Refusal(McpRefusal.NotFound, $"No sheet '{only}' in the lane.");
        var u = _f.Units;
        return McpResponse.Success(new
        {
            lane = laneName,
            units = u == null ? null : new { model = u.Model, paper = u.Paper, matchlineBandPaper = u.MatchlineBandPaper, labelMarginPaper = u.LabelMarginPaper },
            total = sheets.Count,
            sheets = selected.Select(sf => new
            {
                sheetNo = sf.SheetNo,
                layoutName = sf.LayoutName,
                viewports = (sf.Viewports ?? new List<McpViewportFrame>()).Select(v => only != null ? FrameView(v, u) : FrameSummaryView(v, u)).ToArray()
            }).ToArray()
        });
    }

    private static bool Named(McpSheetFrames sf, string name)
        => string.Equals(sf.SheetNo, name, StringComparison.OrdinalIgnoreCase) || string.Equals(sf.LayoutName, name, StringComparison.OrdinalIgnoreCase);

    // Point shape is validated here at the boundary too, so a bad call is a
    // parameter_invalid refusal rather than an exception escaping to stderr.
    private static bool TryPoint(McpRequest req, string xName, string yName, out McpPoint p)
    {
        p = default;
        if (!req.TryNamed(xName, out var x) || x.ValueKind != JsonValueKind.Number) return false;
        if (!req.TryNamed(yName, out var y) || y.ValueKind != JsonValueKind.Number) return false;
        p = new McpPoint(x.GetDouble(), y.GetDouble());
        return true;
    }

    private McpResponse LocatePoint(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = LaneWireName(lane);
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        if (!TryPoint(req, "x", "y", out var pt))
            return McpResponse.Refusal(McpRefusal.ParameterInvalid, "'x' and 'y' are required as JSON numbers (model-space WCS).");
        var u = _f.Units;
        var hits = (_f.LoadFrames(lane) ?? new List<McpSheetFrames>())
            .SelectMany(sf => (sf.Viewports ?? new List<McpViewportFrame>()).Where(v => McpGeometry.InsideTile(v, pt)).Select(v => new
            {
                sheetNo = sf.SheetNo,
                layoutName = sf.LayoutName,
                role = v.Role,
                paper = McpGeometry.ModelToPaper(v, pt).ToArray(),
                labelSafe = McpGeometry.LabelSafeVerdict(v, u, new[] { pt }, out _) == null
            })).ToArray();
        return McpResponse.Success(new { lane = laneName, point = pt.ToArray(), count = hits.Length, hits });
    }

    private McpResponse IsLabelSafe(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = LaneWireName(lane);
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        if (!TryPoint(req, "x", "y", out var pt))
            return McpResponse.Refusal(McpRefusal.ParameterInvalid, "'x' and 'y' are required as JSON numbers (the label centre, model-space WCS).");
        // A width and height of 0 check the point alone; otherwise the label's four corners.
        double hw = (req.TryNamed("width", out var w) && w.ValueKind == JsonValueKind.Number ? w.GetDouble() : 0) / 2;
        double hh = (req.TryNamed("height", out var h) && h.ValueKind == JsonValueKind.Number ? h.GetDouble() : 0) / 2;
        var points = hw <= 0 && hh <= 0 ? new[] { pt }
            : new[] { new McpPoint(pt.X - hw, pt.Y - hh), new McpPoint(pt.X + hw, pt.Y - hh), new McpPoint(pt.X + hw, pt.Y + hh), new McpPoint(pt.X - hw, pt.Y + hh) };
        var only = req.TryString("sheet");
        var u = _f.Units;
        var sheets = (_f.LoadFrames(lane) ?? new List<McpSheetFrames>()).Where(sf => only == null || Named(sf, only))
            .SelectMany(sf => (sf.Viewports ?? new List<McpViewportFrame>()).Where(v => McpGeometry.InsideTile(v, pt)).Select(v =>
            {
                var reason = McpGeometry.LabelSafeVerdict(v, u, points, out var kind);
                return new { sheetNo = sf.SheetNo, layoutName = sf.LayoutName, role = v.Role, safe = reason == null, reason, exclusionKind = kind };
            })).ToArray();
        return McpResponse.Success(new { lane = laneName, safe = sheets.Length > 0 && sheets.All(s => s.safe), sheets });
    }

    // ---------------------------------------------------------------------
    // Matchline pass tools (ADR-0067)
    // ---------------------------------------------------------------------

    private static object SeamView(McpSeamInfo s, string unit) => new
    {
        id = s.Id,
        label = s.Label,
        station = double.IsNaN(s.Station) ? (double?)null : s.Station,
        window = new[] { s.WindowLo, s.WindowHi },
        pinned = s.Pinned,
        unit
    };

    private McpResponse GetMatchlinePlan(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = "matchline";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var seams = _f.LoadSeams(lane) ?? new List<McpSeamInfo>();
        return McpResponse.Success(new { lane = LaneWireName(lane), unit = _f.StationUnit, seams = seams.Select(s => SeamView(s, _f.StationUnit)).ToArray() });
    }

    // The constraints as the server sends them: lattice, latticeOrigin, avoid, keep,
    // minSheetLength and mayRelax, each left at its default when absent.
    private static McpSeamConstraints ReadConstraints(McpRequest req)
    {
        var c = new McpSeamConstraints();
        if (req.TryNamed("lattice", out var l) && l.ValueKind == JsonValueKind.Number) c.Lattice = l.GetDouble();
        if (req.TryNamed("latticeOrigin", out var o) && o.ValueKind == JsonValueKind.Number) c.LatticeOrigin = o.GetDouble();
        if (req.TryNamed("minSheetLength", out var m) && m.ValueKind == JsonValueKind.Number) c.MinSheetLength = m.GetDouble();
        // Entries without a numeric station are skipped silently rather than refused.
        if (req.TryNamed("avoid", out var arr) && arr.ValueKind == JsonValueKind.Array)
            foreach (var e in arr.EnumerateArray())
            {
                if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("station", out var st) || st.ValueKind != JsonValueKind.Number) continue;
                c.Avoid.Add(new McpAvoidStation
                {
                    Station = st.GetDouble(),
                    Kind = e.TryGetProperty("kind", out var k) && k.ValueKind == JsonValueKind.String ? k.GetString() : "--",
                    Clearance = e.TryGetProperty("clearance", out var cl) && cl.ValueKind == JsonValueKind.Number ? cl.GetDouble() : double.NaN,
                    Label = e.TryGetProperty("label", out var lb) && lb.ValueKind == JsonValueKind.String ? lb.GetString() : string.Empty
                });
            }
        c.Keep = Strings(req, "keep");
        c.MayRelax = Strings(req, "mayRelax");
        return c;
    }

    private static List<string> Strings(McpRequest req, string name)
        => req.TryNamed(name, out var a) && a.ValueKind == JsonValueKind.Array
            ? a.EnumerateArray().Where(x => x.ValueKind == JsonValueKind.String).Select(x => x.GetString()).ToList()
            : new List<string>();

    private static object PlanView(McpSeamPlan plan, string unit, string laneName, McpSeamConstraints c) => new
    {
        lane = laneName,
        unit,
        feasible = plan.Feasible,
        movedCount = plan.MovedCount,
        relaxed = plan.RelaxedKinds,
        notes = plan.Notes,
        proposals = plan.Seams.Select(s => new
        {
            id = s.Id, label = s.Label, current = s.Current, proposed = s.Proposed, moved = s.Moved,
            why = s.Why, relaxed = s.Relaxed, violations = s.Violations
        }).ToArray()
    };

    private McpResponse ProposeMatchlines(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = "matchline";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var c = ReadConstraints(req);
        var plan = McpSeamSolver.Solve(_f.LoadSeams(lane), c, _f.StationUnit);
        return McpResponse.Success(PlanView(plan, _f.StationUnit, LaneWireName(lane), c));
    }

    // Native apply (ADR-0066): the same plan propose_matchlines returns for the same
    // constraints; only the moved seams are pinned, and an infeasible plan changes nothing.
    private async Task<(McpResponse, string)> ApplyMatchlinesAsync(McpRequest req)
    {
        // The telemetry lane is fixed to "matchline" for this tool, whatever ResolveLane returns.
        string laneName = "matchline";
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        if (refusal != null) return (McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal), laneName);
        var c = ReadConstraints(req);
        var plan = McpSeamSolver.Solve(_f.LoadSeams(lane), c, _f.StationUnit);
        if (!plan.Feasible) return (McpResponse.Refusal(McpRefusal.ConfigInvalid, "The plan is not feasible: " + string.Join("; ", plan.Notes)), laneName);
        var moves = plan.Seams.Where(s => s.Moved).ToDictionary(s => s.Id, s => s.Proposed);
        if (moves.Count == 0) return (McpResponse.Refusal(McpRefusal.NotFound, "No seam moves under these constraints: nothing to apply."), laneName);
        var r = await _f.ApplySeamsAsync(lane, moves, (int)McpToolApis.ConfirmDeadline.TotalMilliseconds).ConfigureAwait(false);
        // A declined run is reported as a fault, not a refusal, because it may already have
        // changed the drawing.
        if (r == null || !r.Ran || r.Error != null) return (McpResponse.Fault("Apply did not complete: " + (r?.Error ?? "the command did not run")), laneName);
        return (McpResponse.Success(new { lane = LaneWireName(lane), applied = moves.Count, warnings = r.Warnings, plan = PlanView(plan, _f.StationUnit, LaneWireName(lane), c) }), laneName);
    }
}
