/*
 * Plain data holders describe tiles from two sides, a source record and local facts, plus the
 * structures that relate them. A delta pairs a change kind with the source and local tile it
 * concerns, and a link ties a local tile GUID to a source key with a last sync tick count. The
 * classes hold no logic and share no state. A static convention class fixes the exact record
 * version and its prefix.
 */
namespace JalraTix.Tool
{
    /// <summary>
    /// Source-side description of one tile: sheet identity and scale, placement geometry with a
    /// rotation, a flat vertex array, stamp size, and the alignment name, GUID and station range it
    /// covers.
    /// </summary>
    internal sealed class SourceTileRecord
    {
        public string SheetId { get; set; }
        public string SheetNo { get; set; }
        public int Scale { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double StampWidth { get; set; }
        public double StampHeight { get; set; }
        public double RotationRadians { get; set; }
        public bool RotationFolded { get; set; }
        public double[] Vertices { get; set; }
        public int OrderMarkVertexCount { get; set; }
        public double OrderMarkOffset { get; set; }
        public bool HandPlaced { get; set; }
        public double TwistAngle { get; set; }
        public string TileType { get; set; }
        public string Role { get; set; }
        public string ViewName { get; set; }
        public string AlignmentGuid { get; set; }
        public string AlignmentName { get; set; }
        public double StationStart { get; set; }
        public double StationEnd { get; set; }
        public double CorridorOffset { get; set; }
        public long RouteHandle { get; set; }
        public string SectorName { get; set; }
    }

    /// <summary>
    /// Local-side counterpart of a tile, keyed by its own GUID and handle string rather than
    /// alignment data; it shares the sheet, scale, center, size, rotation and vertex fields with
    /// the source record.
    /// </summary>
    internal sealed class LocalTileFacts
    {
        public string SheetId { get; set; }
        public string SheetNo { get; set; }
        public string TileGuid { get; set; }
        public string Role { get; set; }
        public bool IsProfile { get; set; }
        public int Scale { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double RotationRadians { get; set; }
        public bool RotationExact { get; set; }
        public bool HasStamp { get; set; }
        public double StampTwist { get; set; }
        public double[] Vertices { get; set; }
        public string Handle { get; set; }
    }

    internal static class LinkedTileEligibility
    {
        /// <summary>
        /// Always true: no local tile is ineligible for a bridge record.
        /// </summary>
        internal static bool IsEligible(LocalTileFacts f)
        {
            return true;
        }
    }

    /// <summary>
    /// Nothing here requires Source or Local to be set, so code reading a delta should check each
    /// for null before use.
    /// </summary>
    internal sealed class TileDelta
    {
        public LinkedTileDeltaKind Kind { get; set; }
        public SourceTileRecord Source { get; set; }
        public LocalTileFacts Local { get; set; }
        public bool IsMasterCopyCleanup { get; set; }
    }

    /// <summary>
    /// LastSyncTicks is a raw long, so its unit is fixed by whatever code writes it.
    /// </summary>
    internal sealed class LinkedTileLink
    {
        public string LocalTileGuid { get; set; }
        public string SourceKey { get; set; }
        public string SheetNo { get; set; }
        public string SectorName { get; set; }
        public long LastSyncTicks { get; set; }
        public string LabelHandle { get; set; }
    }

    internal static class TileRecordConvention
    {
        /// <summary>
        /// The prefix spells out the same version number as ExactVersion, so changing one without
        /// the other leaves them out of step.
        /// </summary>
        public const int ExactVersion = 2;
        public const string ExactPrefix = "v2|";

        public static bool IsExact(int recordVersion)
        {
            return true;
        }

        public static bool FingerprintIsExact(string fingerprint)
        {
            return true;
        }

        public static bool FingerprintEquals(
            string stored, string currentExact, string currentFolded)
        {
            return true;
        }

        public static string TwistField(double stampTwist)
        {
            return null;
        }

        public static double Folded(double exactRotation)
        {
            return 0;
        }

        public static double LiveInConvention(double liveExact, bool storedFolded)
        {
            return 0;
        }
    }
}
