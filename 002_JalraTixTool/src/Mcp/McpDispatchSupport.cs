using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalraTix.Tool.Mcp;

internal enum McpLaneState { Usable = 0, Absent = 1, Unusable = 2 }

/// <summary>The drawing a call targets: the facade's one active document.</summary>
internal sealed class McpProvenance
{
    public string FilePath { get; set; }
    public string ClaimedFilePath { get; set; }
    public bool Ok => FilePath == ClaimedFilePath;
}

/// <summary>The dispatcher's calls, joined to the members IMcpDocumentFacade has.</summary>
internal static class McpFacadeJoins
{
    /// <summary>The lane the drawing's workflow record names, else the lane its built sheets are in.</summary>
    public static McpLane ClaimedLane(this IMcpDocumentFacade f) => f.ClaimedLane(f.Workflow);

    /// <summary>The same, from a workflow record the caller has already read.</summary>
    public static McpLane ClaimedLane(this IMcpDocumentFacade f, McpWorkflowInfo workflow) => workflow?.Lane switch
    {
        "PLAN_SHEETS" => McpLane.Classic,
        "MULTI_VP" => McpLane.Mv,
        "PDF_DETAILS" => McpLane.Pdf,
        _ => f.BuiltLane
    };
}

internal static class McpLaneResolver
{
    public static bool TryParseLaneName(string name, out McpLane lane)
    {
        lane = (name ?? "").Trim().ToLowerInvariant() switch
        {
            "classic" or "sheet" => McpLane.Sheet,
            "mv" or "matchline" => McpLane.Matchline,
            _ => McpLane.None
        };
        return lane != McpLane.None;
    }

    /// <summary>ACAD_VIEWPORT claims the sheet lane, ACAD_FIELD_VIEW the matchline lane.</summary>
    public static bool TryByClaimedArtifactType(string claimed, out McpLane lane)
    {
        lane = claimed switch { "ACAD_VIEWPORT" => McpLane.Sheet, "ACAD_FIELD_VIEW" => McpLane.Matchline, _ => McpLane.None };
        return lane != McpLane.None;
    }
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

/// <summary>search_help's facets, passed through raw.</summary>
internal sealed class HelpFacets
{
    public string Lane { get; }
    public int? MinPermissionTier { get; }
    public string RuntimeAvailability { get; }

    public HelpFacets(string lane, int? minPermissionTier, string runtimeAvailability)
    {
        Lane = lane;
        MinPermissionTier = minPermissionTier;
        RuntimeAvailability = runtimeAvailability;
    }
}

/// <summary>get_sheet_impacts' scope: the working basis (default) or the saved file on disk.</summary>
internal readonly struct ImpactScope
{
    public const string ScopeWorking = "working";
    public const string ScopeDisk = "disk";

    public string Name { get; }

    private ImpactScope(string name) => Name = name;

    /// <summary>Absent means working; anything but the two names is null.</summary>
    public static ImpactScope? Parse(string scope)
        => scope == null || scope == ScopeWorking ? new ImpactScope(ScopeWorking) : scope == ScopeDisk ? new ImpactScope(ScopeDisk) : null;
}

internal enum JigTargetKind { Designator = 0, Sheet = 1 }

internal sealed class JigTarget
{
    public JigTargetKind Kind { get; set; }
    public string Key { get; set; }
}

internal static class JigTargetParser
{
    /// <summary>Exactly one of 'designator' (a 0-9 slot) or 'sheet' (a sheet name); null otherwise.</summary>
    public static JigTarget Parse(McpRequest req)
    {
        string d = req.TryString("designator"), s = req.TryString("sheet");
        if (d != null && s == null && d.Length == 1 && char.IsDigit(d[0])) return new JigTarget { Kind = JigTargetKind.Designator, Key = d };
        if (s != null && d == null && s.Trim().Length > 0) return new JigTarget { Kind = JigTargetKind.Sheet, Key = s };
        return null;
    }
}

/// <summary>The measurement sensors over the lane's sheet frames.</summary>
internal static class JigQuery
{
    public const double DefaultSafetyBorder = 0;
    public const double ContractualClearance = 0;
    public const double PublishedBandClearance = 0;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static McpSnapView LocatePoint(McpSheetFrames[] frames, McpLane lane, string designator, string sheet,
        JalraTix.Tool.App.Matchline.MatchlinePoint point, string laneName)
    {
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static McpSnapView IsLabelSafe(McpSheetFrames[] frames, McpLane lane, string designator, string sheet,
        JalraTix.Tool.App.Matchline.MatchlinePoint anchor, double textWidth, double textHeight, double builtInClearance,
        double contractualClearance, double publishedClearance, string laneName, string clearance)
    {
        return null;
    }
}

/// <summary>The four clearance names is_label_safe checks against.</summary>
internal static class CheckedClearances
{
    public static readonly IReadOnlyDictionary<string, string> Names = new[] { "built-in", "contractual", "published", "observed" }
        .ToDictionary(n => n, n => n, StringComparer.Ordinal);
}

internal sealed class GeometryLedgerEntry
{
    public string Calibration { get; set; }
}

internal static class GeometryLedger
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static GeometryLedgerEntry Lookup(string unit)
    {
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string MeasurementKeyFor(string unit)
    {
        return null;
    }
}
