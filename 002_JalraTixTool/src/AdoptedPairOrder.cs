/*
 * Holds a single static entry point, RewriteFromLive, which takes a SheetIndexEntry plus a handle,
 * width, height and center X/Y for a plan and for a profile.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    internal static class AdoptedPairOrder
    {
        /// <summary>
        /// NoInlining keeps the JIT from folding this call into callers, so it stays its own frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RewriteFromLive(SheetIndexEntry e,
            string planHandle, double planW, double planH, double planCx, double planCy,
            string profileHandle, double profW, double profH, double profCx, double profCy)
        {
        }
    }
}
