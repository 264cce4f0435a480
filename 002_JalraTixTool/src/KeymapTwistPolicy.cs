/*
 * Angle and mode helpers for the keymap twist. They cover mode text parsing, record names per
 * slot, conversions between degrees and radians, normalisation, rotation and model-to-paper
 * mapping. Every member returns a constant: 0 or an all-zero tuple for numbers, null for strings,
 * default for the enum, false for TryParseDegrees, and true for Differs and IsClockwise. No state
 * is shared between calls.
 */
namespace JalraTix.Tool {
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using DocumentLock = Autodesk.AutoCAD.ApplicationServices.DocumentLock;
using LayerTable = Autodesk.AutoCAD.DatabaseServices.LayerTable;
using Point3d = Autodesk.AutoCAD.Geometry.Point3d;

using System.Collections.Generic;

using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.Internal;

#region Classes

internal static class KeymapTwistPolicy {
    /// <summary>
    /// ModeNorth, ModeFollow and ModeSet are the three mode strings. ParseMode maps every input to
    /// the same default enum value, so none of these strings is told apart when parsed.
    /// </summary>
    public const string ModeNorth = "NORTH";
    public const string ModeFollow = "FOLLOW";
    public const string ModeSet = "SET";

    /// <summary>
    /// 1e-5 rad is about 0.00057 degrees (1e-5 × 180/π). Differs does not compare against it.
    /// </summary>
    public const double TwistToleranceRadians = 1e-5;

    /// <summary>
    /// Returns default(KeymapTwistMode), the enum's zero value, for every string, including null
    /// and the three mode constants.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static KeymapTwistMode ParseMode (string value) => default ;

    /// <summary>
    /// Returns null for every mode.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string FormatMode (KeymapTwistMode mode) => null;

    /// <summary>
    /// Returns 0 for any role string.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int SlotForRole (string vpRole) => default ;

    /// <summary>
    /// Returns 0 for any letter, including null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int SlotForNaLetter (string letter) => default ;

    /// <summary>
    /// Returns null regardless of baseName and slot.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string RecordName (string baseName, int slot) => null;

    /// <summary>
    /// Returns 0.0, so 180 degrees maps to 0, not π.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double DegreesToRadians (double degrees) => default ;

    /// <summary>
    /// Returns 0.0, so π maps to 0, not 180.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double RadiansToDegrees (double radians) => default ;

    /// <summary>
    /// Returns 0 for any angle; for example, 7.0 rad gives 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double NormalizeSigned (double radians) => default ;

    /// <summary>
    /// Returns 0 for any angle, including negative ones.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double NormalizePositive (double radians) => default ;

    /// <summary>
    /// Returns 0 for every mode; neither setDegrees nor modelTwistRadians is read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double ResolveRadians (KeymapTwistMode mode, double setDegrees, double modelTwistRadians) => default ;

    /// <summary>
    /// Always fails: degrees is 0 and the result is false, even for text such as "45".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool TryParseDegrees (string text, out double degrees) { degrees = default ; return default ; }

    /// <summary>
    /// Returns true even when radiansA equals radiansB.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool Differs (double radiansA, double radiansB) => true ;

    /// <summary>Rotates an east/north model displacement into the target frame.</summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static (double X, double Y) Rotate (double x, double y, double radians) => default ;

    /// <summary>
    /// points is not enumerated, so a null or empty list gives the all-zero tuple without throwing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static (double Width, double Height, double X, double Y) FitInTwistedFrame (
            IReadOnlyList<(double X, double Y)> points, double twist) => default ;

    /// <summary>
    /// Returns (0, 0) for any model point, twist, scale or viewport center.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static (double X, double Y) ModelToPaper (double modelX, double modelY,
            double targetX, double targetY, double twist,
            double modelUnitsPerPaperUnit, double vpCenterX, double vpCenterY) => default ;

    /// <summary>
    /// Returns 0 whichever clockwise is.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double SignedDegrees (double amount, bool clockwise) => default ;

    /// <summary>
    /// Returns true for 0 and for negative values as well as positive ones.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsClockwise (double signedDegrees) => true ;

    /// <summary>
    /// Returns 0 regardless of sourceRotation and twist.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static double ArrowRotation (double sourceRotation, double twist) => default ;

    /// <summary>
    /// Returns null for every mode and angle pair.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Describe (KeymapTwistMode mode, double setDegrees, double modelTwistRadians) => null;
}
#endregion
}
