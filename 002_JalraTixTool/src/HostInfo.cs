/*
 * Gives static string members describing the host application: a year for a major and minor
 * release number, release, year and product properties, and two describe methods. NoInlining keeps
 * each marked method a separate call that the JIT does not fold into callers.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    internal static class HostInfo
    {
        private static string _product;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string YearFor(int major, int minor) => null;

        internal static string Release => null;

        internal static string Year => null;

        internal static string Product => null;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Describe() => null;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string DescribeForUsers() => null;
    }
}
