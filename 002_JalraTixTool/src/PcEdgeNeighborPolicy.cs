/*
 * Sorts neighbours lying outside a slice into three homes and gathers a slice's edge neighbour
 * IDs. Callers pass lookups as delegates: the neighbours of a sheet ID, and a sheet ID's file
 * index, which may be null. The class keeps no fields of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Classe les voisins hors-tranche : Local, OtherFile ou Unassigned.
    /// </summary>
    internal static class PcEdgeNeighborPolicy
    {
        /// <summary>
        /// Local is the first member, so it is the enum's default value.
        /// </summary>
        internal enum PcNeighborHome { Local, OtherFile, Unassigned }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PcNeighborHome Classify(string neighbourSheetId, int? fileIndexOfNeighbour,
                                                int sliceFileIndex)
        {
            return default;
        }

        /// <summary>
        /// This overload takes only the slice, the two lookups and the slice's own file index. The
        /// wider overload below also takes a subset and two overlap tests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> EdgeNeighbourIds(
            IReadOnlyList<string> sliceSheetIds,
            Func<string, IReadOnlyList<string>> neighboursOf,
            Func<string, int?> fileIndexOf,
            int sliceFileIndex)
        {
            return default;
        }

        // Le classifieur d'axe est passe en delegue (byOverlap, overlaps) pour
        // garder cette couche pure, sans dependance a la geometrie.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> EdgeNeighbourIds(
            IReadOnlyList<string> sliceSheetIds,
            IReadOnlyList<string> subsetSheetIds,
            Func<string, IReadOnlyList<string>> neighboursOf,
            Func<string, int?> fileIndexOf,
            int sliceFileIndex,
            Func<string, string, bool> byOverlap,
            Func<string, string, bool> overlaps,
            ICollection<string> overlapEdgeIds = null)
        {
            return default;
        }
    }
}
