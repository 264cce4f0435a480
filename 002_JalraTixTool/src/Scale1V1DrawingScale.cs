/*
 * Maps a viewport's custom scale to a 1:N denominator, returning a Result whose IsOk flag says
 * whether ScaleDenominator is usable.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>Resolves a viewport's drawing-scale denominator (1:N) from its custom scale.</summary>
    internal static class Scale1V1DrawingScale
    {
        internal readonly record struct Result(bool IsOk, double? ScaleDenominator);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Result Resolve(Viewport vp, string layoutName, string context, bool configWarn = true) => default;
    }
}
