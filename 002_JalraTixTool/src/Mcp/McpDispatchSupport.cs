using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalraTix.Tool.Mcp;

internal enum McpLaneState { Usable = 0, Absent = 1, Unusable = 2 }

internal sealed class McpLaneProbe
{
    public McpLaneState State { get; set; }
    public string Reason { get; set; }
}

/// <summary>The drawing a call targets: the facade's one active document.</summary>
internal sealed class McpProvenance
{
    public string FilePath { get; set; }
    public string ClaimedFilePath { get; set; }
    public bool Ok => FilePath == ClaimedFilePath;
}

internal sealed class McpProjectState
{
    public bool DrawingOpen { get; set; }
    public string ClaimedArtifactType { get; set; }
}

/// <summary>The dispatcher's calls, joined to the members IMcpDocumentFacade has.</summary>
internal static class McpFacadeJoins
{
    public static Task<McpProvenance> QueryProvenanceAsync(this IMcpDocumentFacade f)
    {
        var d = f.Document;
        return Task.FromResult(d == null ? null : new McpProvenance { FilePath = d.DatabaseFile, ClaimedFilePath = d.DatabaseFile });
    }

    public static McpProvenance ProbeDrawing(this IMcpDocumentFacade f, McpProvenance target) => target;

    public static Task PrepareRepairAsync(this IMcpDocumentFacade f, McpProvenance target) => Task.CompletedTask;

    public static Task<McpProjectState> GetProjectStateAsync(this IMcpDocumentFacade f)
        => Task.FromResult(new McpProjectState
        {
            DrawingOpen = f.Document != null,
            ClaimedArtifactType = f.ClaimedLane() == McpLane.None ? null : f.ClaimedLane().ToString()
        });

    /// <summary>The lane the drawing's workflow record names, else the lane its built sheets are in.</summary>
    public static McpLane ClaimedLane(this IMcpDocumentFacade f) => f.Workflow?.Lane switch
    {
        "PLAN_SHEETS" => McpLane.Classic,
        "MULTI_VP" => McpLane.Mv,
        "PDF_DETAILS" => McpLane.Pdf,
        _ => f.BuiltLane
    };

    public static McpLaneProbe ProbeLane(this IMcpDocumentFacade f, McpLane lane)
        => f.HasBuiltSheets(lane) ? new McpLaneProbe() : new McpLaneProbe { State = McpLaneState.Absent };
}

internal static class McpLaneResolver
{
    public static bool TryParseLaneName(string name, out McpLane lane)
    {
        lane = (name ?? "").Trim().ToLowerInvariant() switch
        {
            "classic" or "sheet" => McpLane.Classic,
            "mv" or "matchline" => McpLane.Mv,
            "pdf" => McpLane.Pdf,
            _ => McpLane.None
        };
        return lane != McpLane.None;
    }

    public static bool TryByClaimedArtifactType(string claimed, out McpLane lane)
        => Enum.TryParse(claimed, true, out lane) && lane != McpLane.None;
}

internal static class McpActionRules
{
    /// <summary>The assistant runs no action while McpActionTable.AssistantRunsActions is false.</summary>
    public static IReadOnlyList<McpAction> AllowedActions
        => McpActionTable.AssistantRunsActions ? McpActionTable.Actions : Array.Empty<McpAction>();
}

internal static class HealthTools
{
    private static readonly string[] Ranks = { "OK", "INFO", "WARN", "FAIL" };

    /// <summary>OK below INFO below WARN below FAIL; an unknown severity ranks as OK.</summary>
    public static int SeverityRank(string severity)
        => Math.Max(0, Array.FindIndex(Ranks, r => string.Equals(r, severity, StringComparison.OrdinalIgnoreCase)));
}

internal static class McpCommandTable
{
    internal static class Known
    {
        public const bool MvVariant = false;
    }
}

/// <summary>Groups Logger's "yyyy-MM-dd HH:mm:ss [SEV] [category] message" lines.</summary>
internal static class HealthClassifier
{
    public const int DigestRecentCap = 5;

    internal sealed class DigestGroup
    {
        public string Summary { get; set; }
        public string Category { get; set; }
        public List<string> Lines { get; } = new List<string>();
        public string FirstTime { get; set; }
        public string LastTime { get; set; }
        public FaultFields Group { get; } = new FaultFields();
    }

    internal sealed class FaultFields
    {
        public string ExceptionClass { get; set; }
        public string ExceptionMessage { get; set; }
        public string OsCode { get; set; }
        public string OsName { get; set; }
    }

    /// <summary>The warnings and errors of the last 24 hours, one group per severity and text.</summary>
    public static List<DigestGroup> GroupForDigest(IReadOnlyList<string> lines)
    {
        var groups = new Dictionary<string, DigestGroup>(StringComparer.Ordinal);
        foreach (var line in lines)
        {
            if (line.Length < 21 || !DateTime.TryParse(line.Substring(0, 19), out var at) || at < DateTime.Now.AddHours(-24)) continue;
            var rest = line.Substring(20);
            var sev = rest.StartsWith("[WARN] ") ? "WARN" : rest.StartsWith("[ERROR] ") ? "ERROR" : null;
            if (sev == null) continue;
            var text = rest.Substring(sev.Length + 3);
            if (!groups.TryGetValue(sev + text, out var g))
                groups[sev + text] = g = new DigestGroup { Summary = text, Category = sev, FirstTime = line.Substring(0, 19) };
            g.Lines.Add(line);
            g.LastTime = line.Substring(0, 19);
        }
        return groups.Values.ToList();
    }
}
