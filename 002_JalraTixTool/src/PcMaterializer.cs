using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Turns a project control definition into drawing ink. Sheets are grouped into files, and each
    /// file gets its own layers and colour.
    /// </summary>
    internal static class PcMaterializer
    {
        // Not a GUID. The designer must be able to read the list box and know which
        // definition produced a tile.
        internal const string DisplaySourceName = "PROJECT CONTROL";

        // One ACI per file, cycled, so files can be told apart at a glance.
        internal static readonly short[] FileColorCycle = { 1, 3, 5, 2, 30, 210, 92, 12 };

        /// <summary>
        /// Same 0..1 scale as TileRegionOverlapFraction, where 1.0 is fully inside. At 0.75, three
        /// quarters of a tile's area must lie inside, so a tile with 0.7 inside falls short.
        /// </summary>
        internal const double RegionMembershipMinOverlap = 0.75;

        /// <summary>
        /// FileColorCycle has eight entries, so cycling makes ordinals 0 and 8 share ACI 1, and
        /// ordinals 1 and 9 share ACI 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short FileColor(int fileOrdinal)
        {
            return 0;
        }

        // A visible ghost must not read as a project-control file.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short GhostColorFor(
            System.Collections.Generic.Dictionary<string, int> regionBySheetId,
            string sheetId, int fileOrdinal)
        {
            return 0;
        }

        // Group name for a file.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FileGroupName(int fileIndex)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<List<MasterTile>> GroupSheets(ProjectControlDefinition pc)
        {
            return null;
        }

        // Trailing integer of a sheet number.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int TrailingNumber(string sheetNo) { return 0; }

        // Whether GroupSheets ordered the tiles by station.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OrdersByStation(ProjectControlDefinition pc)
        {
            return true;
        }

        // The SHEET count, which is not the tile count when a sheet tiles.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DistinctSheetCount(ProjectControlDefinition pc)
        {
            return 0;
        }

        // Slots that carry MORE than one tile.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<List<MasterTile>> DuplicateSheetSlots(IEnumerable<MasterTile> tiles)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PointInPolygonFlat(double px, double py, double[] verts)
        {
            return true;
        }

        // What fraction of this tile lies inside the region.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double TileMembershipFraction(MasterTile t, PcRegion reg) { return 0; }


        // What fraction of this TILE's area lies inside a REGION? 1.0 = fully
        // contained, 0.0 = disjoint.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double TileRegionOverlapFraction(double[] tileVerts, double[] regionVerts) { return 0; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PolygonAreaFlat(double[] verts) { return 0; }

        /// <summary>
        /// The sign carries the winding, which the plain area drops. ClipPolygonByConvexFlat needs
        /// a counter-clockwise convex clip ring. With a clockwise or concave ring,
        /// Sutherland-Hodgman gives a wrong result rather than an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double SignedAreaFlat(double[] verts) { return 0; }

        // Sutherland-Hodgman: SUBJECT polygon clipped to a CONVEX
        // counter-clockwise CLIP polygon.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double[] ClipPolygonByConvexFlat(double[] subject, double[] clip) { return null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RegionAssignment AssignRegions(
            ProjectControlDefinition pc, List<List<MasterTile>> sheets)
        {
            return null;
        }

        // One sector per authored alignment sheet.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (List<PcRegion> sectors, int[] sectorOf) SynthesizeAlignmentSectors(
            List<List<MasterTile>> sheets)
        {
            return (null, null);
        }

        // Real sector polygons when authored; otherwise synthesized per-alignment sectors.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (List<PcRegion> sectors, int[] sectorOf) ResolveSectors(
            ProjectControlDefinition pc, List<List<MasterTile>> sheets)
        {
            return (null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasSectors(ProjectControlDefinition pc)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FileIndexOf(int sheetOrdinal, int sheetsPerFile)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FileCount(int sheetCount, int sheetsPerFile)
        {
            return 0;
        }

        // Whether the subsets are a display snapshot rather than authored geometry.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDisplaySnapshot(List<SubsetEntry> subsets)
        {
            return true;
        }

        // Draw a SNAPSHOT of a definition as INK, on layers named for the file.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Materialize(ProjectDefinition def)
        {
            return 0;
        }

        /// <summary>
        /// Both members count sheets by ordinal. They therefore follow the order of the sheet list
        /// handed to AssignRegions.
        /// </summary>
        internal sealed class RegionAssignment
        {
            public int[] RegionOrdinalPerSheet;
            public List<int> UnresolvedSheetOrdinals;
        }
    }
}
