/*
 * Adds two extension methods on ModelUnit, ToNod and Label, that each turn a value into a string,
 * both kept out of JIT inlining; AdoptMvModeKey declares no members.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class AdoptMvModeKey
    {
    }

    internal static class ModelUnitSerde
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToNod(this ModelUnit u)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Label(this ModelUnit u)
        {
            return null;
        }
    }
}
