using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class AlignmentMath
    {
        /// <summary>The station range a tile's segment spans along the alignment.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void GetSegmentStationRange(Autodesk.Civil.DatabaseServices.Alignment align, Polyline tile,
            out double lo, out double hi)
        {
            lo = 0;
            hi = 0;
        }
    }
}
