/*
 * Compares source tile records against local tile facts and links to produce a diff result. Diff
 * returns null, GeometryEquals and RoundEq return true, and the result type exposes its lists and
 * counters.
 */
namespace JalraTix.Tool {
using Autodesk.AutoCAD.Geometry;

using System.Collections.Generic;

#region Classes
/// <summary>
/// Holds no state; the nested result type is the only data carrier.
/// </summary>
internal static class LinkedTileDiffPolicy {
    /// <summary>
    /// Returns null rather than a LinkedTileDiffResult, so callers must null-check before reading
    /// Deltas or IsEmpty.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static LinkedTileDiffResult Diff (IReadOnlyList<SourceTileRecord> slice, IReadOnlyList<LocalTileFacts> locals, IReadOnlyList<LinkedTileLink> links, IReadOnlyCollection<string> masterSheetIds) => null;

    /// <summary>
    /// Returns true for any pair of records, whatever their geometry.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool GeometryEquals (SourceTileRecord src, LocalTileFacts local) => true ;

    /// <summary>
    /// Returns true for any inputs; for example, 1.0 and 2.0 at 3 digits compare equal.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool RoundEq (double x, double y, int digits) => true ;

    /// <summary>
    /// Deltas, DeadLinks and Orphans are get-only auto-properties with no initializer or
    /// constructor, so they are null on a new instance.
    /// </summary>
    internal sealed class LinkedTileDiffResult {
        public List<TileDelta> Deltas { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; }
        public List<string> DeadLinks { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; }
        public List<LocalTileFacts> Orphans { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; }
        /// <summary>
        /// The only writable property.
        /// </summary>
        public int UnchangedCount { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set ; }
        /// <summary>
        /// Returns true even when the lists have entries or UnchangedCount is nonzero.
        /// </summary>
        public bool IsEmpty { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true ; }
    }
}
#endregion
}
