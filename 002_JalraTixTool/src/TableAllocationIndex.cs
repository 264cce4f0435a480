using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>The allocation index that keeps the ranges of a table split's suffixes apart.</summary>
internal static class TableAllocationIndex
{
    /// <summary>The structural maximum pitch between two suffixes' ranges.</summary>
    internal static int MaxPitch
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => 0;
    }

    /// <summary>Range indexes per generated section.</summary>
    internal static int SectionsPitch
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => 0;
    }

    /// <summary>How many distinct suffixes the index holds.</summary>
    internal static int SuffixCeiling
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => 0;
    }

    /// <summary>The letter part a suffix is keyed by; empty when it has no letter.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string SuffixKey(string suffix) => string.Empty;

    /// <summary>The range index the first of these sheets lands on.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int AnchorFor(List<string> firstSheets) => 0;
}

/// <summary>Discipline order of a project's subsets.</summary>
internal static class PcSequencing
{
    /// <summary>The discipline the subset was first published under.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string OriginalDiscipline(PcSubset subset) => null;

    /// <summary>The discipline order of the active subsets.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static Sequence Build(List<SubsetEntry> active) => null;

    internal sealed class Sequence
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal int OrderOf(SubsetEntry entry) => 0;
    }
}
