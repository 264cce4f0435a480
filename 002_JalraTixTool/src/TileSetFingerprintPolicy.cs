/*
 * Produces string fingerprints of a tile set from three kinds of input: the current Database read
 * through a caller's Transaction, a list of SubsetTileRecord with a recordsExact flag, or a
 * read-only list of SourceTileRecord. Adapt takes a SourceTileRecord list and returns a
 * SubsetTileRecord list. FromSourceRecords has two overloads, one returning a single string and
 * one giving exact and folded strings through out parameters.
 */
namespace JalraTix.Tool {

    internal static class TileSetFingerprintPolicy {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string FromCurrent(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr) => default;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string FromRecords(System.Collections.Generic.List<SubsetTileRecord> tiles, bool recordsExact) => default;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string FromSourceRecords(System.Collections.Generic.IReadOnlyList<SourceTileRecord> records) => default;

        /// <summary>
        /// C# requires both out parameters to be assigned on every path before return; here exact
        /// and folded are each set to null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FromSourceRecords(
            System.Collections.Generic.IReadOnlyList<SourceTileRecord> records,
            out string exact, out string folded) {
            exact = null;
            folded = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.List<SubsetTileRecord> Adapt(
            System.Collections.Generic.IReadOnlyList<SourceTileRecord> records) {
            return null;
        }
    }

}
