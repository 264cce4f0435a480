/*
 * Declares the conversion layer between the legacy SheetIndexEntry and SheetCoreRecord. FromLegacy
 * builds a record from an entry for a given SheetType, ToLegacy takes a record and yields an
 * entry, and DetectMismatch takes one of each and returns a string. Every method is marked
 * NoInlining, so the JIT keeps each one as its own call.
 */
using System.Runtime.CompilerServices;
using SysRegex = System.Text.RegularExpressions.Regex;

namespace JalraTix.Tool
{
    internal static class SheetCoreAdapter
    {
        /// <summary>
        /// The projectGuid parameter defaults to null. SheetCoreStore's fallback loaders call this
        /// without one, passing SheetType.PLN for plan entries and SheetType.MVD for MV entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SheetCoreRecord FromLegacy(SheetIndexEntry entry, SheetType sheetType, string projectGuid = null)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SheetIndexEntry ToLegacy(SheetCoreRecord record)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DeriveState(SheetIndexEntry entry)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DeriveStateReason(SheetIndexEntry entry)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DetectMismatch(SheetCoreRecord core, SheetIndexEntry legacy)
        {
            return null;
        }

        // Статический helper для строк
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool StringMatch(string a, string b)
        {
            return true;
        }
    }
}
