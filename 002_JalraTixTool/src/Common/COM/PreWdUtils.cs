using System.Text.Json;

namespace Common.COM
{
    /// <summary>The shared build settings sidecar beside a project file, read and written under the drawing lock.</summary>
    internal static class PreWdUtils
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string SidecarPathFor(string dstPath) => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static T ReadLocked<T>(string path) => default;

        /// <summary>False when the lock times out.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool WriteLocked<T>(string path, T value, JsonSerializerOptions options) => false;
    }
}
