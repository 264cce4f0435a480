using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JalraTix.Tool.Mcp;

/// <summary>The words the outbound filter puts in place of what it masks.</summary>
internal static class McpTokenPort
{
    public const string UnresolvedReference = "(unresolved reference)";
    public const string ExceptionReason = "Reason: ";
}

internal static class McpTokenPortFilter
{
    /// <summary>A bracketed tag as the sheet shows it: the tag without its brackets.</summary>
    public static string SheetLabel(string tag) => tag.Trim('[', ']');
}

internal static class McpBareDriveMask
{
    // A drive letter with a colon and no path after it ("C:", "on D: only").
    private static readonly Regex BareDrive = new(@"(?<!\w)\p{L}:(?![\\/\w])", RegexOptions.Compiled);

    public static void MaskBareLetters(ref string text) => text = BareDrive.Replace(text, McpTokenPort.UnresolvedReference);
}

internal static class McpDiskPathMask
{
    // A Windows or UNC path up to the first blank or quote.
    private static readonly Regex DiskPath = new(
        @"(?<!\w)(?:\p{L}:|\\\\(?:\w|\.|\$|-)+)(?:\\|/)(?:(?!""|'|<|>|\|)\S)+",
        RegexOptions.Compiled);

    /// <summary>Each disk path becomes the unresolved reference, unless keep says it stays.</summary>
    public static string MaskPaths(string text, Func<string, bool> keep) =>
        DiskPath.Replace(text, m => keep(m.Value) ? m.Value : McpTokenPort.UnresolvedReference);
}

internal static class PlanStateDrawingMask
{
    /// <summary>Whether the line speaks only of the plan state, not of the drawing.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsPlanOnlyLine(string text) => false;
}

internal static class McpFields
{
    /// <summary>Fields replaced whole by their rule's text, by field name.</summary>
    public static readonly Dictionary<string, string> Rules = new(StringComparer.Ordinal);
}

internal static class FindCodeVocab
{
    /// <summary>AutoCAD error codes that are the drawing's own words and stay in the text.</summary>
    public static readonly HashSet<string> Exceptions = new(StringComparer.Ordinal);
}

internal static class SketchViewCap
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsBodyRefPath(string path) => false;
}

/// <summary>The plan-state server's folders.</summary>
internal static class PlanServerStateFormat
{
    public static string NormalBinDir
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }

    public static string ServerStem
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }
}
