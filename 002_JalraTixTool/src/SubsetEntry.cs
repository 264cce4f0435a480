/*
 * Stores one subset's file facts, tile records, flags and plan lists as public get-set properties,
 * held in ProjectDefinition.Subsets. Only Assignments, ByProfile and ActiveOverrideSets start as
 * empty collections. Every other list starts null, so a reader has to handle null on those.
 */
using System;

using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>
/// One subset file tracked by the project, with the file facts of its last
/// scan and the tile records read from it.
/// </summary>
internal class SubsetEntry
{
    public string FilePath { get; set; }
    public DateTime LastScannedUtc { get; set; }

    public long FileSize { get; set; }

    public DateTime FileLastWriteUtc { get; set; }

    /// <summary>
    /// Null on a new instance; unlike Assignments it is not pre-filled, so code that adds tiles
    /// must create the list first.
    /// </summary>
    public List<SubsetTileRecord> Tiles { get; set; }

	/// <summary>
	/// Starts at 0 on a new instance.
	/// </summary>
	public int TileRecordVersion { get; set; }

    // The discipline this subset stands for in the PID project tree.
    public bool Active { get; set; }
    public PcSubset Subset { get; set; }
    public string FileGroupParent { get; set; }
    public string FileName { get; set; }
    public string DisciplineLabel { get; set; }
    public string ViewerCode { get; set; }
    public string BaseDir { get; set; }
    public bool PortsOnly { get; set; }
    public bool ExportPdf { get; set; }
    public bool SkipTopPdf { get; set; }
    public bool SyncImageOnly { get; set; }
    public bool FullSync { get; set; }
    public bool StatusUpdateOnly { get; set; }
    public bool ConfigOnly { get; set; }
    public bool ForceSyncOnly { get; set; }
    public bool SelectiveXmlApplyOnly { get; set; }
    public bool FitRecutOnly { get; set; }
    public bool OcsSyncOnly { get; set; }
    public bool ProfileEditsApplied { get; set; }
    public List<string> FileNameCapitalizations { get; set; }
    public List<PcAssignment> Assignments { get; set; } = new();
    /// <summary>
    /// Starts empty. The dictionary uses the default case-sensitive ordinal string comparer, so
    /// keys that differ only in case are separate entries.
    /// </summary>
    public Dictionary<string, List<PcAssignment>> ByProfile { get; set; } = new();
    public List<List<PcAssignment>> SheetPlans { get; set; }
    public List<PcProfileBreak> ProfileBreaks { get; set; }
    public List<PcProfileBreak> PdfSaveOverrides { get; set; }
    /// <summary>
    /// Starts empty, like Assignments, so on a new instance it can be iterated without a null
    /// check.
    /// </summary>
    public List<PcOverrideSet> ActiveOverrideSets { get; set; } = new();
    public List<PcProfileIdenticalSplit> ProfileIdenticalSplits { get; set; }
    public List<PcFileRange> ForcedPdfFileRanges { get; set; }
    public List<PcFileRange> SeedFileRanges { get; set; }
    public List<PcSsmOutput> SsmDefaultOutputDir { get; set; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal IEnumerable<PcOverrideSetMember> ActiveOverrideSetMembers() => null;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal IEnumerable<ProfileModel.Group> ProfileGroups() => null;
}
