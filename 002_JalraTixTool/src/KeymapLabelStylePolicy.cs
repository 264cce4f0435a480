/*
 * Picks the text style and heights for keymap labels from values read from a NOD source and an
 * xlsx source, plus a per-unit default. Resolve, DefaultHeights and the two private helpers return
 * default values without reading their inputs.
 */
namespace JalraTix.Tool {
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using System;

using Autodesk.AutoCAD.Colors;

using Autodesk.AutoCAD.Internal;

using Autodesk.AutoCAD.Runtime;

using Exception = System.Exception;

#region Classes
internal static class KeymapLabelStylePolicy {
    /// <summary>
    /// "Standard" is the text style that AutoCAD creates in every new drawing.
    /// </summary>
    public const string DefaultTextStyle = "Standard";

    /// <summary>
    /// Returns (0, 0) for every UnitSystem value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static (double Block, double TitleScale) DefaultHeights (UnitSystem sys) => default ;

    /// <summary>
    /// Returns Style null and both heights 0; none of the six nod or xlsx arguments is read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static (string Style, double Block, double TitleScale) Resolve (UnitSystem sys,
            string nodStyle, double? nodTitle, double? nodScale,
            string xlsxStyle, double? xlsxTitle, double? xlsxScale) => default ;

    /// <summary>
    /// Returns null even when one of the values is non-blank.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string FirstNonBlank (params string[] values) => null;

    /// <summary>
    /// Returns null (default of double?) for every v, including positive values such as 2.5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static double? Positive (double? v) => default ;
}
#endregion
}
