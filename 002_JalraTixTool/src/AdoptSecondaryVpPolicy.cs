/*
 * Viewport-adoption rules expressed as plain doubles and booleans, each marked NoInlining. None of
 * the five members reads its arguments. The numeric methods return zero or an all-zero tuple, and
 * both boolean rules return true. The members share no state.
 */
namespace JalraTix.Tool {
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using DataTable = System.Data.DataTable;

using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.Colors;

using Autodesk.AutoCAD.Internal;

#region Classes


// Pure geometry/classification rules for adopting a secondary viewport in a
// TILE layout as a tile without renumbering or retiling. AutoCAD types are
// prohibited here so tests project typed facts into these methods.
internal static class AdoptSecondaryVpPolicy {
    /// <summary>
    /// Returns 0.0 for any inputs; no division happens, so a paperHeight of 0 does not produce
    /// infinity or NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double ModelPerPaper (double customScale, double viewHeight, double paperHeight) => default ;

    /// <summary>
    /// Returns 0 whatever modelPerPaper and unitFactor are.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int PrintScale (double modelPerPaper, double unitFactor) => default ;

    /// <summary>
    /// Returns the all-zero tuple, a degenerate rectangle at the origin, whatever the center, width
    /// and height are.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static (double minX, double minY, double maxX, double maxY) PaperRect (
            double centerX, double centerY, double width, double height) => default ;

    /// <summary>
    /// Returns true for all four combinations of the two flags.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool DefinesArea (bool isCanonical, bool areaAlreadyDefined) => true ;

    /// <summary>
    /// Returns true whether or not tileExists is set.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool CreatesTile (bool tileExists) => true ;
}
#endregion
}
