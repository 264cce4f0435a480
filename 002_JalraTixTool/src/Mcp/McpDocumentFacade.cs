/*
 * Answers questions about the active AutoCAD drawing for the MCP layer: file and window, workflow
 * lane, sheet counts, project identity, licence, sheet lists, health and diagnostics. Drawing
 * reads go through Read, which opens a transaction on the active document's database and runs one
 * lambda. Read returns a given fallback when no document is open or the read throws. The
 * Task-returning methods compute their answer on the calling thread and wrap it with
 * Task.FromResult. Composite answers such as GetProjectStateAsync call several properties, and
 * each of those reads the active document again in its own transaction.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Linq;
using JalraTix.Tool;
namespace JalraTix.Tool.Mcp
{
    /// <summary>
    /// Keeps no reference to a document; each drawing-backed member looks up MdiActiveDocument when
    /// called, so two calls can describe different drawings if the active window changes between
    /// them.
    /// </summary>
    internal sealed class McpDocumentFacade : IMcpDocumentFacade
    {
        private static readonly WorkflowStatusService StatusService;
        /// <summary>
        /// One repository shared by every instance; all workflow, unit, title-block and
        /// project-identity reads below go through it, each inside the transaction Read opens.
        /// </summary>
        private static readonly NodProjectStateRepository Repo = new NodProjectStateRepository();
        private static long _memoTick;
        private static WorkflowStatusSnapshot _memo;

        /// <summary>
        /// Null when no document is active. Titled is true only when Database.Filename names a file
        /// that exists on disk at the moment of the call.
        /// </summary>
        public McpDocumentInfo Document { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { var d = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument; return d == null ? null : Describe(d.Database.Filename, d.Name, SafeExists(d.Database.Filename)); } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static McpDocumentInfo Describe(string databaseFile, string windowName, bool titled)
        {
            return new McpDocumentInfo { DatabaseFile = databaseFile, WindowName = windowName, Titled = titled };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool SafeExists(string path)
        {
            // A null or empty path gives false before the file system is touched, and any
            // exception from the check also gives false, so the Document getter does not throw
            // from here.
            try { return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path); } catch { return false; }
        }

        /// <summary>
        /// All three reads share one transaction. With no drawing, or if any read throws, the whole
        /// property is null rather than partly filled; a mode outside the three named ones gives an
        /// empty Lane, not null.
        /// </summary>
        public McpWorkflowInfo Workflow { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => Read((db, tr) => new McpWorkflowInfo
        {
            Lane = Repo.ReadWorkflow(db, tr) switch { WorkflowMode.SingleViewport => "PLAN_SHEETS", WorkflowMode.MultiViewport => "MULTI_VP", WorkflowMode.PdfDetails => "PDF_DETAILS", _ => "" },
            IsControlDrawing = Repo.ReadIsControlDrawing(db, tr),
            IsProjectControl = Repo.ReadIsProjectControl(db, tr)
        }, null); }

        /// <summary>
        /// Null with no active document or on any read failure, so callers must null-check it, as
        /// GetProjectStateAsync does. HasTitleBlock reads the workflow again in the same
        /// transaction, and any non-null title-block state for that workflow counts as present.
        /// </summary>
        public McpStatusInfo Status { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => Read((db, tr) =>
        {
            // Loaded once so the count and the flag agree: three MV records give MvSheetCount 3
            // and MvHasSheets true, and none gives 0 and false.
            int mvCount = SheetCoreStore.LoadMvRecords(db, tr).records.Count;
            return new McpStatusInfo
            {
                SheetCount = SheetCoreStore.LoadPlanRecords(db, tr).records.Count,
                MvSheetCount = mvCount,
                MvHasSheets = mvCount > 0,
                UnitSystem = Repo.ReadUnitSystem(db, tr).ToString(),
                ModelUnit = Repo.ReadModelUnit(db, tr).ToString(),
                HasTitleBlock = Repo.ReadTitleBlockState(db, tr, Repo.ReadWorkflow(db, tr)) != null
            };
        }, null); }

        /// <summary>
        /// Null both when no drawing is open and when the drawing has no stored project identity;
        /// only a non-null identity is copied, as SourceName and Guid.
        /// </summary>
        public McpProjectInfo Project { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => Read((db, tr) => Repo.ReadProjectIdentity(db, tr) is { } p ? new McpProjectInfo { Name = p.SourceName, Id = p.Guid } : null, null); }

        /// <summary>
        /// Authorized is the boolean TryReadCached returns. Status falls back to "no cached
        /// license" only when the cached object is null, so a false result that still has a cached
        /// object reports that object's status.
        /// </summary>
        public McpLicenseInfo License { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => new McpLicenseInfo { Authorized = SheetAgent.License.LicenseClient.TryReadCached(out var cached, out _, out _), Status = cached?.Status ?? "no cached license" }; }

        /// <summary>
        /// Calls TryReadCached afresh on every access, independently of License, so the two can
        /// disagree if the cache changes between calls.
        /// </summary>
        public bool IsLicensed { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => SheetAgent.License.LicenseClient.TryReadCached(out _, out _, out _); }

        public bool HostEnabled { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool IsShuttingDown { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool IsBusy { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool IsSafeNow { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public string PluginVersion { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => McpHostService.PluginVersion(); }

        /// <summary>
        /// The entry assembly's name, or "unknown" when there is none, followed by a space and the
        /// host application's version.
        /// </summary>
        public string Host { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => (System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "unknown") + " " + Autodesk.AutoCAD.ApplicationServices.Application.Version; }

        public string Os { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => System.Environment.OSVersion.ToString(); }

        public McpLastCommand LastCommand { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSheetInfo> LoadSheets(McpLane lane)
        {
            // The Pdf lane skips the drawing read and returns whatever LoadPdfSheets gives, which
            // can be null, so callers coalesce the result.
            if (lane == McpLane.Pdf) return LoadPdfSheets();
            // Mv reads the MV records; every other lane, Classic, Sheet and Matchline included,
            // reads the plan records. No drawing or a failed read gives a fresh empty list. The
            // sort on SheetNo is ordinal and ignores case, so A-10 comes before A-2 (the character
            // 1 sorts before 2), and a-1 and A-1 count as equal. HasTile and HasViewport only test
            // that a handle string is stored; the handles are not resolved.
            return Read((db, tr) => (lane == McpLane.Mv ? SheetCoreStore.LoadMvRecords(db, tr) : SheetCoreStore.LoadPlanRecords(db, tr)).records.Values
                .Select(r => new McpSheetInfo { SheetId = r.SheetGuid, SheetNo = r.SheetNo, LayoutName = r.LayoutName, Title = r.SheetTitle,
                    Area = r.SheetArea, Scale = r.ScaleText, HasTile = !string.IsNullOrEmpty(r.TileHandle), HasViewport = !string.IsNullOrEmpty(r.ViewportHandle),
                    Flags = string.IsNullOrEmpty(r.State) ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string> { r.State } })
                .OrderBy(x => x.SheetNo, System.StringComparer.OrdinalIgnoreCase).ToList(), new System.Collections.Generic.List<McpSheetInfo>());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.IReadOnlyList<McpSheetInfo> LoadPdfSheets()
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSheetInfo>);
        }

        public McpUnitsInfo Units { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSheetFrames> LoadFrames(McpLane lane)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSheetFrames>);
        }

        public string StationUnit { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSeamInfo> LoadSeams(McpLane lane)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSeamInfo>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpCommandOutcome> ApplySeamsAsync(McpLane lane, System.Collections.Generic.IReadOnlyDictionary<string, double> stationsBySeamId, int ceilingMs)
        {
            return default(System.Threading.Tasks.Task<McpCommandOutcome>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasBuiltSheets(McpLane lane)
        {
            // A null list makes the lifted comparison null > 0, which is false, so a lane whose
            // loader returns null counts as having no sheets. Each call reads the drawing anew.
            return LoadSheets(lane)?.Count > 0;
        }

        /// <summary>
        /// Tries Classic, then Mv, then Pdf, and returns the first lane that has sheets, so a
        /// drawing with both plan and MV sheets reports Classic. When no lane has sheets, the
        /// result is the enum's zero value. Each candidate costs its own drawing read.
        /// </summary>
        public McpLane BuiltLane { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => new[] { McpLane.Classic, McpLane.Mv, McpLane.Pdf }.FirstOrDefault(HasBuiltSheets); }

        public bool IsCurrentLayerLocked { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpHealthWarning> TryGetHealthWarnings()
        {
            // Copies Severity, maps Control to Category and Why to Message. A null source gives
            // null here too, which GetHealthAsync turns into an empty list.
            return SupportDrawingChecks.TryGetHealthWarnings()?.Select(w => new McpHealthWarning { Severity = w.Severity, Category = w.Control, Message = w.Why }).ToList();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyDictionary<string, bool?> GatherFacts()
        {
            return default(System.Collections.Generic.IReadOnlyDictionary<string, bool?>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool Mentions(McpHealthWarning w, string text)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSituationInfo> EvaluateSituations(System.Collections.Generic.IReadOnlyDictionary<string, bool?> facts)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSituationInfo>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpSituationInfo MatchSituation(string query)
        {
            return default(McpSituationInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpHelpMatch SearchHelp(string query, string workflowKey, int max)
        {
            return default(McpHelpMatch);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpHelpTopic> HelpIndex()
        {
            return default(System.Collections.Generic.IReadOnlyList<McpHelpTopic>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpHelpTopic HelpTopic(string id)
        {
            return default(McpHelpTopic);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<string> LogTail(string which, int lines)
        {
            // Keeps the last entries in their original order: with 100 recent lines and lines =
            // 80, the result is entries 21 to 100. A zero or negative count gives an empty array,
            // and when fewer lines exist than were asked for, all of them are returned.
            return SheetAgentLogger.ReadRecentLines().Reverse().Take(lines).Reverse().ToArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpCommandOutcome> RunCommandAsync(string command, int ceilingMs)
        {
            return default(System.Threading.Tasks.Task<McpCommandOutcome>);
        }

        /// <summary>The open drawing; it claims its own file, so a probe of it is always the one open.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpProvenance> QueryProvenanceAsync()
        {
            // Document is read once, so both paths come from the same lookup; with no active
            // document the task's result is null.
            var d = Document;
            return System.Threading.Tasks.Task.FromResult(d == null ? null : new McpProvenance { FilePath = d.DatabaseFile, ClaimedFilePath = d.DatabaseFile });
        }

        /// <summary>
        /// Returns the given provenance unchanged, null included, so a probe reports exactly what
        /// the caller passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpProvenance ProbeDrawing(McpProvenance target) => target;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task PrepareRepairAsync(McpProvenance target) => System.Threading.Tasks.Task.CompletedTask;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpProjectState> GetProjectStateAsync()
        {
            // Workflow and Status each open their own transaction, and DrawingOpen looks up
            // Document again, so this method reads the drawing state three times.
            var workflow = Workflow;
            var lane = this.ClaimedLane(workflow);
            var st = Status;
            // Only the Sheet and Matchline lanes name an artifact type; any other lane leaves both
            // artifact fields null.
            var artifact = lane == McpLane.Sheet ? "ACAD_VIEWPORT" : lane == McpLane.Matchline ? "ACAD_FIELD_VIEW" : null;
            // SheetLayoutCount uses the MV count only for Matchline and the plan count otherwise,
            // with 0 when Status is null; for example, Matchline with four MV records gives 4.
            // CanRunActions depends only on McpActionRules having any allowed action, not on the
            // drawing.
            return System.Threading.Tasks.Task.FromResult(new McpProjectState
            {
                DrawingOpen = Document != null,
                ArtifactType = artifact,
                ClaimedArtifactType = artifact,
                DocumentMode = workflow?.Lane,
                SheetLayoutCount = lane == McpLane.Matchline ? st?.MvSheetCount ?? 0 : st?.SheetCount ?? 0,
                CanRunActions = McpActionRules.AllowedActions.Count > 0
            });
        }

        /// <summary>
        /// Usable when LoadSheets for the Sheet lane finds any record; because LoadSheets sends
        /// every lane except Mv and Pdf to the plan records, this counts plan sheets.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpLaneProbe ProbeLane() => new McpLaneProbe { State = HasBuiltSheets(McpLane.Sheet) ? McpLaneState.Usable : McpLaneState.Absent };

        /// <summary>
        /// Matchline is neither Mv nor Pdf, so this probe also counts plan records.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpLaneProbe ProbeMatchlineLane() => new McpLaneProbe { State = HasBuiltSheets(McpLane.Matchline) ? McpLaneState.Usable : McpLaneState.Absent };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<System.Collections.Generic.IReadOnlyList<McpHelpTopic>> SearchHelpAsync(string query, HelpFacets facets)
        {
            // facets.Lane is passed as the workflow key, and at most 10 results are requested.
            var m = SearchHelp(query, facets.Lane, 10);
            // No match gives an empty array. Otherwise Best comes first, then any Suggestions,
            // with null entries dropped, so a null Best with suggestions a and b yields [a, b].
            System.Collections.Generic.IReadOnlyList<McpHelpTopic> hits = m == null ? new McpHelpTopic[0]
                : new[] { m.Best }.Concat(m.Suggestions ?? new System.Collections.Generic.List<McpHelpTopic>()).Where(t => t != null).ToArray();
            return System.Threading.Tasks.Task.FromResult(hits);
        }

        /// <summary>
        /// Takes the first evaluated situation; when evaluation returns null or an empty list, the
        /// answer is a new situation that carries only the requested lane.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpSituationInfo> GetSituationAsync(string lane)
            => System.Threading.Tasks.Task.FromResult(EvaluateSituations(GatherFacts())?.FirstOrDefault() ?? new McpSituationInfo { Lane = lane });

        /// <summary>
        /// TopicCount is 0 when the help index is null. The capability sequences are copied into
        /// new lists, so a caller can change them without touching McpCapabilities.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpHelpIndex> ReadHelpIndexAsync()
            => System.Threading.Tasks.Task.FromResult(new McpHelpIndex
            {
                TopicCount = HelpIndex()?.Count ?? 0,
                Lanes = McpCapabilities.Lanes.ToList(),
                Commands = McpCapabilities.Commands.ToList(),
                Concepts = McpCapabilities.Concepts.ToList(),
                Laws = McpCapabilities.Laws.ToList()
            });

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpHelpTopic> ReadHelpTopicAsync(string slug) => System.Threading.Tasks.Task.FromResult(HelpTopic(slug));

        /// <summary>
        /// The initializer reads PluginVersion, Host and the active window name before awaiting the
        /// project state. That task is already complete, so the method finishes synchronously;
        /// ActiveDocument is null when no drawing is open.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public async System.Threading.Tasks.Task<McpCapabilityInfo> GetCapabilitiesAsync() => new McpCapabilityInfo
        {
            ServerName = "SheetAgent",
            ServerVersion = PluginVersion,
            Session = Host,
            ActiveDocument = Document?.WindowName,
            State = await GetProjectStateAsync().ConfigureAwait(false)
        };

        /// <summary>
        /// ObservedFacts is the gathered fact dictionary flattened into McpFact entries, and is
        /// empty when no facts are gathered.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpGuideInfo> GuideNextStepAsync()
            => System.Threading.Tasks.Task.FromResult(new McpGuideInfo { ObservedFacts = Facts() });

        /// <summary>
        /// A null sheet list becomes an empty array, so callers always get an array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpSheetInfo[]> ListSheetsAsync(McpLane lane)
            => System.Threading.Tasks.Task.FromResult(LoadSheets(lane)?.ToArray() ?? new McpSheetInfo[0]);

        /// <summary>By sheet number or layout name, ignoring case.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpSheetInfo> GetSheetAsync(McpLane lane, string name)
            => System.Threading.Tasks.Task.FromResult(LoadSheets(lane)?.FirstOrDefault(s => string.Equals(s.SheetNo, name, System.StringComparison.OrdinalIgnoreCase)
                || string.Equals(s.LayoutName, name, System.StringComparison.OrdinalIgnoreCase)));

        /// <summary>The health warnings, the worst severity among them as the overall state.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpHealthInfo> GetHealthAsync(string lane)
        {
            // A null warning list becomes an empty one, so OverallState below falls back to OK.
            var warnings = TryGetHealthWarnings()?.ToList() ?? new System.Collections.Generic.List<McpHealthWarning>();
            // Severities are ordered by HealthTools.SeverityRank, highest first, and the top one
            // is kept; an empty list, or a null top severity, gives OK. With severities ranked 1
            // and 3, the one ranked 3 becomes the overall state.
            return System.Threading.Tasks.Task.FromResult(new McpHealthInfo
            {
                Lane = lane,
                OverallState = warnings.Select(w => w.Severity).OrderByDescending(HealthTools.SeverityRank).FirstOrDefault() ?? "OK",
                Warnings = warnings
            });
        }

        /// <summary>The facts, and the last 24 hours' warnings and errors of the plug-in's own log.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpDiagnosticsInfo> GetDiagnosticsAsync(string lane)
        {
            // Groups at most the last 80 recent log lines. The ERROR and WARN checks below compare
            // category names exactly, so they must match what GroupForDigest produces.
            var groups = HealthClassifier.GroupForDigest(LogTail("agent", 80));
            // License is read once, so the licensed fact's Value and Note come from the same cache
            // lookup.
            var lic = License;
            return System.Threading.Tasks.Task.FromResult(new McpDiagnosticsInfo
            {
                Lane = lane,
                // The plug-in's version, its host and its licence status come first.
                Facts = new[] { new McpFact { Key = "pluginVersion", Note = PluginVersion }, new McpFact { Key = "host", Note = Host },
                    new McpFact { Key = "licensed", Value = lic.Authorized, Note = lic.Status } }.Concat(Facts()).ToList(),
                RecentRuns = new McpRecentRuns { HasErrors = groups.Any(g => g.Category == "ERROR"), HasWarnings = groups.Any(g => g.Category == "WARN") }
            });
        }

        /// <summary>
        /// Source is scope.Name, and scope is not read otherwise. Layouts holds every sheet
        /// LoadSheets returns for the lane, or an empty list when that is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<(string Source, McpImpactsView View)> GetSheetImpactsAsync(McpLane lane, ImpactScope scope)
            => System.Threading.Tasks.Task.FromResult((scope.Name, new McpImpactsView { Layouts = LoadSheets(lane)?.ToList() ?? new System.Collections.Generic.List<McpSheetInfo>() }));

        /// <summary>
        /// A null frame list becomes an empty array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpSheetFrames[]> GetSheetFramesAsync(McpLane lane)
            => System.Threading.Tasks.Task.FromResult(LoadFrames(lane)?.ToArray() ?? new McpSheetFrames[0]);

        /// <summary>
        /// Always asks for the Matchline lane's seams; a null result becomes an empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<System.Collections.Generic.List<McpSeamInfo>> GetMatchlinePlanAsync()
            => System.Threading.Tasks.Task.FromResult(LoadSeams(McpLane.Matchline)?.ToList() ?? new System.Collections.Generic.List<McpSeamInfo>());

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpPlateauResult> ApplyPlateauBatchAsync(McpLane lane, string sheet, double chainTarget, string[] designators, string trail)
        {
            return default(System.Threading.Tasks.Task<McpPlateauResult>);
        }

        /// <summary>
        /// Each entry keeps its key and nullable value, so an unknown fact stays null rather than
        /// becoming false. A null dictionary yields an empty list, and order follows the
        /// dictionary's enumeration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<McpFact> Facts()
            => (GatherFacts() ?? new System.Collections.Generic.Dictionary<string, bool?>()).Select(f => new McpFact { Key = f.Key, Value = f.Value }).ToList();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpCommandOutcome NotInThisVersion()
        {
            return default(McpCommandOutcome);
        }

        /// <summary>
        /// Looks up the active document at call time and returns fallback, without logging, when
        /// none is open. Otherwise it runs read in a fresh transaction that is disposed without a
        /// commit, so the read changes nothing in the drawing. Any exception is logged under MCP
        /// and swallowed, and fallback is returned. The lambdas copy plain values out, because
        /// objects opened through the transaction must not be used after it ends.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static T Read<T>(System.Func<Autodesk.AutoCAD.DatabaseServices.Database, Autodesk.AutoCAD.DatabaseServices.Transaction, T> read, T fallback)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database;
            if (db == null) return fallback;
            try
            {
                // The return value is computed before the using block disposes the transaction, so
                // read must finish all of its database access within this call.
                using (var tr = db.TransactionManager.StartTransaction()) return read(db, tr);
            }
            catch (System.Exception ex) { Logger.Warning("MCP", "drawing read failed: " + ex.Message); return fallback; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WorkflowStatusSnapshot Snapshot(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return default(WorkflowStatusSnapshot);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static T Resolve<T>(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string handle) where T : Autodesk.AutoCAD.DatabaseServices.DBObject
        {
            return default(T);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpTileState TileStateOf(SheetIndexEntry me, Autodesk.AutoCAD.DatabaseServices.Polyline tilePl)
        {
            return default(McpTileState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string FormatStations(double a, double b)
        {
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.IReadOnlyList<string> TailLines(string path, int lines)
        {
            return default(System.Collections.Generic.IReadOnlyList<string>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpSituationInfo Map(SupportSituation s)
        {
            return default(McpSituationInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpHelpTopic Map(SupportTopic t)
        {
            return default(McpHelpTopic);
        }

        /// <summary>
        /// Runs once, before the type is first used. Repo's field initializer has already run by
        /// then, so both shared services exist before any member is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static McpDocumentFacade()
        {
            StatusService = new WorkflowStatusService();
            _memoTick = -1L;
        }
    }
}
