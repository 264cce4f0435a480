/*
 * Keeps one IBuildDecisions slot per thread and exposes it through static members. Scope takes a
 * decisions object and hands back an IDisposable. ResolveOverview turns an OverviewAsk, a default
 * number and title, and a set of detail numbers into an OverviewElection. PopScope is a private
 * disposable that holds a single Action.
 */
namespace JalraTix.Tool {
    /// <summary>
    /// Access point for the active <see cref="IBuildDecisions"/> of the current thread.
    /// </summary>
    internal static class BuildDecisions {
        /// <summary>
        /// ThreadStatic gives every thread its own copy of this field, and each copy starts as
        /// null; a value set on one thread is not seen by work that later runs on another thread.
        /// </summary>
        [System.ThreadStatic]
        private static IBuildDecisions _scoped;

        internal static IBuildDecisions Current {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default; }
        }

        internal static bool HasScope {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
        }

        /// <summary>
        /// The return type is IDisposable, so a caller can write using around a Scope call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.IDisposable Scope(IBuildDecisions decisions) { return default; }

        /// <summary>
        /// defaultCreate, electionDb and offerOrientation are optional, with defaults false, null
        /// and true; C# compiles these defaults into each call site, so changing one here needs its
        /// callers rebuilt.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static OverviewElection ResolveOverview(OverviewAsk ask, string defaultNumber, string defaultTitle,
            System.Collections.Generic.ISet<string> detailNumbers, bool defaultCreate = false,
            Autodesk.AutoCAD.DatabaseServices.Database electionDb = null, bool offerOrientation = true) { return default; }

        /// <summary>
        /// Private to BuildDecisions, so outside code can reach an instance only through an
        /// IDisposable reference.
        /// </summary>
        private sealed class PopScope : System.IDisposable {
            /// <summary>
            /// Not readonly, so it can be reassigned after construction; it is null on a new
            /// instance until something assigns it.
            /// </summary>
            private System.Action _pop;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal PopScope(System.Action pop) { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Dispose() { }
        }
    }
}
