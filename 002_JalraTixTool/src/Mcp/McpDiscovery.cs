/*
 * Holds a process id, pipe name, token, plugin version, product, start time and protocol number as
 * plain settable properties; the class has no logic, and nothing in it checks or links these
 * values.
 */
using System.Runtime.CompilerServices;
namespace JalraTix.Tool.Mcp
{
    internal sealed class McpDiscovery
    {
        public int Pid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string PipeName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Token { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string PluginVersion { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Product { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// The name says UTC, but the setter accepts any DateTime and neither converts it nor
        /// checks its Kind.
        /// </summary>
        public System.DateTime StartedUtc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int Protocol { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
