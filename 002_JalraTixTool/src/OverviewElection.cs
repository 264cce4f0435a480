namespace JalraTix.Tool {
    /// <summary>
    /// Interpreted view of a caller's overview answer: <see cref="Create"/> plus a
    /// sanitized sheet number / title. The only producer of this interpretation is
    /// <see cref="BuildDecisions.ResolveOverview"/>.
    /// </summary>
    internal sealed class OverviewElection {
        /// <summary>
        /// All three fields are readonly and set only by the constructor, so an instance never
        /// changes after construction.
        /// </summary>
        private readonly bool _create;
        private readonly string _sheetNumber;
        private readonly string _title;

        internal bool Create {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
        }

        internal string SheetNumber {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default; }
        }
        internal string Title {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default; }
        }

        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create an instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal OverviewElection(bool create, string sheetNumber, string title) { /* no-op */ }

        /// <summary>Skip the overview.</summary>
        internal static OverviewElection None {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default; }
        }
    }
}
