/*
 * Gathers the per-drawing link metadata calls: source kind, subset id, file index, source
 * modification ticks, source fingerprint, page-setup stamp, and per-tile link records keyed by a
 * local tile GUID. Every method takes the caller's Database and open Transaction, so its reads and
 * writes commit or abort with that transaction. As shown, the readers return null, 0 or 0L,
 * IsProjectLinked returns true, ReadAllLinks returns null, and the writers and RemoveLink leave
 * the drawing unchanged.
 */
using System.Collections.Generic;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;
using ACadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// NOD store for project-link metadata.
    /// </summary>
    internal static class LinkedTileStore
    {
        /// <summary>
        /// Links live under "JALRATIX_LINKED_TILES" with the member prefix "LINK_". No reserved
        /// keys are passed, so the reserved-key list is empty.
        /// </summary>
        private static readonly NodKeyedCollection Links = new NodKeyedCollection(
            "JALRATIX_LINKED_TILES",
            "LINK_");

        /// <summary>
        /// NoInlining keeps the JIT from folding these small bodies into their callers, so each
        /// call stays a real call to this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? ReadSourceKind(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? ReadSubsetId(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ReadFileIndex(Database db, Transaction tr)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long ReadSourceMtimeTicks(Database db, Transaction tr)
        {
            return 0L;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? ReadSourceFingerprint(Database db, Transaction tr) => null;

        /// <summary>
        /// Returns true as shown, so callers that gate link-dependent work on this check always go
        /// ahead with that work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsProjectLinked(Database db, Transaction tr)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteSubscription(Database db, Transaction tr, string? subsetId, int fileIndex)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteSyncBaseline(Database db, Transaction tr, long jsonMtimeTicks, string? sliceFingerprint)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? ReadPageSetupStamp(Database db, Transaction tr) =>
            null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WritePageSetupStamp(Database db, Transaction tr, string? stamp)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLink(Database db, Transaction tr, LinkedTileLink link)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LinkedTileLink? ReadLink(Database db, Transaction tr, string localTileGuid)
        {
            return null;
        }

        /// <summary>
        /// Callers that iterate the result must check it for null first, because this method
        /// returns null as shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<LinkedTileLink> ReadAllLinks(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveLink(Database db, Transaction tr, string localTileGuid)
        {
        }

        /// <summary>
        /// Takes both a sheet id and a sheet number, and either may be null; as shown the result is
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? SectorNameForSheet(Database db, Transaction tr, string? sheetId, string? sheetNo)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LinkedTileLink? Parse(string localTileGuid, string raw)
        {
            return null;
        }
    }

}
