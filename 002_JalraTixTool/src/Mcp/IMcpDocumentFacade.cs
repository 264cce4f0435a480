/*
 * Declares what an MCP tool layer can read from and do to the open document. Plain bool properties
 * act as gates: licensing, host, shutdown, busy and safe-now. Info snapshots cover the document,
 * workflow, status, project, license and last command. Loads of sheets, frames and seams are
 * scoped by McpLane. Commands and seam or plateau applies take a millisecond ceiling or return
 * Tasks for the caller to await. Help, situation and log lookups come in both synchronous and
 * Task-returning forms.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalraTix.Tool.Mcp
{
    internal interface IMcpDocumentFacade
    {
        bool IsLicensed { get; }
        bool HostEnabled { get; }
        bool IsShuttingDown { get; }
        bool IsBusy { get; }
        bool IsSafeNow { get; }

        McpDocumentInfo Document { get; }
        McpWorkflowInfo Workflow { get; }
        McpStatusInfo Status { get; }
        McpProjectInfo Project { get; }
        McpLicenseInfo License { get; }

        string PluginVersion { get; }
        string Host { get; }
        string Os { get; }

        McpLastCommand LastCommand { get; }

        IReadOnlyList<McpSheetInfo> LoadSheets(McpLane lane);

        McpUnitsInfo Units { get; }

        IReadOnlyList<McpSheetFrames> LoadFrames(McpLane lane);

        string StationUnit { get; }

        IReadOnlyList<McpSeamInfo> LoadSeams(McpLane lane);

        /// <summary>
        /// The dictionary maps each seam id string to a double station value, and ceilingMs is an
        /// int in milliseconds.
        /// </summary>
        Task<McpCommandOutcome> ApplySeamsAsync(McpLane lane, IReadOnlyDictionary<string, double> stationsBySeamId, int ceilingMs);

        bool HasBuiltSheets(McpLane lane);

        McpLane BuiltLane { get; }

        bool IsCurrentLayerLocked { get; }

        IReadOnlyList<McpHealthWarning> TryGetHealthWarnings();

        /// <summary>
        /// Each fact maps to a nullable bool, so a fact can be true, false or null for unknown.
        /// </summary>
        IReadOnlyDictionary<string, bool?> GatherFacts();

        /// <summary>
        /// This takes the same dictionary shape that GatherFacts returns, so its result can be
        /// passed straight in.
        /// </summary>
        IReadOnlyList<McpSituationInfo> EvaluateSituations(IReadOnlyDictionary<string, bool?> facts);

        McpSituationInfo MatchSituation(string query);

        /// <summary>
        /// max is an int cap on the help matches, and workflowKey narrows the search alongside the
        /// query text.
        /// </summary>
        McpHelpMatch SearchHelp(string query, string workflowKey, int max);

        IReadOnlyList<McpHelpTopic> HelpIndex();

        McpHelpTopic HelpTopic(string id);

        /// <summary>
        /// which selects a log by name, and lines is how many trailing lines to return.
        /// </summary>
        IReadOnlyList<string> LogTail(string which, int lines);

        Task<McpCommandOutcome> RunCommandAsync(string command, int ceilingMs);

        // The tool dispatcher's reads (McpToolDispatcher): the targeted drawing first, then each tool's record.
        Task<McpProvenance> QueryProvenanceAsync();
        /// <summary>
        /// The provenance from QueryProvenanceAsync can be passed here as the target, and a
        /// provenance comes back.
        /// </summary>
        McpProvenance ProbeDrawing(McpProvenance target);
        Task PrepareRepairAsync(McpProvenance target);
        Task<McpProjectState> GetProjectStateAsync();
        McpLaneProbe ProbeLane();
        McpLaneProbe ProbeMatchlineLane();
        Task<IReadOnlyList<McpHelpTopic>> SearchHelpAsync(string query, HelpFacets facets);
        Task<McpSituationInfo> GetSituationAsync(string lane);
        Task<McpHelpIndex> ReadHelpIndexAsync();
        Task<McpHelpTopic> ReadHelpTopicAsync(string slug);
        Task<McpCapabilityInfo> GetCapabilitiesAsync();
        Task<McpGuideInfo> GuideNextStepAsync();
        Task<McpSheetInfo[]> ListSheetsAsync(McpLane lane);
        Task<McpSheetInfo> GetSheetAsync(McpLane lane, string name);
        Task<McpHealthInfo> GetHealthAsync(string lane);
        Task<McpDiagnosticsInfo> GetDiagnosticsAsync(string lane);
        /// <summary>
        /// The result is a named tuple, pairing a Source string with the impacts view for the lane
        /// and scope.
        /// </summary>
        Task<(string Source, McpImpactsView View)> GetSheetImpactsAsync(McpLane lane, ImpactScope scope);
        Task<McpSheetFrames[]> GetSheetFramesAsync(McpLane lane);
        Task<List<McpSeamInfo>> GetMatchlinePlanAsync();
        /// <summary>
        /// The sheet name, chain target and designator array are passed together in a single call,
        /// with trail as a free string.
        /// </summary>
        Task<McpPlateauResult> ApplyPlateauBatchAsync(McpLane lane, string sheet, double chainTarget, string[] designators, string trail);
    }
}
