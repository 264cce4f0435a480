using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// Outbound privacy filter. A foreign AI reading back what this plugin did
/// to a drawing must see the drawing's own vocabulary plus a reason prose --
/// never a finding code, a config key, a workspace path, or a raw exception.
/// Two independent nets: field names and value scrubbing (paths, document
/// identifiers, bracketed tags).
/// </summary>
internal static class McpOutboundFilter
{
    /// <summary>
    /// Fixed text, so a reply never varies with the underlying exception.
    /// </summary>
    public const string ExceptionSentence =
        "an error was logged; the detail stays on this computer";

    // Windows path (drive, or a UNC host segment \\server\share).
    private static readonly Regex PathStart = new(
        @"(?<!\w)(?:\p{L}:|\\\\(?:\w|\.|\$|-)+)(?:\\|/)",
        RegexOptions.Compiled);

    /// <summary>
    /// Any 8-4-4-4-12 run of word characters matches, not only hex digits.
    /// </summary>
    private static readonly Regex Guid = new(
        @"\b\w{8}-\w{4}-\w{4}-\w{4}-\w{12}\b",
        RegexOptions.Compiled);

    // The workspace's own brackets ([MISSING], [AS-IS], [KEY-LINE]):
    // spaces and hyphens included deliberately.
    private static readonly Regex Tag = new(
        @"\[(?:\w| |-|\.|>|:|#|=|&|\+)+\]",
        RegexOptions.Compiled);

    // A line that begins with a dotted type name followed by a colon.
    private static readonly Regex LogSource = new(
        @"^\p{Lu}\w*(?:\.\p{Lu}\w*)*:\s+",
        RegexOptions.Compiled);

    // Workspace internal codes; the public workflow names are excluded.
    private static readonly Regex RecordWord = new(
        @"\b(?!PLAN_SHEETS\b|MULTI_VP\b|PDF_DETAILS\b|KEY_PLANS\b|PROJECT_CONTROL\b)(?:(?:WORKFLOW|MV|PDF|PROJECT_CONTROL|ADOPT|SPLIT|SA)_\w+(?!\.\w)|TilePattern|TileRoles|NOD|XData|xdata)\b",
        RegexOptions.Compiled);

    // Product tags are whole values, not arbitrary bracketed payload.
    private static readonly System.Collections.Generic.HashSet<string> ProductTags =
        new(StringComparer.Ordinal) { "[MISSING]", "FileNotFoundException" };

    // AutoCAD error codes: a lower-case 'e' plus PascalCase, e.g.
    // eInvalidInput / eNotApplicable.
    private static readonly Regex AcadCode = new(
        @"\be\p{Lu}\w+\b",
        RegexOptions.Compiled);

    // Exception shapes: exception type names, stack frames, JSON reader
    // positions, HRESULTs and 32-bit hex codes.
    private static readonly Regex ExceptionShape = new(
        @"\w*Exception\b|\bat \w+(?:\.\w+)+\(|Path: \$|LineNumber:|BytePositionInLine|HRESULT|0x\w{8}",
        RegexOptions.Compiled);

    /// <summary>
    /// Detection only: FindInternals reports these matches but nothing here rewrites them. The tag
    /// branch accepts only upper-case letters, digits, '-', '_' and ':'.
    /// </summary>
    private static readonly Regex Internals = new(
        @"(?<!\w)(?:\p{L}:|\\\\(?:\w|\.|\$|-)+)(?:\\|/)(?:(?!""|'|<|>|\|)\S)+" // Windows/UNC paths
        + @"|\b\w{8}-\w{4}-\w{4}-\w{4}-\w{12}\b" // GUID handles
        + @"|\[(?:\p{Lu}|\d|-|_|:)+\]" // AutoCAD tags
        + @"|\w*Exception\b|\.cs\b|\bat JalraTix\." // exception/source context
        + @"|\b(?:WORKFLOW_MODE|MV_TileMode|TilePattern|MV_DUP_BASE_PATTERN|xdata|XData)\b",
        RegexOptions.Compiled);

    /// <summary>
    /// Walk edits the JsonNode tree in place, so the tree under r.Result changes too; only the
    /// record wrapper is copied.
    /// </summary>
    public static McpResponse? Apply(McpResponse? r) => r is null
        ? null
        : r with
        {
            Result = Walk(r.Result),
            Error = r.Error is null ? null : r.Error with { Message = FilterLogText(r.Error.Message) }
        };

    private static JsonNode? Walk(JsonNode? node)
    {
        switch (node)
        {
            case JsonObject obj:
                // Snapshot first, because properties are reassigned while the loop runs.
                foreach (var prop in obj.ToList())
                {
                    // A field with a rule is replaced whole; its subtree is never walked.
                    if (McpFields.Rules.TryGetValue(prop.Key, out var rule))
                    {
                        obj[prop.Key] = rule;
                        continue;
                    }
                    var walked = Walk(prop.Value);
                    // Objects and arrays come back as themselves, so only replaced string values
                    // are written back.
                    if (!ReferenceEquals(walked, prop.Value))
                    {
                        obj[prop.Key] = walked;
                    }
                }
                return obj;
            case JsonArray arr:
                for (var i = 0; i < arr.Count; i++)
                {
                    var walked = Walk(arr[i]);
                    if (!ReferenceEquals(walked, arr[i]))
                    {
                        arr[i] = walked;
                    }
                }
                return arr;
            case JsonValue value:
                // Strings get the full log pass. Numbers and booleans pass unchanged, and a JSON
                // null arrives as C# null and takes the default branch.
                return value.GetValueKind() == System.Text.Json.JsonValueKind.String
                    ? JsonValue.Create(FilterLogText(value.GetValue<string>()))
                    : node;
            default:
                return node;
        }
    }

    public static bool IsGuid(string s) => Guid.IsMatch(s);

    /// <summary>Field-value filter: GUIDs, paths, the user name and AutoCAD
    /// error codes are masked; bracketed tags become sheet labels.</summary>
    public static string FilterText(string? text) => text is null
        ? string.Empty
        : Tag.Replace(
            ProductTags.Contains(text)
                ? text
                : AcadCode.Replace(
                    CutPaths(Guid.Replace(text, McpTokenPort.UnresolvedReference))
                        .Replace(Environment.UserName, McpTokenPort.UnresolvedReference),
                    m => FindCodeVocab.Exceptions.Contains(m.Value)
                        ? m.Value
                        : McpTokenPort.UnresolvedReference),
            m => McpTokenPortFilter.SheetLabel(m.Value));

    /// <summary>Free-text pass for log and narrative fields: bare drive
    /// letters are masked, plan-only lines collapse to the unresolved
    /// reference, and a leading exception source becomes the reason prose.
    /// </summary>
    public static string FilterLogText(string? text)
    {
        if (text is null)
        {
            return string.Empty;
        }
        // Drive letters are masked before the plan-only test and before FilterText run.
        McpBareDriveMask.MaskBareLetters(ref text);
        if (PlanStateDrawingMask.IsPlanOnlyLine(text))
        {
            return McpTokenPort.UnresolvedReference;
        }
        var logText = FilterText(text);
        // LogSource has no Multiline option, so only a source prefix at the very start of the text
        // is replaced.
        return logText == McpTokenPort.UnresolvedReference
            ? logText
            : LogSource.Replace(logText, match => McpTokenPort.ExceptionReason);
    }

    /// <summary>Masks disk paths; body-ref paths and the plan-state server
    /// directories stay put.</summary>
    private static string CutPaths(string t)
    {
        return McpDiskPathMask.MaskPaths(t, h => SketchViewCap.IsBodyRefPath(h)
            || (h.Contains("/")
                && (h.StartsWith(PlanServerStateFormat.NormalBinDir.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase)
                    || h.StartsWith(PlanServerStateFormat.ServerStem.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase))));
    }

    /// <summary>
    /// Internal-identifier scan on already-filtered prose: distinct matches,
    /// ordinal order.
    /// </summary>
    public static IReadOnlyList<string> FindInternals(string json)
    {
        // Distinct, then ordinal sort, so identical input always yields an identical list.
        return Enumerable.OrderBy(Internals.Matches(json).Cast<Match>().Select(m => m.Value).Distinct(StringComparer.Ordinal), m => m, StringComparer.Ordinal).ToList();
    }
}
