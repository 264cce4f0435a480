/*
 * Reads and saves naming settings for a drawing: prefix, separator and sheet name, plus read-only
 * view format, view mode, duplicate-viewport titles by slot and a plan-profile title. Every call
 * runs in the caller's transaction. As shown, the readers return null and the savers store
 * nothing, so callers must fall back on their own defaults.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    internal static class MvNamingStore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPrefix(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadSeparator(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SavePrefix(Database db, Transaction tr, string prefix) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveSeparator(Database db, Transaction tr, string separator) { }

        /// <summary>
        /// This reader and the three after it have no matching Save method in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadViewFormat(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadViewMode(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadDupVpTitle(Database db, Transaction tr, int slot) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPpProfileTitle(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadSheetName(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveSheetName(Database db, Transaction tr, string sheetName) { }

    }
}
