using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>Plans the files a discipline's sheets are written to.</summary>
internal static class PcFileRangePlanner
{
    /// <summary>Whole files of the assignments, at most sheetsPerFile sheets a file (0: no limit).</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static List<PcFileRange> CoalesceWholeFiles(List<PcAssignment> assignments, int sheetsPerFile) => null;
}

/// <summary>One planned file: its name, range label, view folder and sheets.</summary>
internal class PcFileRange
{
    public string FileName { get; set; }
    public string RangeLabel { get; set; }
    public string ViewDir { get; set; }
    public bool IsNeverSplit { get; set; }
    public bool IsProfileBreak { get; set; }
    public List<PcAssignment> Assignments { get; set; } = new();
}

internal static class PdfNameConvention
{
    public const string Extension = ".pdf";
}
