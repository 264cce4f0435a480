using System.Diagnostics;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.EditorInput;

namespace JalraTix.Tool
{
    /// <summary>
    /// The build's diagnostics.
    ///
    /// In a shipped build these are not listening for anything.
    /// </summary>
    internal static class Diag
    {
        /// <summary>
        /// Conditional("DEBUG") drops every call, argument evaluation included, from callers built
        /// without DEBUG, so a message must never carry a side effect the build depends on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        internal static void Line(Editor ed, string message)
        {
        }
    }
}
