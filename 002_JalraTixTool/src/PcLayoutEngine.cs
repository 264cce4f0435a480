/*
 * Plain property-bag types for plot page setup, viewport extents, sector starts, region overrides,
 * regions, keymaps and master tiling, each initialized to fixed defaults so a new instance is
 * usable before any field is set.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>
    /// Plot settings default to standard-scale, centered plotting with lineweights, and the scale
    /// numerator and denominator both start at zero, so they give no usable ratio until assigned.
    /// </summary>
    internal class PcPageSetup
    {
        public string Device { get; set; } = "";
        public string Media { get; set; } = "";
        public string StyleSheet { get; set; } = "";
        public int Rotation { get; set; } = 0;
        public int PlotType { get; set; } = 0;
        public int PaperUnits { get; set; } = 0;
        public bool UseStandardScale { get; set; } = true;
        public int StdScaleType { get; set; } = 0;
        public double ScaleNumerator { get; set; } = 0;
        public double ScaleDenominator { get; set; } = 0;
        public bool PlotCentered { get; set; } = true;
        public double OriginX { get; set; } = 0;
        public double OriginY { get; set; } = 0;
        public bool PlotLineweights { get; set; } = true;
    }

    /// <summary>
    /// The rectangle is a minimum corner plus a size, so the far corner is MinX + Width, MinY +
    /// Height; with MinX 10 and Width 5 the right edge is 15.
    /// </summary>
    internal class PcVpMax
    {
        public double MinX { get; set; } = 0;
        public double MinY { get; set; } = 0;
        public double Width { get; set; } = 0;
        public double Height { get; set; } = 0;
    }

    internal class PcSectorStart
    {
        public string SectorId { get; set; } = "";
        public string Suffix { get; set; } = "";

        /// <summary>One start per region, for a control with no starts of its own.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<PcSectorStart> Defaults(int regionCount) => null;
    }

    internal class PcRegionOverride
    {
        public string SheetId { get; set; } = "";
        public string RegionId { get; set; } = "";
    }

    /// <summary>
    /// Named values for a sector's source, so callers compare against these constants rather than
    /// retyping the strings.
    /// </summary>
    internal static class PcSectorSources
    {
        public const string Drawn = "Drawn";
        public const string Alignment = "Alignment";
    }

    internal class PcRegion
    {
        public string RegionId { get; set; } = "";
        public string Name { get; set; } = "";
        public int Ordinal { get; set; } = 0;
        /// <summary>
        /// Starts as an empty array rather than null, so Length can be read without a null check.
        /// </summary>
        public double[] Vertices { get; set; } = new double[0];
    }

    /// <summary>
    /// A new keymap takes slot 1, the "Regions" source and the "Infer" twist mode with a zero twist
    /// angle.
    /// </summary>
    internal class PcKeymap
    {
        public int Slot { get; set; } = 1;
        public string Source { get; set; } = "Regions";
        public List<string> SubsetIds { get; set; } = new List<string>();
        public double[] Rect { get; set; } = new double[0];
        public string TwistMode { get; set; } = "Infer";
        public double TwistDeg { get; set; } = 0;
    }

    /// <summary>
    /// Overlap starts at 1 while the fingerprint, record version and tick stamp start empty or
    /// zero; Tiles and ProfileTiles are kept as separate lists, both created empty.
    /// </summary>
    internal class MasterTiling
    {
        public double Overlap { get; set; } = 1;
        public string TileFingerprint { get; set; } = "";
        public int TileRecordVersion { get; set; } = 0;
        public long ControlMtimeTicks { get; set; } = 0;
        public List<MasterTile> Tiles { get; set; } = new List<MasterTile>();
        public List<MasterTile> ProfileTiles { get; set; } = new List<MasterTile>();
    }
}
