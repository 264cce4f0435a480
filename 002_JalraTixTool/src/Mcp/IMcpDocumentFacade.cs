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
        /// Each seam id is a key at most once, so one call cannot give a seam two stations.
        /// </summary>
        Task<McpCommandOutcome> ApplySeamsAsync(McpLane lane, IReadOnlyDictionary<string, double> stationsBySeamId, int ceilingMs);

        bool HasBuiltSheets(McpLane lane);

        McpLane BuiltLane { get; }

        bool IsCurrentLayerLocked { get; }

        IReadOnlyList<McpHealthWarning> TryGetHealthWarnings();

        /// <summary>
        /// Each fact is true, false or null.
        /// </summary>
        IReadOnlyDictionary<string, bool?> GatherFacts();

        /// <summary>
        /// Takes a fact map of the same shape GatherFacts returns.
        /// </summary>
        IReadOnlyList<McpSituationInfo> EvaluateSituations(IReadOnlyDictionary<string, bool?> facts);

        McpSituationInfo MatchSituation(string query);

        McpHelpMatch SearchHelp(string query, string workflowKey, int max);

        IReadOnlyList<McpHelpTopic> HelpIndex();

        McpHelpTopic HelpTopic(string id);

        IReadOnlyList<string> LogTail(string which, int lines);

        /// <summary>
        /// Like ApplySeamsAsync, this takes a ceilingMs limit and reports through
        /// McpCommandOutcome.
        /// </summary>
        Task<McpCommandOutcome> RunCommandAsync(string command, int ceilingMs);
    }
}
