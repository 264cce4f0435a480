/*
 * Holds one sheet's data as settable properties: identifiers, layout and title text, a state with
 * its reason and change time, tile and viewport references, an anchor point with maximum viewport
 * sizes, a checksum with its last sync time, and optional PDF placement. ComputeChecksum takes no
 * arguments and returns a string. HashField and its public TestApi_HashField counterpart share one
 * signature: they take a running long and a string value and return a long.
 */
using System;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    internal class SheetCoreRecord
    {
        public string SheetGuid { get; set; }
        public string ProjectGuid { get; set; }
        public string SheetType { get; set; }
        public string LayoutName { get; set; }
        public string LayoutGuid { get; set; }
        public string SheetNo { get; set; }
        public string SheetTitle { get; set; }
        public string SheetArea { get; set; }
        public string ScaleText { get; set; }
        public string State { get; set; }
        public string StateReason { get; set; }
        /// <summary>
        /// This and LastSyncTicks below are long tick counts, the same type as
        /// SheetIndexEntry.LastSyncTicks.
        /// </summary>
        public long   LastStateChangeTicks { get; set; }
        public string TileHandle { get; set; }
        public string TileHash { get; set; }
        public string ViewportHandle { get; set; }
        public string ViewportGuid { get; set; }
        public double AnchorBLX { get; set; }
        public double AnchorBLY { get; set; }
        public double MaxVpW { get; set; }
        public double MaxVpH { get; set; }
        public string Checksum { get; set; }
        public long   LastSyncTicks { get; set; }
        public int    Flags { get; set; }
        /// <summary>
        /// VpIndex and PdfPageNumber are nullable, so a record can leave them unset, which is
        /// distinct from zero.
        /// </summary>
        public int?   VpIndex { get; set; }
        public string ViewName { get; set; }
        public string PdfBundleId { get; set; }
        public int?   PdfPageNumber { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ComputeChecksum()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long TestApi_HashField(long h, string value)
        {
            return 0L;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static long HashField(long h, string value)
        {
            return 0L;
        }
    }
}
