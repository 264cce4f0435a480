using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Which of the rail's support viewports earn their keep, and why each verdict stands.
    /// </summary>
    internal static class SupportVpCarryPolicy
    {
        /// <summary>
        /// A fingerprint that survives a viewport being handed to a new drawing.
        ///
        /// The handle does not: it belongs to the database that minted it. What is left is what
        /// the support has always been written against, the name and the box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Fingerprint(string name, double x, double y, double w, double h,
            int scale, IReadOnlyList<(double X, double Y)> model, string election)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string N(double v) => null;

        /// <summary>
        /// The name in a warning, cut to what is shown. The fingerprint itself stays whole.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Short(string fingerprint) => null;

        /// <summary>
        /// A stamp that belongs to the set of viewports, by name, box and ownership.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Stamp(IEnumerable<(string Name, string Box, bool Own)> viewports)
            => null;

        /// <summary>
        /// NoInlining keeps each marked member a call of its own, so the JIT never folds its body
        /// into a caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Hex(string text, int bytes) => null;

        /// <summary>
        /// What the stand does with each standing support.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (List<string> Carry, List<string> Owns, List<string> Gone) Plan(
            IReadOnlyDictionary<string, string> control,
            IReadOnlyDictionary<string, string> held,
            ICollection<string> standing,
            ICollection<string> own)
            => (null, null, null);

        /// <summary>
        /// The @ only escapes the identifier; the parameter is still named set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Has(ICollection<string> @set, string n) => true;
    }
}
