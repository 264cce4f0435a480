using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>The PID profiles of a discipline's assignments: grouping, order and file index.</summary>
internal static class ProfileModel
{
    internal static string EquipProfileName
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }

    internal static string PdfSaveOverrideName
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }

    /// <summary>The assignments grouped by base profile.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static List<Group> GroupAssignments(List<PcAssignment> assignments) => null;

    /// <summary>The file index of one profile group; forcedPdf indexes it for the forced PDF export.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static GroupIndex IndexOfGroup(List<PcAssignment> group, bool forcedPdf) => null;

    /// <summary>Orders profile names by their designation.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int ByDesignation(string a, string b) => 0;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int PriorityOrder(string baseProfile) => 0;

    /// <summary>Whether the named override set holds overrides.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool HasOverrides(string overrideSetName) => false;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsExtraBase(Group group) => false;

    /// <summary>One base profile: its plotted assignments, keep ranges and specific overrides.</summary>
    internal sealed class Group
    {
        public string BaseProfile { get; set; }
        public List<PcAssignment> Plotted { get; set; } = new();
        public List<KeepRange> BaseKeepRanges { get; set; } = new();
        public List<ViewTargetOverride> SpecificOverrides { get; set; } = new();
    }

    /// <summary>A sheet kept on the base profile and the plots it holds.</summary>
    internal sealed class KeepRange
    {
        public string SheetNo { get; set; }
        public List<PcAssignment> Plots { get; set; } = new();
    }

    internal sealed class GroupIndex
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal List<PcFileRange> GetAllFiles() => null;
    }
}

/// <summary>A profile break of a PID plant file, as the project file names it.</summary>
internal class PcProfileBreak
{
    public string plantRelativePath { get; set; }
    public List<string> fileNameCapitalizations { get; set; }
    public bool syncImageOnly { get; set; }
    public bool fullSync { get; set; }
    public List<PcAssignment> assignments { get; set; }
}

/// <summary>A view target override: its name and the PDF subfolder it targets.</summary>
internal class ViewTargetOverride
{
    public string Name { get; set; }
    public string PdfSubfolder { get; set; }
}

/// <summary>A split of identical profiles: the subgroups by profile and the equipment subgroup.</summary>
internal class PcProfileIdenticalSplit
{
    public Dictionary<string, List<PcAssignment>> Subgroups { get; set; }
    public List<PcAssignment> EquipmentSubgroup { get; set; }
}

internal class PcOverrideSet
{
    public string Name { get; set; }
}

/// <summary>A member of an active override set: its overrides and the assignments they apply to.</summary>
internal class PcOverrideSetMember
{
    public List<ViewTargetOverride> Overrides { get; set; }
    public List<PcAssignment> ProfileAssignments { get; set; }
}

/// <summary>A default output folder of the sheet set.</summary>
internal class PcSsmOutput
{
    public string Name { get; set; }
}
