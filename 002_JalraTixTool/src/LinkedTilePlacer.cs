/*
 * Places a source tile record into model space and reports the handles it created, and defines the
 * two source-kind strings.
 */
namespace JalraTix.Tool {
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;


using Autodesk.AutoCAD.Internal;

#region Classes

/// <summary>
/// Holds no state between calls.
/// </summary>
internal static class LinkedTilePlacer {
    /// <summary>
    /// Returns null without reading db, tr, ms or rec, so nothing is added to model space inside
    /// the caller's transaction.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static PlacedTile Place (Database db, Transaction tr, BlockTableRecord ms, SourceTileRecord rec) => null;

    /// <summary>
    /// Three settable string properties, each null until assigned.
    /// </summary>
    internal sealed class PlacedTile {
        public string TileGuid { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set ; }
        public string TileHandle { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set ; }
        public string LabelHandle { [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get ; [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set ; }
    }
}

/// <summary>
/// As const fields, these values are copied into each calling assembly at compile time, so changing
/// them requires recompiling the callers.
/// </summary>
internal static class LinkedTileSourceKinds {
    internal const string Project = "PROJECT";
    internal const string Drawing = "DRAWING";
}
#endregion
}
