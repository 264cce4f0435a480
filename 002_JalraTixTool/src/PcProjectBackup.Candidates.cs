namespace JalraTix.Tool;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static partial class PcProjectBackup
{
    /// <summary>Owner values a copy carries when it declares no folder of its own.</summary>
    internal static readonly HashSet<string> UndeclaredOwners = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The file names a control's copy may wear, in the order they are tried.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IEnumerable<string> CandidateNames(string controlName, string projectId) => Array.Empty<string>();

    /// <summary>Every existing copy of the control's backup, wherever it is looked for.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IEnumerable<string> Discover(string controlName, string projectId) => Array.Empty<string>();

    /// <summary>The copy kept for the backup at path (its latest revision); null when none exists.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string BestCandidate(string path) => null;
}
