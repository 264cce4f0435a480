/*
 * Static decisions about sheet names for tile numbering, each marked NoInlining so the JIT keeps
 * every call as a separate method. Every member returns a fixed value and ignores its arguments.
 * The Try methods return false with empty strings and zero numbers. BaseName,
 * NamesTheRetileWouldTake and FirstClashingName return null, and DistinctSheetCount returns 0. The
 * members share no state and need no call order.
 */
namespace JalraTix.Tool {
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.Internal;

using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;

#region Classes
// Addition/partition/profile-target numbering decisions.
// AutoCAD types are prohibited here; tests project the typed inputs.
internal static class AddTileNumberingPolicy {
    /// <summary>
    /// The outputs are fixed whatever name holds: prefix and separator are empty, number and width
    /// are 0, and the result is false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool TryParseSheetName (string name, out string prefix, out string separator,
            out int number, out int width) { prefix = ""; separator = ""; number = 0; width = 0; return false; }

    /// <summary>
    /// Returns null for every name, so callers must null-check the result before using it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string BaseName (string name) { return null; }

    /// <summary>
    /// ownSheets is never enumerated, so a null or empty sequence gives the same false result and
    /// empty outputs as a populated one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool TryOwnNaming (IEnumerable<string> ownSheets, out string prefix,
            out string separator, out int lowest, out int width) {
        prefix = ""; separator = ""; lowest = 0; width = 0; return false;
    }

    /// <summary>
    /// Returns default(int), which is 0, for any sequence, including null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int DistinctSheetCount (IEnumerable<string> sheets) => default ;

    /// <summary>
    /// Returns null rather than an empty list for every needed, including 0 or a negative count.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static List<string> NamesTheRetileWouldTake (IEnumerable<string> ownSheets, int needed) => null;

    /// <summary>
    /// Returns null for every input, so a caller that treats null as "no clash" never sees a clash.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string FirstClashingName (IEnumerable<string> ownSheets, int needed,
            IEnumerable<string> otherSheets) => null;
}
#endregion
}
