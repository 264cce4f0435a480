/*
 * Carries a kind label and a rectangle's X, Y, W and H as independent settable values; nothing
 * here enforces a rule between them.
 */
using System.Runtime.CompilerServices;
namespace JalraTix.Tool.Mcp
{
    internal sealed class McpPaperRect
    {
        public string Kind { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Nothing in this class says which corner X and Y name, and W and H are not checked, so
        /// zero or negative sizes and a null Kind are stored as given.
        /// </summary>
        public double X { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double Y { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double W { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double H { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
