/*
 * Turns one MCP tools/call request into a response. ExecuteAsync wraps ExecuteCoreAsync so that
 * any exception comes back as a fault response. ExecuteCoreAsync first confirms the open drawing's
 * provenance through the facade for every tool except get_capabilities, then routes by tool name.
 * Most handlers resolve a lane and turn bad or missing parameters into parameter_invalid refusals,
 * then block on a facade call and project its result into anonymous objects for the reply.
 * apply_matchlines writes staged batches only after its admission and hash gates pass. Each routed
 * call is timed and reported once through the optional telemetry callback.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using JalraTix.Tool.App.Matchline;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// Routes a <c>tools/call</c> to the facade, confirming the intended drawing's
/// identity first and on the drawings' own thread. On a wrong
/// drawing it returns a needs_repair refusal carrying the repair-and-retry
/// observation — it never moves or deletes anything.
///
/// One disposition, client-chosen: transport faults raise fail-fast;
/// execution faults surface in <c>result</c> with <c>isError</c>. The facade's
/// typed preconditions are converted into that same result disposition, not
/// left to leak as raised faults.
/// </summary>
internal sealed partial class McpToolDispatcher
{
    /// <summary>
    /// Every read and write goes through this facade. Handlers mostly block on its async methods
    /// with GetAwaiter().GetResult(), so results arrive on the calling thread in the order the
    /// handler asks for them.
    /// </summary>
    private readonly IMcpDocumentFacade _f;
    /// <summary>
    /// Receives the progress lines ApplyMatchlinesAsync emits before and after each plateau batch.
    /// When it is null, the null-conditional calls drop those lines.
    /// </summary>
    private readonly Action<string>? _onError;
    // Diagnostics only: null in tests and until startup wiring; the
    // server already swallows telemetry faults, the null-conditional invocation
    // avoids even constructing a throwaway event.
    private readonly Action<McpTelemetryEvent>? _track;

    internal static readonly string[] SheetsBuiltKeys = { "sheets_built_plan", "sheets_built_mv", "sheets_built_pdf" };
    internal static readonly string[] TitleBlockSetKeys = { "tb_state_saved_raw" };
    internal static readonly string[] ViewportSizeSavedKeys = { "vpmax_saved" };

    internal const string ListActionsNote = "These are SheetAgent buttons. The user presses them in SheetAgent; this server runs none of them. \"runnable\" says the button's own conditions are met in this drawing right now, not that an assistant can run it.";

    /// <summary>
    /// Only the facade is required. Telemetry and the progress sink default to null, in which case
    /// Track and the apply path skip their callbacks.
    /// </summary>
    public McpToolDispatcher(IMcpDocumentFacade facade, Action<McpTelemetryEvent>? track = null,
        Action<string>? onError = null)
    {
        _f = facade;
        _track = track;
        _onError = onError;
    }

    /// <summary>
    /// Outer boundary of a call: whatever ExecuteCoreAsync throws comes back as a fault response
    /// instead of propagating. That includes facade exceptions surfaced through GetResult and
    /// JsonElement accessor exceptions. Such a call never reaches Track, so no telemetry event is
    /// recorded for it.
    /// </summary>
    public async Task<McpResponse> ExecuteAsync(McpRequest req)
    {
        try
        {
            return await ExecuteCoreAsync(req).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // GetBaseException walks to the innermost exception, so an AggregateException or other
            // wrapper reports the root message. The "fault" text only fills in if that message is
            // null.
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
        // Only calls whose tool is exactly SheetAgent_AgentRun (ordinal, case-sensitive) are gated
        // here. Every other tool returns null at once and passes through.
        if (!string.Equals(req.TryString("tool"), "SheetAgent_AgentRun", StringComparison.Ordinal)) return null;
        // The requested action name is looked up in the action table and must be one of the
        // allowed actions. The refusal echoes the raw requested name, not the looked-up value, so
        // the client sees what it sent.
        var action = McpActionTable.Find(req.TryString("action"));
        if (!McpActionRules.AllowedActions.Contains(action))
            return McpResponse.Refusal("unsupported_action", $"Action '{req.TryString("action")}' is not wrapped.");
        // The lane must resolve without refusal before the action guard runs, because GuardAction
        // judges the action against that lane. The lane can be explicit or inferred from the open
        // drawing, and a lane refusal is reported as parameter_invalid.
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        if (refusal != null) return McpResponse.Refusal("parameter_invalid", refusal);
        // GuardAction returns a refusal code and fills msg, or returns null to let the call
        // proceed. A null here becomes this method's null, meaning proceed.
        var blocked = GuardAction(action, lane, out var msg);
        return blocked == null ? null : McpResponse.Refusal(blocked, msg!);
    }

    /// <summary>Pre-call confirmation: provenance of the targeted drawing first.</summary>
    private async Task<McpResponse> ExecuteCoreAsync(McpRequest req)
    {
        // Always-on observability: every tools/call is timed and
        // recorded as an event with its outcome — never which file it touched.
        var clock = Stopwatch.StartNew();
        // Stays null for tools that take no lane. Lane-taking handlers assign it through their out
        // parameter or returned tuple, and Track records "no_lane" when it is still null.
        string? lane = null;
        // Read before routing, so the telemetry event carries the requested action even when the
        // provenance check refuses the call.
        var action = req.TryString("action");
        McpResponse? resp = null;
        // get_capabilities is the only tool that skips provenance confirmation. A client can
        // therefore still learn what the server offers when no drawing, or the wrong drawing, is
        // open.
        if (req.Tool != "get_capabilities")
        {
            // A null target means the facade could not name a single intended drawing. The refusal
            // then asks the user to open exactly one drawing or finish the sheet setup.
            var target = _f.QueryProvenanceAsync().GetAwaiter().GetResult();
            if (target == null)
                resp = McpResponse.Refusal(McpRefusal.NeedsRepair,
                    "Cannot confirm the target drawing — open exactly one drawing, or complete the intended sheet setup first.");
            else if (!_f.ProbeDrawing(target).Ok)
            {
                // On a probe mismatch the repair is prepared first and the needs_repair refusal is
                // returned afterwards. The message names both the open path and the claimed path,
                // and tells the client to run the repair slash command and retry the same tool.
                _f.PrepareRepairAsync(target).GetAwaiter().GetResult();
                resp = McpResponse.Refusal(McpRefusal.NeedsRepair,
                    $"Wrong drawing — '{target.FilePath}' is open claiming '{target.ClaimedFilePath}'. Repair is prepared; retry the same tool after invoking the SheetAgent_Repair slash command on the intended drawing and completing any dialog it shows.");
            }
        }
        // The two async tools run only when no refusal has been set yet. Each returns the lane it
        // targeted alongside its response. Because the switch below assigns with ??=, a provenance
        // refusal or an async result is never overwritten by it.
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
            // Guide tools are like get_capabilities: read-only and free
            // of any lane — guide_next_step is a pure advisor over the cached probe,
            // list_actions/run_action run over whichever runtime is open right now.
            "guide_next_step" => GuideNextStep(req),
            "search_help" => SearchHelp(req),
            "explain_situation" => ExplainSituation(req),
            "get_project_state" => GetProjectState(req),
            "list_sheets" => ListSheets(req, out lane),
            "get_sheet" => GetSheet(req, out lane),
            "get_sheet_impacts" => GetSheetImpacts(req, out lane),
            "_help_index" => HelpIndex(req),
            "_help_topic" => HelpTopic(req),
            "get_sheet_frames" => GetSheetFrames(req, out lane),
            "list_actions" => ListActions(req, out lane),
            // Measurement sensors: lane-gated, read-only, never write.
            "locate_point" => LocatePoint(req, out lane),
            "is_label_safe" => IsLabelSafe(req, out lane),
            // Matchline pass: propose is read-only; apply commits one
            // agent trail via the owning editor, one mover at a time.
            "get_matchline_plan" => GetMatchlinePlan(req, out lane),
            "propose_matchlines" => ProposeMatchlines(req, out lane),
            "get_health" => GetHealth(req),
            "get_diagnostics" => GetDiagnostics(req),
            _ => McpResponse.Refusal(McpRefusal.UnsupportedAction, $"Tool '{req.Tool}' is not implemented in this slice.")
        };
        // The clock stops before Track reads it. Elapsed time therefore covers the provenance
        // check, routing and the handler, but not building the telemetry event.
        clock.Stop();
        // A response whose dispatch did not succeed is recorded as "fault" whatever its status
        // text says. Otherwise the response's own status, such as "refused", is what the event
        // records.
        Track(req, clock, !resp.DispatchSucceeded ? "fault" : resp.Status, lane, action, resp.ExceptionType);
        return resp;
    }

    /// <summary>
    /// One row per tools/call into the attempted product path's appendix.
    /// The lane handed back is the one the observed call
    /// actually targeted — never the chattiest lane that happens to be open.
    /// </summary>
    private void Track(McpRequest req, Stopwatch clock, string status, string? lane, string? action, string? exType)
    {
        // An event is built only when a telemetry callback is set. A missing lane becomes
        // "no_lane", and the refusal flag is true exactly when the status string is "refused".
        _track?.Invoke(new McpTelemetryEvent(lane ?? "no_lane", req.Tool, action, status,
            refusal: status == "refused", exType: exType, elapsedMs: clock.ElapsedMilliseconds));
    }

    // ---------------------------------------------------------------------
    // Lane resolution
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
        // Cleared first, so every path leaves refusal null unless an explicit check below, or
        // Probe, sets it.
        refusal = null;
        // An empty, missing or "auto" lane falls through to classification by the open drawing.
        // Any other text must parse as a lane name.
        if (!string.IsNullOrEmpty(requested) && requested != "auto")
        {
            // For example, "matchline" parses to the matchline lane, which is then probed. "plot"
            // fails to parse and is refused with the message below.
            if (McpLaneResolver.TryParseLaneName(requested, out var named)) return Probe(named, out refusal);
            refusal = $"'{requested}' is not 'sheet' or 'matchline'.";
            // Callers must check refusal before trusting the lane, because the default enum value
            // returned here is not a resolved choice.
            return default;
        }
        // Classification reads the project state and needs both an open drawing and a claimed
        // artifact type. If either is missing, the caller is told to open a drawing or name a
        // lane.
        var state = _f.GetProjectStateAsync().GetAwaiter().GetResult();
        if (!state.DrawingOpen || state.ClaimedArtifactType == null)
        {
            refusal = "No drawing is open — open a drawing first, or pass an explicit lane.";
            return default;
        }
        // The claimed artifact type must map to exactly one lane. A type that maps to none, or to
        // more than one, is refused so the caller passes the lane explicitly.
        if (!McpLaneResolver.TryByClaimedArtifactType(state.ClaimedArtifactType, out var byClaim))
        {
            refusal = $"This drawing claims artifact type '{state.ClaimedArtifactType}', which is not exactly one lane's — pass an explicit lane instead.";
            return default;
        }
        // An inferred lane is probed just like a named one, so a lane whose runtime is absent or
        // unusable still yields a refusal.
        return Probe(byClaim, out refusal);
    }

    /// <summary>
    /// Maps a probed lane to its resolved lane, or the specific refusal
    /// (disposition: a missing session module on an
    /// otherwise-open drawing is a transport-class fault, thrown out of the
    /// awaited facade call and caught by <c>OnMessage</c>'s outer handler,
    /// never reaching here).
    /// </summary>
    private McpLane Probe(McpLane lane, out string refusal)
    {
        // null! only satisfies nullability. The refusal really stays null for every probe state
        // other than Absent and Unusable.
        refusal = null!;
        // The sheet lane is probed with ProbeLane; every other lane is probed with
        // ProbeMatchlineLane.
        var probe = lane == McpLane.Sheet ? _f.ProbeLane() : _f.ProbeMatchlineLane();
        switch (probe.State)
        {
            // The lane is returned in every case. Whether the caller may proceed is decided only
            // by whether refusal was set.
            case McpLaneState.Absent:
                // LaneName supplies the artifact type a drawing must claim for this lane, so the
                // message tells the user exactly what to open.
                refusal = $"Open a drawing claiming '{LaneName(lane)}' first, or complete the intended sheet setup.";
                return lane;
            case McpLaneState.Unusable:
                // The probe's own reason is preferred. The generic text only fills in when the
                // probe gave none.
                refusal = probe.Reason ?? "The runtime is present but not usable for this tool.";
                return lane;
            default:
                return lane;
        }
    }

    /// <summary>
    /// Maps a lane to the artifact type a drawing must claim for it. Only Matchline gets the
    /// field-view name; every other lane gets the viewport name.
    /// </summary>
    private static string LaneName(McpLane lane) => lane == McpLane.Matchline ? "ACAD_FIELD_VIEW" : "ACAD_VIEWPORT";

    private McpResponse SearchHelp(McpRequest req)
    {
        // A missing query becomes the empty string and is passed to the facade as is. The
        // workflow, minimum permission tier and runtime availability facets are forwarded as
        // given, each possibly null.
        var q = req.TryString("query") ?? string.Empty;
        var facets = new HelpFacets(req.TryString("workflow"), req.TryInt("minPermissionTier"),
            req.TryString("runtimeAvailability"));
        // Hits are projected to summary rows through TopicView. count is the number of rows the
        // facade returned, with no paging applied here.
        var hits = _f.SearchHelpAsync(q, facets).GetAwaiter().GetResult().Select(TopicView).ToArray();
        return McpResponse.Success(new { query = q, count = hits.Length, topics = hits });
    }

    // A search hit, in summary form: identity, lane, summary and
    // tier — deliberately without bodies. The facade's topic matching is already
    // entity-aware, so a hit on "mv-crop-view" is the MV-CROP-VIEW
    // topic itself, not a substring coincidence.
    private static object TopicView(McpHelpTopic t)
        => new { slug = t.Slug, title = t.Title, category = t.Category,
            semanticRole = t.SemanticRole, lane = t.Lane, permissionTier = t.PermissionTier,
            runtimeAvailability = t.RuntimeAvailability, summary = t.Summary, commandRef = t.CommandRef,
            diagnosticClass = t.DiagnosticClass, relatedTopics = t.RelatedTopics };

    // Why this situation, and what is safe, politely: the
    // deterministic, situation-grounded companion to guide_next_step. Read-only.
    private McpResponse ExplainSituation(McpRequest req)
    {
        // The lane is passed through as raw text, possibly null, without ResolveLane. This tool
        // therefore neither refuses on the lane nor needs a lane runtime to be open.
        var lane = req.TryString("lane");
        var s = _f.GetSituationAsync(lane).GetAwaiter().GetResult();
        return McpResponse.Success(SituationView(s));
    }

    /// <summary>
    /// Copies each situation field one to one into the reply; nothing is derived or filtered here.
    /// </summary>
    private static object SituationView(McpSituationInfo s) => new
    {
        lane = s.Lane,
        situationClass = s.SituationClass,
        whatIsHappening = s.WhatIsHappening,
        whySafe = s.WhySafe,
        safeWorkflow = s.SafeWorkflow,
        recommendedNextAction = s.RecommendedNextAction,
        recommendedCommand = s.RecommendedCommand,
        directCommandWarning = s.DirectCommandWarning,
        blockedActions = s.BlockedActions,
        requiredConfirmation = s.RequiredConfirmation,
        helpTopic = s.HelpTopic,
    };

    /// <summary>
    /// Builds the index reply from four projected lists plus the facade's total topic count. Each
    /// list keeps the facade's order.
    /// </summary>
    private McpResponse HelpIndex(McpRequest req)
    {
        var r = _f.ReadHelpIndexAsync().GetAwaiter().GetResult();
        var lanes = r.Lanes.Select(l => LaneView(l, false)).ToArray();
        var commands = r.Commands.Select(c => CommandView(c, false)).ToArray();
        var concepts = r.Concepts.Select(ConceptView).ToArray();
        var laws = r.Laws.Select(LawView).ToArray();
        return McpResponse.Success(new { topicCount = r.TopicCount, lanes, commands, concepts, laws });
    }

    private McpResponse HelpTopic(McpRequest req)
    {
        // The topic id comes from "topicId". A missing id is looked up as the empty string, and a
        // null topic from the facade becomes a parameter_invalid refusal naming the slug.
        var slug = req.TryString("topicId") ?? string.Empty;
        var t = _f.ReadHelpTopicAsync(slug).GetAwaiter().GetResult();
        if (t == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, $"No help topic '{slug}'.");
        var topicBody = t.BodyMarkdown;
        var comprehension = t.ComprehensionMarkdown;
        // The procedureFor field carries only the slug of the linked topic, not the topic itself.
        var procedureFor = t.ProcedureFor.Slug;
        // bodyBytes is the UTF-8 size of the body, not its character count. A body of "aé" is two
        // characters but reports 3 bytes.
        return McpResponse.Success(new
        {
            slug = t.Slug,
            title = t.Title,
            category = t.Category,
            permissionTier = t.PermissionTier,
            diagnosticClass = t.DiagnosticClass,
            semanticRole = t.SemanticRole,
            lane = t.Lane,
            summary = t.Summary,
            commandRef = t.CommandRef,
            commandDetail = t.CommandDetail,
            protocolStep = t.ProtocolStep,
            procedure = t.Procedure,
            procedureFor = procedureFor,
            relatedTopics = t.RelatedTopics,
            processNodes = t.ProcessNodes.Select(x => new { slug = x.Slug, title = x.Title }).ToArray(),
            procedures = t.ProcedureSlugs.Select(x => new { slug = x.Slug, title = x.Title }).ToArray(),
            bodyMarkdown = topicBody,
            comprehensionMarkdown = comprehension,
            bodyBytes = Encoding.UTF8.GetByteCount(topicBody)
        });
    }

    /// <summary>
    /// Reports the sizes of a lane's body and comprehension text rather than the text itself,
    /// alongside its session module, protocol and command count.
    /// </summary>
    private static object LaneView(McpLaneInfo l, bool full)
        => new { lane = l.Lane, sessionModule = l.SessionModule, description = l.Description,
            commandCount = l.CommandCount, protocol = l.Protocol, bodyBytes = l.BodyBytes,
            comprehensionBytes = l.ComprehensionBytes };

    private static object CommandView(McpCommandInfo c, bool full)
        => new { dispatchToken = c.DispatchToken, chatSlash = c.ChatSlash, lane = c.Lane,
            permissionTier = c.PermissionTier, arguments = c.Arguments, description = c.Description };

    private static object ConceptView(McpConceptInfo c)
        => new { slug = c.Slug, title = c.Title, category = c.Category, semanticRole = c.SemanticRole,
            summary = c.Summary };

    private static object LawView(McpLawInfo l)
        => new { slug = l.Slug, title = l.Title, summary = l.Summary, force = l.Force };

    private McpResponse GetCapabilities(McpRequest req)
    {
        // Reads the capability snapshot once and copies it in three blocks: runtime probe, project
        // state and recovery observations. A missing worktree accounting block is reported as null
        // rather than as an empty object.
        var c = _f.GetCapabilitiesAsync().GetAwaiter().GetResult();
        // The lane is implied by the entrypoint/state: the anchor
        // refuses nothing automatically anywhere, so clients derive how to
        // derive the bearing entrypoint from it.
        return McpResponse.Success(new
        {
            serverName = c.ServerName,
            serverVersion = c.ServerVersion,
            protocolVersion = c.ProtocolVersion,
            runtimeProbe = new { session = c.Session, activeDocument = c.ActiveDocument,
                provenance = c.Provenance, bearingEntrypoint = c.BearingEntrypoint,
                attachCheck = c.AttachCheck },
            projectState = new
            {
                drawingOpen = c.State.DrawingOpen, worktreeExists = c.State.WorktreeExists,
                claimedArtifactType = c.State.ClaimedArtifactType, approvalStatus = c.State.ApprovalStatus,
                sheetLayoutCount = c.State.SheetLayoutCount, outputManifestSaved = c.State.OutputManifestSaved, approvalComplete = c.State.ApprovalComplete,
                worktreeAccounting = c.State.WorktreeAccounting is null ? null : new
                {
                    complete = c.State.WorktreeAccounting.Complete,
                    unaccount = c.State.WorktreeAccounting.Unaccount
                }
            },
            recoveryObservations = c.Recoveries.Select(r => new { r.ExecutedCommand, r.ObservedArtifactState, r.DetailRef, r.Notes }).ToArray()
        });
    }

    /// <summary>
    /// Workflow predicates: the corrigible-license / release gate and the
    /// matched-interior record. Missing or unknown facts read as unverified,
    /// so no degraded fact set can fake a gate.
    /// </summary>
    private static bool OnMultiVpSide(McpWorkflowInfo w) =>
        w.PlacementMode == MultiViewportPlacement.OnMultipleSheet;

    private static bool OnSingleVpSide(McpWorkflowInfo w) =>
        w.PlacementMode == MultiViewportPlacement.OnSingleSheet && !OnMultiVpSide(w);

    private static bool Fact(IReadOnlyDictionary<string, bool?> facts, params string[] keys)
    {
        foreach (var k in keys)
            if (!facts.TryGetValue(k, out var v) || v != true) return false;
        return true;
    }

    private McpResponse GuideNextStep(McpRequest req)
    {
        // Copies the advisor's result as it is. Observed facts, evidence and blocked or deferred
        // steps are each flattened into arrays of small keyed objects.
        var s = _f.GuideNextStepAsync().GetAwaiter().GetResult();
        return McpResponse.Success(new
        {
            stage = s.Stage,
            stageNote = s.StageNote,
            observedFacts = s.ObservedFacts.Select(f => new { key = f.Key, value = f.Value, note = f.Note }).ToArray(),
            missing = s.Missing,
            nextAction = s.NextAction,
            recommendedCommand = s.RecommendedCommand,
            recommendedMcpTool = s.RecommendedMcpTool,
            recommendedMcpArgs = s.RecommendedMcpArgs,
            requiredUserConfirmation = s.RequiredUserConfirmation,
            resultWatchpoint = s.ResultWatchpoint,
            evidence = s.Evidence.Select(e => new { claim = e.Claim, evidenceRef = e.EvidenceRef, verification = e.Verification }).ToArray(),
            blockedOrDeferred = s.BlockedOrDeferred.Select(b => new { step = b.Step, note = b.Note }).ToArray(),
        });
    }

    private McpResponse GetProjectState(McpRequest req)
    {
        // Reads the project state once and copies it. Nested blocks such as jig readiness, the
        // active sheet, the plan and the multi-view source are reported as null when the state
        // lacks them, not as empty objects.
        var s = _f.GetProjectStateAsync().GetAwaiter().GetResult();
        return McpResponse.Success(new
        {
            drawingOpen = s.DrawingOpen,
            artifactType = s.ArtifactType,
            schemaVersion = s.SchemaVersion,
            approved = s.Approved,
            builtFromHash = s.BuiltFromHash,
            documentMode = s.DocumentMode,
            multipleViewportMode = s.MultipleViewportMode,
            worktreeExists = s.WorktreeExists,
            worktreeLayout = s.WorktreeLayout,
            claimedArtifactType = s.ClaimedArtifactType,
            bearingEntrypoint = s.BearingEntrypoint,
            jigReadiness = s.JigReadiness is null ? null : new
            {
                cleanup = new { outputs = s.JigReadiness.Cleanup.Outputs, safe = s.JigReadiness.Cleanup.Safe, note = s.JigReadiness.Cleanup.Note, eligibleForR6 = s.JigReadiness.Cleanup.EligibleForR6, closesR6ExecutableProof = s.JigReadiness.Cleanup.ClosesR6ExecutableProof, pendingProof = s.JigReadiness.Cleanup.PendingProof, proofRef = s.JigReadiness.Cleanup.ProofRef, proofResult = s.JigReadiness.Cleanup.ProofResult },
                layoutSync = new { status = s.JigReadiness.LayoutSync.Status, unsyncedOutputCount = s.JigReadiness.LayoutSync.UnsyncedOutputCount }
            },
            templateRecognized = s.TemplateRecognized,
            templateConfidence = s.TemplateConfidence,
            canRunActions = s.CanRunActions,
            attachCheck = s.AttachCheck,
            standardSheetSize = s.StandardSheetSize,
            mvHasViewports = s.MvHasViewports,
            materialityConfigurationState = s.MaterialityConfigurationState,
            changedInputCount = s.ChangedInputCount,
            lowFidelityRecoveryAvailable = s.LowFidelityRecoveryAvailable,
            lowFidelityRecoveryBlockReason = s.LowFidelityRecoveryBlockReason,
            lowFidelityRecoveryBackupEligible = s.LowFidelityRecoveryBackupEligible,
            swappedRecordBlocked = s.SwappedRecordBlocked,
            swappedRecordReason = s.SwappedRecordReason,
            selectedMvSourceStatus = s.SelectedMvSourceStatus,
            pdfPackageState = s.PdfPackageState,
            availablePdfPackages = s.AvailablePdfPackages,
            activeSheet = s.ActiveSheet == null ? null : new { name = s.ActiveSheet.Name, tabOrder = s.ActiveSheet.TabOrder, active = s.ActiveSheet.Active },
            plan = s.Plan == null ? null : new { sheetEntries = s.Plan.SheetEntries, drawingScopeKind = s.Plan.DrawingScopeKind, drawingScopePath = s.Plan.DrawingScopePath, aggregateExcludeCount = s.Plan.AggregateExcludeCount, hash = s.Plan.Hash, titleBlockDefined = s.Plan.TitleBlockDefined },
            mvSource = s.MvSource == null ? null : new { declaredRef = s.MvSource.DeclaredRef, resolvable = s.MvSource.Resolvable }
        });
    }

    private McpResponse ListSheets(McpRequest req, out string laneName)
    {
        // Lane resolution comes first. The lane name is set before the refusal check, so the
        // telemetry event names a lane even when the call is refused.
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // Each sheet is reduced to SheetSummary, and count is the number of sheets the facade
        // listed for the resolved lane.
        var sheets = _f.ListSheetsAsync(lane).GetAwaiter().GetResult();
        return McpResponse.Success(new { lane = lane == McpLane.Matchline ? "matchline" : "sheet", count = sheets.Length,
            sheets = sheets.Select(SheetSummary).ToArray() });
    }

    private McpResponse GetSheet(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // A missing sheet name is looked up as the empty string. A null layout from the facade
        // becomes a parameter_invalid refusal naming the requested layout.
        var name = req.TryString("sheet") ?? string.Empty;
        var s = _f.GetSheetAsync(lane, name).GetAwaiter().GetResult();
        if (s == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, $"No layout '{name}' in the lane.");
        return McpResponse.Success(new { lane = lane == McpLane.Matchline ? "matchline" : "sheet", layout = s });
    }

    /// <summary>
    /// Summary row: name, tab order, active flag, emptiness and exclusion status, without any
    /// layout detail.
    /// </summary>
    private static object SheetSummary(McpSheetInfo e) => new
    {
        layoutName = e.LayoutName, tabOrder = e.TabOrder, active = e.Active, isEmpty = e.IsEmpty, exclusionStatus = e.ExclusionStatus
    };

    // ---------------------------------------------------------------------
    // Health and diagnostics
    // ---------------------------------------------------------------------

    private McpResponse GetHealth(McpRequest req)
    {
        // The lane text goes to the facade unresolved, so health can be read even when no lane
        // resolves. Checks and warnings are flattened into arrays before the reply object is
        // built.
        var h = _f.GetHealthAsync(req.TryString("lane")).GetAwaiter().GetResult();
        var checks = h.Checks.Select(c => new { id = c.Id, level = c.Level, state = c.State, observation = c.Observation }).ToArray();
        var warnings = h.Warnings.Select(w => new { id = w.Id, severity = w.Severity, lane = w.Lane, artifactType = w.ArtifactType,
            entityRef = w.EntityRef, entityPath = w.EntityPath, sheetName = w.SheetName, observation = w.Observation,
            blocksAction = w.BlocksAction, recommendedCommand = w.RecommendedCommand, provenance = w.Provenance }).ToArray();
        return McpResponse.Success(new
        {
            lane = h.Lane,
            overallState = h.OverallState,
            lifecycle = h.Lifecycle,
            mutationRuleState = h.MutationRuleState,
            drawingAccountingState = h.DrawingAccountingState,
            jigReadiness = h.JigReadiness is null ? null : new
            {
                cleanup = new { outputs = h.JigReadiness.Cleanup.Outputs, safe = h.JigReadiness.Cleanup.Safe, note = h.JigReadiness.Cleanup.Note, eligibleForR6 = h.JigReadiness.Cleanup.EligibleForR6, closesR6ExecutableProof = h.JigReadiness.Cleanup.ClosesR6ExecutableProof, pendingProof = h.JigReadiness.Cleanup.PendingProof, proofRef = h.JigReadiness.Cleanup.ProofRef, proofResult = h.JigReadiness.Cleanup.ProofResult },
                layoutSync = new { status = h.JigReadiness.LayoutSync.Status, unsyncedOutputCount = h.JigReadiness.LayoutSync.UnsyncedOutputCount }
            },
            bearingEntrypoint = h.BearingEntrypoint,
            provenance = h.Provenance,
            checks,
            warnings,
            durableProof = h.DurableProof,
            repairSlashCommand = h.RepairSlashCommand
        });
    }

    private McpResponse GetDiagnostics(McpRequest req)
    {
        // Reads the diagnostics snapshot once and projects it whole. Nested blocks that may be
        // absent are reported as null. The rect-type facts, plan-revision entries and impact-diff
        // entities use ?., so a missing list there is reported as null too. The @protected and
        // @event identifiers let the reply carry the keywords protected and event as property
        // names.
        var d = _f.GetDiagnosticsAsync(req.TryString("lane")).GetAwaiter().GetResult();
        return McpResponse.Success(new
        {
            lane = d.Lane,
            lifecycle = d.Lifecycle,
            overallState = d.OverallState,
            bearingEntrypoint = d.BearingEntrypoint,
            facts = d.Facts.Select(f => new { key = f.Key, value = f.Value, note = f.Note }).ToArray(),
            sheetInventory = new
            {
                declared = d.SheetInventory.Declared,
                realized = d.SheetInventory.Realized,
                bound = d.SheetInventory.Bound,
                outputs = d.SheetInventory.Outputs.Select(o => new { name = o.Name, lane = o.Lane, recordPath = o.RecordPath, expectedRuntimeOwnerType = o.ExpectedRuntimeOwnerType, observedRuntimeOwnerType = o.ObservedRuntimeOwnerType, artifactBinding = o.ArtifactBinding is null ? null : new { sheetCarrier = o.ArtifactBinding.SheetCarrier, artifactType = o.ArtifactBinding.ArtifactType, artifactRef = o.ArtifactBinding.ArtifactRef, bindingState = o.ArtifactBinding.BindingState, convention = o.ArtifactBinding.Convention } }).ToArray()
            },
            entityInventory = d.EntityInventory.Select(e => new { type = e.Type, path = e.Path, count = e.Count, artifactBinding = e.ArtifactBinding is null ? null : new { sheetCarrier = e.ArtifactBinding.SheetCarrier, artifactType = e.ArtifactBinding.ArtifactType, artifactRef = e.ArtifactBinding.ArtifactRef, bindingState = e.ArtifactBinding.BindingState, convention = e.ArtifactBinding.Convention } }).ToArray(),
            acceptanceRecord = d.AcceptanceRecord is null ? null : new
            {
                state = d.AcceptanceRecord.State, path = d.AcceptanceRecord.Path, detail = d.AcceptanceRecord.Detail,
                outputs = d.AcceptanceRecord.Outputs.Select(o => new { name = o.Name, structureHash = o.StructureHash, artifactType = o.ArtifactType, artifactRef = o.ArtifactRef }).ToArray()
            },
            compiledHash = d.CompiledHash is null ? null : new { state = d.CompiledHash.State, value = d.CompiledHash.Value, detail = d.CompiledHash.Detail },
            declaredOutputCatalog = d.DeclaredOutputCatalog is null ? null : new
            {
                state = d.DeclaredOutputCatalog.State, path = d.DeclaredOutputCatalog.Path, recordCount = d.DeclaredOutputCatalog.RecordCount, unresolved = d.DeclaredOutputCatalog.Unresolved, detail = d.DeclaredOutputCatalog.Detail,
                outputs = d.DeclaredOutputCatalog.Outputs.Select(o => new { layerName = o.LayerName, plannedLayoutName = o.PlannedLayoutName, actualLayoutName = o.ActualLayoutName, realizedDrawingClass = o.RealizedDrawingClass, acceptedOutputArtifactType = o.AcceptedOutputArtifactType, acceptedOutputRef = o.AcceptedOutputRef, materiality = o.Materiality, deliveryClass = o.DeliveryClass, structureHashInputs = o.StructureHashInputs }).ToArray()
            },
            rectType = d.RectType is null ? null : new { state = d.RectType.State, detail = d.RectType.Detail, facts = d.RectType.Facts?.Select(f => new { key = f.Key, value = f.Value, note = f.Note }).ToArray() },
            determineExpectation = d.DetermineExpectation is null ? null : new { state = d.DetermineExpectation.State, subject = d.DetermineExpectation.Subject, expectation = d.DetermineExpectation.Expectation, confirmation = d.DetermineExpectation.Confirmation, clearedByActions = d.DetermineExpectation.ClearedByActions },
            planRevisionGuard = d.PlanRevisionGuard is null ? null : new { state = d.PlanRevisionGuard.State, detail = d.PlanRevisionGuard.Detail, entries = d.PlanRevisionGuard.Entries?.Select(e => new { layoutName = e.LayoutName, outputName = e.OutputName, currentHash = e.CurrentHash, acceptedHash = e.AcceptedHash, match = e.Match }).ToArray() },
            configValidity = d.ConfigValidity is null ? null : new
            {
                state = d.ConfigValidity.State, report = d.ConfigValidity.Report, detail = d.ConfigValidity.Detail,
                issues = d.ConfigValidity.Issues.Select(i => new { severity = i.Severity, file = i.File, fields = i.Fields, code = i.Code, detail = i.Detail }).ToArray()
            },
            titleFieldBinding = d.TitleFieldBinding is null ? null : new
            {
                state = d.TitleFieldBinding.State, json = d.TitleFieldBinding.Json, jsonKey = d.TitleFieldBinding.JsonKey, attribute = d.TitleFieldBinding.Attribute, detail = d.TitleFieldBinding.Detail,
                fields = d.TitleFieldBinding.Fields.Select(f => new { json = f.Json, jsonKey = f.JsonKey, attribute = f.Attribute, completeness = f.Completeness, observedValue = f.ObservedValue, detail = f.Detail }).ToArray()
            },
            configProviders = d.ConfigProviders.Select(p => new
            {
                providerId = p.ProviderId, kind = p.Kind, @protected = p.Protected, entityCount = p.EntityCount, detail = p.Detail,
                coverage = p.Coverage.Select(c => new { ownerCoverage = c.OwnerCoverage, declaresExposures = c.DeclaresExposures, protection = c.Protection, writePath = c.WritePath, detail = c.Detail }).ToArray(),
                evidence = p.Evidence.Select(e => new { name = e.Name, version = e.Version, source = e.Source, detail = e.Detail }).ToArray()
            }).ToArray(),
            observationTimings = d.ObservationTimings.Select(t => new { phase = t.Phase, elapsedMs = t.ElapsedMs }).ToArray(),
            recentRuns = d.RecentRuns is null ? null : new
            {
                hasErrors = d.RecentRuns.HasErrors, hasWarnings = d.RecentRuns.HasWarnings, detail = d.RecentRuns.Detail,
                events = d.RecentRuns.Events.Select(e => new { @event = e.Event, outcome = e.Outcome, elapsedMs = e.ElapsedMs, action = e.Action, stage = e.Stage, faultKind = e.FaultKind, errReason = e.ErrReason, observed = e.Observed }).ToArray()
            },
            compiledOutputs = d.CompiledOutputs.Select(o => new { name = o.Name, kind = o.Kind, file = o.File, sheet = o.Sheet, layoutBinding = o.LayoutBinding, viewHeights = o.ViewHeights }).ToArray(),
            standardSheetSize = d.StandardSheetSize is null ? null : new { templatePath = d.StandardSheetSize.TemplatePath, paperWidthRaw = d.StandardSheetSize.PaperWidthRaw, paperHeightRaw = d.StandardSheetSize.PaperHeightRaw, plotRotationRaw = d.StandardSheetSize.PlotRotationRaw, viewportPresent = d.StandardSheetSize.ViewportPresent, viewportWidthRaw = d.StandardSheetSize.ViewportWidthRaw, viewportHeightRaw = d.StandardSheetSize.ViewportHeightRaw },
            multiViewportChecklist = d.MultiViewportChecklist is null ? null : new { planMode = d.MultiViewportChecklist.PlanMode, sheetScope = d.MultiViewportChecklist.SheetScope, paperWidth = d.MultiViewportChecklist.PaperWidth, paperHeight = d.MultiViewportChecklist.PaperHeight, plotRotation = d.MultiViewportChecklist.PlotRotation, singleViewport = d.MultiViewportChecklist.SingleViewport },
            selectedViewportAssertion = d.SelectedViewportAssertion is null ? null : new { state = d.SelectedViewportAssertion.State, path = d.SelectedViewportAssertion.Path, detail = d.SelectedViewportAssertion.Detail },
            viewportGeometry = d.ViewportGeometry.Select(g => new
            {
                designator = g.Designator, viewportNumber = g.ViewportNumber, viewportStatus = g.ViewportStatus,
                center = g.Center is null ? null : new { x = g.Center.Xin, y = g.Center.Yin, unit = g.Center.Unit }, widthIn = g.WidthIn, heightIn = g.HeightIn, partial = g.Partial, realizedScale = g.RealizedScale, clipRectDeclared = g.ClipRectDeclared,
                sourceMetadataStatus = g.SourceMetadataStatus, bindingStatus = g.BindingStatus,
                sourceRef = g.SourceRef is null ? null : new { kind = g.SourceRef.Kind, fileName = g.SourceRef.FileName, filePath = g.SourceRef.FilePath },
                boundSourceRef = g.BoundSourceRef is null ? null : new { kind = g.BoundSourceRef.Kind, fileName = g.BoundSourceRef.FileName, filePath = g.BoundSourceRef.FilePath },
                hiddenLayers = g.HiddenLayers,
                center3D = g.Center3D is null ? null : new { x = g.Center3D.X, y = g.Center3D.Y, z = g.Center3D.Z }
            }).ToArray(),
            stateDiff = d.StateDiff is null ? null : new { priorMarksWritten = d.StateDiff.PriorMarksWritten, expectedHash = d.StateDiff.ExpectedHash, observedHash = d.StateDiff.ObservedHash, hashMatch = d.StateDiff.HashMatch, mutationCallsThisSession = d.StateDiff.MutationCallsThisSession, matched = d.StateDiff.Matched, detail = d.StateDiff.Detail },
            semanticDiff = d.SemanticDiff is null ? null : new { accepted = d.SemanticDiff.Accepted, current = d.SemanticDiff.Current, structurallyEqual = d.SemanticDiff.StructurallyEqual, bytesEqual = d.SemanticDiff.BytesEqual, mutationCallsThisSession = d.SemanticDiff.MutationCallsThisSession, semanticallyEqual = d.SemanticDiff.SemanticallyEqual, reason = d.SemanticDiff.Reason },
            impactDiff = d.ImpactDiff is null ? null : new { baseline = d.ImpactDiff.Baseline, current = d.ImpactDiff.Current, baselinePath = d.ImpactDiff.BaselinePath, mutationCallsThisSession = d.ImpactDiff.MutationCallsThisSession, detail = d.ImpactDiff.Detail, entities = d.ImpactDiff.Entities?.Select(e => new { path = e.Path, baselineIndexed = e.BaselineIndexed, baselineFingerprint = e.BaselineFingerprint, currentFingerprint = e.CurrentFingerprint, status = e.Status }).ToArray() },
            exclusionMask = d.ExclusionMask is null ? null : new { state = d.ExclusionMask.State, windows = d.ExclusionMask.Windows, coveragePercent = d.ExclusionMask.CoveragePercent, warningState = d.ExclusionMask.WarningState, unit = d.ExclusionMask.Unit, detail = d.ExclusionMask.Detail },
            exclusions = d.Exclusions.Select(e => new { rectId = e.RectId, kind = e.Kind, source = e.Source, provider = e.Provider, state = e.State, coverageState = e.CoverageState, unit = e.Unit, layoutName = e.LayoutName, outputName = e.OutputName, layer = e.Layer, xMin = e.XMin, yMin = e.YMin, xMax = e.XMax, yMax = e.YMax, area = e.Area }).ToArray()
        });
    }

    /// <summary>
    /// Combines raw log fact lines into operator-text groups for the sidebar's
    /// semantic log: the same fault repeated every timer tick is one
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
        // path-like token would otherwise produce.
        groups = HealthClassifier.GroupForDigest(lines).OrderBy(g => g.Summary, StringComparer.Ordinal).Select(g => (object)new
        {
            // Each group reports its line count, first and last times, and the fault fields of its
            // group. detail is the group's first raw line with leading and trailing double quotes
            // removed, so "abc" in quotes becomes abc. Separately, recent keeps at most
            // DigestRecentCap of the newest lines: with 25 lines and a cap of 10, Skip(15) keeps
            // the last ten. Math.Max keeps the skip at 0 when there are fewer lines than the cap.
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
    /// Why a sheet is restated — a pure function of the wire
    /// row: the flag matchline_sync_blocks is set on, or the exclusion
    /// endpoints disagreeing, named in prose. Read-only derivation.
    /// </summary>
    internal static List<string> ImpactReasons(McpSheetInfo e)
    {
        // Starts empty. A sheet that meets neither condition gets no reasons and counts as not
        // impacted in GetSheetImpacts.
        var reasons = new List<string>();
        // A sheet gets at most two reasons, one per check, always in this order. Several
        // matchline_sync_blocks impacts on one sheet still add only one reason.
        if (e.Impacts.Any(x => x.Code == "matchline_sync_blocks"))
            reasons.Add("a blocking seam claim touches this sheet's claimed exclusions");
        // Only the exact, case-sensitive status text "divergent" adds the second reason.
        if (e.ExclusionStatus == "divergent")
            reasons.Add("the two exclusion endpoints are divergent — resolution depends on the applied basis");
        return reasons;
    }

    private McpResponse GetSheetImpacts(McpRequest req, out string laneName)
    {
        // Same lane pattern as the other lane tools: the name is set for telemetry before any
        // refusal is returned.
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // ImpactScope.Parse returns null for a scope it does not recognize. The refusal then lists
        // both accepted scopes and echoes the value that was sent.
        var scope = ImpactScope.Parse(req.TryString("scope"));
        if (scope == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid,
            $"'scope' must be '{ImpactScope.ScopeWorking}' (edited working basis vs the applied plan snapshot, default) " +
            $"or '{ImpactScope.ScopeDisk}' (saved file on disk vs live tabs, read-only) — " +
            $"got '{req.TryString("scope")}'.");
        // The facade returns both the source of the comparison and the impact view, and both are
        // passed into the reply unchanged.
        var (source, view) = _f.GetSheetImpactsAsync(lane, scope.Value).GetAwaiter().GetResult();
        // impacted is derived from ImpactReasons rather than from the impacts list. A sheet whose
        // only impacts carry other codes, and whose status is not divergent, therefore lists those
        // impacts yet reports impacted false.
        return McpResponse.Success(new
        {
            lane = laneName,
            scope,
            source,
            planBasisAppliedHash = view.PlanBasisAppliedHash,
            layouts = view.Layouts.Select(e => new
            {
                sheetName = e.LayoutName,
                impacted = ImpactReasons(e).Count > 0,
                isEmpty = e.IsEmpty,
                exclusionStatus = e.ExclusionStatus,
                reasons = ImpactReasons(e),
                impacts = e.Impacts.Select(x => new { code = x.Code, fix = x.Fix, detail = x.Detail })
            }).ToArray()
        });
    }

    // One ViewportFrame entry: a plain-number rectangle with the
    // artifact's unit declared right beside it.
    private static object FrameSummaryView(McpViewportFrame f, McpUnitsInfo u) => new
    {
        designator = f.Designator,
        viewportNumber = f.ViewportNumber,
        viewportStatus = f.ViewportStatus,
        bindingStatus = f.BindingStatus,
        xMin = f.XMin, xMax = f.XMax, yMin = f.YMin, yMax = f.YMax,
        unit = u.Unit
    };

    /// <summary>
    /// The full view adds center, size, partial flag, realized scale and geometry source to the
    /// bounding box. Like the summary view, it takes its unit from the sheet's units object, not
    /// from the frame.
    /// </summary>
    private static object FrameView(McpViewportFrame f, McpUnitsInfo u) => new
    {
        designator = f.Designator,
        viewportNumber = f.ViewportNumber,
        viewportStatus = f.ViewportStatus,
        bindingStatus = f.BindingStatus,
        center = f.Center is null ? null : new { x = f.Center.Xin, y = f.Center.Yin, unit = f.Center.Unit },
        widthIn = f.WidthIn, heightIn = f.HeightIn, partial = f.Partial, realizedScale = f.RealizedScale,
        geometrySource = f.GeometrySource,
        xMin = f.XMin, xMax = f.XMax, yMin = f.YMin, yMax = f.YMax,
        unit = u.Unit
    };

    // ---------------------------------------------------------------------
    // Measurement sensors
    // ---------------------------------------------------------------------

    private McpResponse GetSheetFrames(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // The sheet filter is optional and is matched against layout names ignoring case.
        var only = req.TryString("sheet");
        // Only detail "full", in any case, selects full frames. Full output is refused unless a
        // single sheet is named, which keeps the large view to one sheet.
        var full = string.Equals(req.TryString("detail"), "full", StringComparison.OrdinalIgnoreCase);
        if (full && only == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, "verbosity 'full' requires 'sheet' (one sheet only)");
        var sheets = _f.GetSheetFramesAsync(lane).GetAwaiter().GetResult();
        var selected = only == null
            ? sheets
            : sheets.Where(x => string.Equals(x.LayoutName, only, StringComparison.OrdinalIgnoreCase)).ToArray();
        // A named sheet that matches nothing is refused rather than returned as an empty list.
        // With no filter, a lane without sheets gives an empty sheets array.
        if (only != null && selected.Length == 0)
            return McpResponse.Refusal(McpRefusal.ParameterInvalid, $"No sheet '{only}' in the lane.");
        // Units come from the first selected sheet and are applied to every sheet and frame in the
        // reply. With no sheets selected, units is null and no frame is projected.
        var u = selected.FirstOrDefault()?.Units;
        return McpResponse.Success(new
        {
            lane = lane == McpLane.Matchline ? "matchline" : "sheet",
            units = u == null ? null : new
            {
                unit = u.Unit,
                paperWidth = u.PaperWidth,
                paperHeight = u.PaperHeight,
                conversionFactors = u.ConversionFactors,
                conversionDecimals = u.ConversionDecimals
            },
            sheets = selected.Select(sf => new
            {
                sheetName = sf.LayoutName,
                active = sf.Active,
                paper = sf.Paper,
                plotRotation = sf.PlotRotation,
                viewports = sf.Viewports.Select(v => full ? FrameView(v, u!) : FrameSummaryView(v, u!)).ToArray()
            })
        });
    }

    // Point shape is validated here at the boundary too, so a bad call is a
    // parameter_invalid refusal rather than an exception escaping to stderr.
    // JSON numbers parse into double (never decimal) — fractional inches ride
    // through as plain raw number(double).
    private static bool TryPoint(McpRequest req, string objectName, out McpPoint p)
    {
        // Every field is required with its JSON kind: unit and designator are strings,
        // missingColumn is a boolean, and x and y are numbers. The first mismatch returns false
        // and leaves p at its default, so callers must not use p on false. An x sent as the string
        // "1.5" fails here.
        p = default!;
        if (!req.TryNamed(objectName, out var el) || el.ValueKind != JsonValueKind.Object) return false;
        if (!el.TryGetProperty("unit", out var u) || u.ValueKind != JsonValueKind.String) return false;
        if (!el.TryGetProperty("designator", out var d) || d.ValueKind != JsonValueKind.String) return false;
        if (!el.TryGetProperty("missingColumn", out var mc) || (mc.ValueKind != JsonValueKind.True && mc.ValueKind != JsonValueKind.False)) return false;
        if (!el.TryGetProperty("x", out var x) || x.ValueKind != JsonValueKind.Number) return false;
        if (!el.TryGetProperty("y", out var y) || y.ValueKind != JsonValueKind.Number) return false;
        p = new McpPoint(x.GetDouble(), y.GetDouble(), u.GetString()!, d.GetString()!, mc.GetBoolean());
        return true;
    }

    /// <summary>
    /// Reads frames for the resolved lane and asks JigQuery where the point falls for one
    /// designator slot or one named sheet. The reply is shaped by SnapView together with any
    /// calibration found for the view's unit.
    /// </summary>
    private McpResponse LocatePoint(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // JigTargetParser yields null unless exactly one of designator or sheet is given. Its Kind
        // then decides which of the two JigQuery arguments receives the key; the other is passed
        // as null.
        var target = JigTargetParser.Parse(req);
        if (target == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid,
            "Exactly one of 'designator' (a 0-9 slot) or 'sheet' (a sheet NAME) is required.");
        // Once TryPoint succeeds, the pattern only binds the coordinates to px and py for the
        // point built below.
        if (!TryPoint(req, "point", out var pt) || (double?)pt.X is not { } px || (double?)pt.Y is not { } py)
            return McpResponse.Refusal(McpRefusal.ParameterInvalid,
                "'point' is required as {x, y, unit, designator, missingColumn}; x and y must be JSON numbers (decimal inches allowed) and 'missingColumn' must be true or false.");
        var frames = _f.GetSheetFramesAsync(lane).GetAwaiter().GetResult();
        var view = JigQuery.LocatePoint(frames, lane,
            target.Kind == JigTargetKind.Designator ? target.Key : null,
            target.Kind == JigTargetKind.Sheet ? target.Key : null,
            new MatchlinePoint(px, py, pt.Unit!, pt.Designator!, pt.MissingColumn), laneName);
        // Calibration is looked up by the view's unit first, then by the measurement key derived
        // from that unit. It stays null when the view has no unit or neither key is in the ledger.
        var calibration = view.Unit == null ? null :
            (GeometryLedger.Lookup(view.Unit) ?? GeometryLedger.Lookup(GeometryLedger.MeasurementKeyFor(view.Unit)))?.Calibration;
        return McpResponse.Success(SnapView(view, calibration));
    }

    private McpResponse IsLabelSafe(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        laneName = lane == McpLane.Matchline ? "matchline" : "sheet";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        // Target and anchor are parsed exactly as in LocatePoint, so both tools accept and refuse
        // the same shapes.
        var target = JigTargetParser.Parse(req);
        if (target == null) return McpResponse.Refusal(McpRefusal.ParameterInvalid,
            "Exactly one of 'designator' (a 0-9 slot) or 'sheet' (a sheet NAME) is required.");
        // The anchor is read through the same TryPoint parser, from the 'anchor' object.
        if (!TryPoint(req, "anchor", out var pt) || (double?)pt.X is not { } px || (double?)pt.Y is not { } py)
            return McpResponse.Refusal(McpRefusal.ParameterInvalid,
                "'anchor' is required as a JSON-number point ({x, y, unit, designator, missingColumn}; decimal inches allowed).");
        // textWidth and textHeight are required numbers in the anchor's unit. A value sent as the
        // string "2" is refused rather than converted.
        if (!req.TryNamed("textWidth", out var tw) || tw.ValueKind != JsonValueKind.Number)
            return McpResponse.Refusal(McpRefusal.ParameterInvalid,
                "'textWidth' is required as a JSON number (width of the text block about the anchor, same unit as the anchor; decimal allowed).");
        if (!req.TryNamed("textHeight", out var th) || th.ValueKind != JsonValueKind.Number)
            return McpResponse.Refusal(McpRefusal.ParameterInvalid,
                "'textHeight' is required as a JSON number (height of the text block, same unit; decimal allowed).");
        // clearance must be present as a JSON string. Its name is then mapped to a kind through
        // CheckedClearances.Names, and any other spelling is refused with the raw value echoed
        // back.
        if (!req.TryNamed("clearance", out var ck) || ck.ValueKind != JsonValueKind.String)
            return McpResponse.Refusal(McpRefusal.ParameterInvalid,
                "'clearance' is required — exactly one of 'built-in', 'contractual', 'published', or 'observed'.");
        var clearanceRaw = ck.GetString();
        if (!CheckedClearances.Names.TryGetValue(clearanceRaw ?? "", out var kind))
            return McpResponse.Refusal(McpRefusal.ParameterInvalid,
                $"Unknown 'clearance' '{clearanceRaw}' — expected 'built-in', 'contractual', 'published', or 'observed'.");
        // The three clearance values start from JigQuery's defaults. Each optional override
        // replaces its default only when present as a number, and a present non-number is refused
        // rather than ignored.
        double builtIn = JigQuery.DefaultSafetyBorder, contractual = JigQuery.ContractualClearance, published = JigQuery.PublishedBandClearance;
        if (req.TryNamed("builtInClearance", out var cb))
        {
            if (cb.ValueKind != JsonValueKind.Number)
                return McpResponse.Refusal(McpRefusal.ParameterInvalid, "'builtInClearance' must be a JSON number when present.");
            builtIn = cb.GetDouble();
        }
        if (req.TryNamed("contractualClearance", out var cc))
        {
            if (cc.ValueKind != JsonValueKind.Number)
                return McpResponse.Refusal(McpRefusal.ParameterInvalid, "'contractualClearance' must be a JSON number when present.");
            contractual = cc.GetDouble();
        }
        if (req.TryNamed("publishedClearance", out var cp))
        {
            if (cp.ValueKind != JsonValueKind.Number)
                return McpResponse.Refusal(McpRefusal.ParameterInvalid, "'publishedClearance' must be a JSON number when present.");
            published = cp.GetDouble();
        }
        // Frames are read only after every parameter has passed, so a parameter refusal never
        // costs a frame read.
        var frames = _f.GetSheetFramesAsync(lane).GetAwaiter().GetResult();
        // The chosen clearance kind travels with all three clearance values, so JigQuery receives
        // every value and the kind that selects among them.
        var view = JigQuery.IsLabelSafe(frames, lane,
            target.Kind == JigTargetKind.Designator ? target.Key : null,
            target.Kind == JigTargetKind.Sheet ? target.Key : null,
            new MatchlinePoint(px, py, pt.Unit!, pt.Designator!, pt.MissingColumn),
            tw.GetDouble(), th.GetDouble(), builtIn, contractual, published, laneName, kind);
        // JigQuery can itself report parameter_invalid. If the request carries clearanceValue, the
        // refusal names that field; otherwise the view's basis text becomes the refusal message.
        if (view.Refusal == "parameter_invalid")
        {
            return req.TryNamed("clearanceValue", out _)
                ? McpResponse.Refusal(McpRefusal.ParameterInvalid, "'clearanceValue' must be a non-negative JSON number when present.")
                : McpResponse.Refusal(McpRefusal.ParameterInvalid, view.Basis!);
        }
        // Copies the view. Band, slot, distances and the checked clearance are null when the view
        // lacks them, and each distance is reduced to its bare value. A missing breached list is
        // reported as an empty array.
        return McpResponse.Success(new
        {
            lane = view.Lane,
            sheet = view.Sheet,
            designator = view.Designator,
            safe = view.Safe,
            basis = view.Basis,
            source = view.Source,
            mtime = view.Mtime,
            unit = view.Unit,
            band = view.Band is null ? null : new
            {
                unit = view.Band.Unit,
                designator = view.Band.Designator,
                sheetXMin = view.Band.SheetXMin,
                sheetYMin = view.Band.SheetYMin,
                sheetXMax = view.Band.SheetXMax,
                sheetYMax = view.Band.SheetYMax,
                viewportXMin = view.Band.ViewportXMin,
                viewportYMin = view.Band.ViewportYMin,
                viewportXMax = view.Band.ViewportXMax,
                viewportYMax = view.Band.ViewportYMax
            },
            slot = view.Slot == null ? null : new
            {
                designator = view.Slot.Designator,
                containmentBox = new { xMin = view.Slot.ContainmentBox.XMin, yMin = view.Slot.ContainmentBox.YMin, xMax = view.Slot.ContainmentBox.XMax, yMax = view.Slot.ContainmentBox.YMax }
            },
            distances = view.Distances == null ? null : new
            {
                innerEdge = view.Distances.InnerEdge?.Value,
                outerEdge = view.Distances.OuterEdge?.Value,
                widthInner = view.Distances.WidthInner?.Value,
                widthOuter = view.Distances.WidthOuter?.Value,
                heightInner = view.Distances.HeightInner?.Value,
                heightOuter = view.Distances.HeightOuter?.Value
            },
            compoundShape = view.CompoundShape,
            checkedClearance = view.Checked == null ? null : new
            {
                kind = view.Checked.Kind,
                name = view.Checked.Name,
                value = view.Checked.Value,
                calibratable = view.Checked.Calibratable
            },
            breachedEdges = view.Breached ?? Array.Empty<string>(),
            rows = view.Rows?.Select(r => SnapRowView(r, view.Unit ?? "")).ToArray()
        });
    }

    // ---------------------------------------------------------------------
    // Matchline pass tools
    // ---------------------------------------------------------------------

    private static object SeamView(McpSeamInfo s, string unit) => new
    {
        a = $"{s.A.Sheet}#{s.A.Designator}",
        b = $"{s.B.Sheet}#{s.B.Designator}",
        offset = s.Offset
    };

    private McpResponse GetMatchlinePlan(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        // The reported lane name is always "matchline" here, whatever lane was resolved.
        laneName = "matchline";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var only = req.TryString("sheet");
        var seams = _f.GetMatchlinePlanAsync().GetAwaiter().GetResult();
        // A sheet filter must appear on one side of at least one seam, compared with exact case,
        // or the call is refused before connectivity is computed.
        if (only != null && !seams.Any(s => s.A.Sheet == only || s.B.Sheet == only))
            return McpResponse.Refusal(McpRefusal.ParameterInvalid, $"No seam described for sheet '{only}'.");
        // Connectivity is computed over all seams before filtering, so a component kept for the
        // sheet still reports its full columns, sheets, spine and cycle state.
        var reports = MatchlineConnectivity.Report(seams);
        if (only != null)
        {
            // The component filter matches the sheet in each report's path ignoring case, while
            // the seam filter uses exact equality.
            reports = reports.Where(r => r.Path.Contains(only, StringComparer.OrdinalIgnoreCase)).ToList();
            seams = seams.Where(s => s.A.Sheet == only || s.B.Sheet == only).ToList();
        }
        // units lists each distinct seam unit once, so a plan with mixed units shows more than one
        // entry. Each seam is written as "sheet#designator" pairs: sheet S1 with designator 4
        // becomes "S1#4".
        return McpResponse.Success(new
        {
            lane = "matchline",
            units = seams.Select(s => s.Unit).Distinct().ToArray(),
            seams = seams.Select(s => SeamView(s, s.Unit)).ToArray(),
            components = reports.Select(r => new
            {
                columns = r.Columns,
                sheets = r.Sheets,
                spineComplete = r.SpineComplete,
                cycle = r.Cycle
            }).ToArray()
        });
    }

    // 'full': when the call depends on defaulted clearance values,
    // the effective values are named so an audit never has to read site code.
    private static McpSeamConstraints ReadConstraints(McpRequest req)
    {
        // Avoid entries that are not objects, or that lack a string sheet, a string designator or
        // a numeric stationChainInches, are skipped silently rather than refused. An avoid value
        // that is not an array is ignored altogether.
        var avoid = new List<McpAvoidStation>();
        if (req.TryNamed("avoid", out var arr) && arr.ValueKind == JsonValueKind.Array)
            foreach (var e in arr.EnumerateArray())
            {
                if (e.ValueKind != JsonValueKind.Object
                    || !e.TryGetProperty("sheet", out var sp) || sp.ValueKind != JsonValueKind.String
                    || !e.TryGetProperty("designator", out var dp) || dp.ValueKind != JsonValueKind.String
                    || !e.TryGetProperty("stationChainInches", out var sc) || sc.ValueKind != JsonValueKind.Number) continue;
                avoid.Add(new McpAvoidStation(sp.GetString()!, dp.GetString()!, sc.GetDouble()));
            }
        // The gap tolerance keeps the planner's default unless a numeric gapToleranceInches is
        // supplied; a non-numeric value is ignored.
        double gap = MatchlineChainPlanner.DefaultGapTolerance;
        int? steps = null;
        if (req.TryNamed("gapToleranceInches", out var g) && g.ValueKind == JsonValueKind.Number) gap = g.GetDouble();
        // maxPlateauSteps stays null when absent or non-numeric. A fractional or out-of-range
        // number makes GetInt32 throw, and ExecuteAsync reports that as a fault.
        if (req.TryNamed("maxPlateauSteps", out var p) && p.ValueKind == JsonValueKind.Number) steps = p.GetInt32();
        return new McpSeamConstraints(avoid, gap, steps);
    }

    /// <summary>
    /// Stations and blocked-reason values are rounded to four decimals, so 12.345678 becomes
    /// 12.3457, and each is tagged with the plan's single unit. pairInches is copied into a fresh
    /// two-element array. Each clearance's provenance reads "observed" when the constraints left it
    /// null and "caller settled" otherwise.
    /// </summary>
    private static object PlanView(McpSeamPlan plan, string unit, string laneName, McpSeamConstraints c) => new
    {
        lane = laneName,
        unit,
        proposals = plan.Proposals.Select(s => new
        {
            pair = s.Pair,
            pairInches = new double[] { s.PairInches[0], s.PairInches[1] },
            glued = s.Glued,
            viaSeamInches = s.ViaSeamInches,
            direction = s.Direction,
            residual = s.Residual
        }).ToArray(),
        blockedSeams = plan.Blocked.Select(s => new
        {
            seam = SeamView(s.Seam, unit),
            reasons = s.Reasons.Select((r, i) => new
            {
                code = r.Code,
                detail = r.Detail,
                kind = r.UnitKind,
                value = r.Value == null ? null : (double?)Math.Round(r.Value.Value, 4),
                unit = unit
            }).ToArray()
        }).ToArray(),
        avoidedStations = plan.AvoidedStations.Select(a => new
        {
            sheet = a.Sheet,
            designator = a.Designator,
            station = Math.Round(a.Station, 4),
            unit,
            why = a.Why
        }).ToArray(),
        glueConflicts = plan.GlueConflicts.Select(g => new
        {
            components = g.Components,
            adjustments = g.Adjustments
        }).ToArray(),
        plateausSkipped = plan.Plateaus.Select(p => new
        {
            sheet = p.Sheet,
            fromDesignator = p.FromDesignator,
            toDesignator = p.ToDesignator,
            stationStart = Math.Round(p.StationStart, 4),
            stationEnd = Math.Round(p.StationEnd, 4),
            unit,
            why = p.Why
        }).ToArray(),
        // Single source of truth: the effective
        // clearance values the planner applied, named so a captured response
        // never leaves the auditor reconstructing behavior from code. A
        // defaulted clearance is also native-loaded when the host still holds
        // its runtime value (provenance 'observed').
        effectiveConstraints = new
        {
            gapToleranceInches = c.GapToleranceInches,
            builtInClearance = c.BuiltInClearance,
            contractualClearance = c.ContractualClearance,
            publishedClearance = c.PublishedBandClearance,
            provenance = new
            {
                builtInClearance = c.BuiltInClearance == null ? "observed" : "caller settled",
                contractualClearance = c.ContractualClearance == null ? "observed" : "caller settled",
                publishedClearance = c.PublishedBandClearance == null ? "observed" : "caller settled"
            }
        }
    };

    private McpResponse ProposeMatchlines(McpRequest req, out string laneName)
    {
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        // The reported lane name is fixed to "matchline", as in the other matchline tools.
        laneName = "matchline";
        if (refusal != null) return McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal);
        var c = ReadConstraints(req);
        var seams = _f.GetMatchlinePlanAsync().GetAwaiter().GetResult();
        // The plan's unit is the first distinct seam unit, or "" when there are no seams. The
        // avoid tolerance is taken for that unit.
        var unit = seams.Select(s => s.Unit).Distinct().FirstOrDefault() ?? "";
        // A stop is avoided when sheet and designator match ignoring case and the station lies
        // within the unit's tolerance; the first matching entry's Why is returned. With a
        // tolerance of 0.05, an avoid at 48.00 matches a stop at 48.03 but not one at 48.10.
        var plan = MatchlineChainPlanner.Plan(seams, isAvoided: stop =>
        {
            foreach (var a in c.Avoid)
                if (string.Equals(a.Sheet, stop.Sheet, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(a.Designator, stop.Designator, StringComparison.OrdinalIgnoreCase)
                    && Math.Abs(a.StationChainInches - stop.Station) <= c.Tolerance(unit))
                    return a.Why;
            return null;
        }, gapTolerance: c.GapToleranceInches, builtInClearance: c.BuiltInClearance,
        contractualClearance: c.ContractualClearance, publishedClearance: c.PublishedBandClearance, maxPlateauSteps: c.MaxPlateauSteps);
        // Read-only: the plan is only projected, and nothing is written to the drawing.
        return McpResponse.Success(PlanView(plan, unit, laneName, c));
    }

    // Native apply: one mover at a time, committing its whole plateau
    // set under one agent trail via the owning editor; responses carry the
    // per-move observation ('simulated: false' means a real move happened).
    private async Task<(McpResponse, string)> ApplyMatchlinesAsync(McpRequest req)
    {
        // The lane name is fixed before resolution, so even a lane refusal is recorded under
        // "matchline".
        string laneName = "matchline";
        var lane = ResolveLane(req.TryString("lane"), out var refusal);
        if (refusal != null) return (McpResponse.Refusal(McpRefusal.ParameterInvalid, refusal), laneName);
        var c = ReadConstraints(req);
        // The plan is rebuilt from the current seams and the request's constraints exactly as
        // propose_matchlines builds it. Identical seams and constraints therefore give the same
        // plan and hash.
        var seams = _f.GetMatchlinePlanAsync().GetAwaiter().GetResult();
        var unit = seams.Select(s => s.Unit).Distinct().FirstOrDefault() ?? "";
        var plan = MatchlineChainPlanner.Plan(seams, isAvoided: stop =>
        {
            foreach (var a in c.Avoid)
                if (string.Equals(a.Sheet, stop.Sheet, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(a.Designator, stop.Designator, StringComparison.OrdinalIgnoreCase)
                    && Math.Abs(a.StationChainInches - stop.Station) <= c.Tolerance(unit))
                    return a.Why;
            return null;
        }, gapTolerance: c.GapToleranceInches, builtInClearance: c.BuiltInClearance,
        contractualClearance: c.ContractualClearance, publishedClearance: c.PublishedBandClearance, maxPlateauSteps: c.MaxPlateauSteps);
        // Gates run in a fixed order and the first failure wins: no proposals, blocked seams, glue
        // conflicts, missing hashes, then hash mismatches. No batch is applied until all of them
        // pass. With no proposals, the refusal is parameter_invalid if the request carried an
        // unexpected parameter, else not_found.
        if (plan.Proposals.Count == 0)
            return (McpResponse.Refusal(req.UnexpectedParameter != null ? McpRefusal.ParameterInvalid : McpRefusal.NotFound,
                req.UnexpectedParameter != null ? $"Unexpected parameter '{req.UnexpectedParameter}'." : "No blocking plan content: nothing to apply."), laneName);
        if (plan.Blocked.Count > 0) return (McpResponse.Refusal(McpRefusal.ConfigInvalid, "Admission failed — no bulk edit may clear a blocker."), laneName);
        if (plan.GlueConflicts.Count > 0) return (McpResponse.Refusal(McpRefusal.ConfigInvalid, "Glue conflict — one named repair target may not have two required values."), laneName);
        // Both hash strings must be supplied before either comparison runs.
        if (!HashGuard.Supplied(req.TryString("expectedPlanHash")) || !HashGuard.Supplied(req.TryString("expectedPlanBasisHash")))
            return (McpResponse.Refusal(McpRefusal.ConfigInvalid, "'expectedPlanHash' and 'expectedPlanBasisHash' must be JSON strings that are present and non-empty."), laneName);
        string? wantedPlanHash = req.TryString("expectedPlanHash");
        // expectedPlanHash and expectedPlanBasisHash are both compared with plan.Hash, so the
        // caller must send that same value in both. Any change in seams or constraints since the
        // value was obtained changes plan.Hash and refuses the call.
        if (wantedPlanHash != plan.Hash) return (McpResponse.Refusal(McpRefusal.ConfigInvalid,
            "Refused: the supplied 'expectedPlanHash' is not the canonical matchline basis hash for the current seam and effective-constraint set."), laneName);
        if (req.TryString("expectedPlanBasisHash") != plan.Hash) return (McpResponse.Refusal(McpRefusal.ConfigInvalid,
            "Refused: the supplied 'expectedPlanBasisHash' does not match the canonical matchline basis hash for the effective seam proposal."), laneName);
        // applied counts slots in batches already committed. batches counts attempted batches,
        // including one that is refused.
        int applied = 0, batches = 0;
        foreach (var stage in plan.Stages)
        {
            // Progress goes to the _onError sink. batches + 1 numbers the batch about to be
            // applied, and the chain target is shown to three decimals.
            _onError?.Invoke($"matchline stage {batches + 1}: settling {stage.DesignatorsTouched.Length} slots at {stage.ChainTarget:0.###}");
            // Batches run strictly one after another, each awaited before the next starts.
            var r = await _f.ApplyPlateauBatchAsync(lane, stage.Sheet, stage.ChainTarget, stage.DesignatorsTouched, null).ConfigureAwait(false);
            batches++;
            // A refused batch stops the loop and returns a fault naming its plateau number and
            // sheet; this method issues no undo for earlier batches. The count shows slots applied
            // so far against the refused batch's size: batches of 3 and 2 slots with the second
            // refused report plateau 2 and "3/2".
            if (!r.Applied) return (McpResponse.Fault($"Stage refused (plateau {batches}, sheet {stage.Sheet}): " + (r.Refusal ?? "the editing engine declined") +
                $" — applied so far: {applied}/{stage.DesignatorsTouched.Length} on the faulting batch."), laneName);
            // Added only after a batch succeeds, so batches of 3 and 2 slots that both succeed
            // yield applied 5 and plateaus 2.
            applied += stage.DesignatorsTouched.Length;
            _onError?.Invoke($"matchline stage {batches}: applied {applied}");
        }
        // The success reply carries the batch and slot counts. simulated false and saved true are
        // fixed values in this reply.
        return (McpResponse.Success(new
        {
            lane = "matchline",
            plateaus = batches,
            applied,
            simulated = false,
            saved = true,
            trail = "agent-committed",
            observation = "Applied and saved under the editor's agent trail; the proposal basis revision is the reported preserved plan basis (simulated:false)."
        }), laneName);
    }
}
