/*
 * Groups two stateless static classes of profile-slice arithmetic. ProfileSliceAnchorPolicy takes
 * a profile view's origin X, width, start and end, plus a window's start and end.
 * ProfileSliceShiftPolicy picks a shift and returns it paired with a ProfileShiftSource. Every
 * input arrives as a parameter, so no result depends on stored state.
 */
namespace JalraTix.Tool {

    /// <summary>Horizontal placement of a profile slice within a profile view.</summary>
    internal static class ProfileSliceAnchorPolicy {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double StationX(double pvOriginX, double pvWidth, double pvStart, double pvEnd, double station) { return 0; }

        /// <summary>
        /// The reverse flag lets the same window and alignment values be judged for either station
        /// direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AtAlignmentStart(double winStart, double winEnd, double alignStart, double alignEnd, bool reverse) { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double AnchorCenterX(double pvOriginX, double pvWidth, double pvStart, double pvEnd, double winStart, double winEnd,
            bool reverse, double edgeLeft, double edgeRight, bool atAlignmentStart, double edgeReservePerSide, double sliceWidth) { return 0; }
    }

    /// <summary>Chooses the shift applied to a profile slice and where it came from.</summary>
    internal static class ProfileSliceShiftPolicy {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double SiblingShift(double siblingCx, double siblingNaturalCx) { return 0; }

        /// <summary>
        /// The result is a nullable tuple, so a caller must check HasValue before reading the pair;
        /// the input is any IEnumerable of (double, double) pairs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (double, double)? FirstSlice(System.Collections.Generic.IEnumerable<(double, double)> windows, bool reverse) { return null; }

        /// <summary>
        /// recordShift, siblingShift and computedAnchorCx are nullable and naturalCx is not, so
        /// naturalCx is the one input that always has a value; the returned tuple pairs the chosen
        /// shift with its ProfileShiftSource.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (double, ProfileShiftSource) Resolve(double? recordShift, double? siblingShift, double? computedAnchorCx, double naturalCx) { return default; }
    }
}
