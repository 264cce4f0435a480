using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>What the drawing records about its multi-viewport template.</summary>
    internal static class MvTemplateDwgIntegration
    {
        /// <summary>Whether the drawing already records its profile source; null when unknown (no drawing).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? ProfileSourceHasBeenDeclared(Database db)
        {
            return null;
        }
    }
}
