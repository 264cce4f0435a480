/*
 * Holds plain data for sheet tiles, tile geometry, manifest bookkeeping, topology change tallies,
 * neighbouring sheets and sheet metadata. The types don't call one another. The only logic derives
 * values: bounds and size from a tile's vertex list, bit tests on manifest flags, a change test
 * over three counters, and the number after the colon in a scale string.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using JalraTix;

namespace JalraTix.Tool
{
    internal class SubsetTileRecord
    {
        public string SheetId { get; set; }
        public string SheetNo { get; set; }
        public string Prefix { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double RotationRadians { get; set; }
        /// <summary>
        /// Defaults to true, so a record built without setting it reports its rotation as exact.
        /// </summary>
        public bool RotationExact { get; set; } = true;
        public double Twist { get; set; }
        public int Scale { get; set; }
        public double[] Vertices { get; set; }
        public string SourceFile { get; set; }
    }

    internal class TileTopology
    {
        public string SheetId { get; set; }
        public string SheetName { get; set; }
        public List<Autodesk.AutoCAD.Geometry.Point2d> Vertices { get; set; }
        public Autodesk.AutoCAD.Geometry.Point2d TrueCenter { get; set; }
        public double RotationRadians { get; set; }
        public int SequenceNumber { get; set; }
        public string GeometryHash { get; set; }

        public string TileId { get; set; }

        /// <summary>
        /// Axis-aligned box over every vertex, recomputed on each read. For a rotated tile it
        /// encloses the turned outline. Example: vertices (0,0), (4,1) and (3,5) give min (0,0) and
        /// max (4,5).
        /// </summary>
        public (Autodesk.AutoCAD.Geometry.Point2d min, Autodesk.AutoCAD.Geometry.Point2d max) Bounds
        {
            get
            {
                // A null or empty vertex list yields a zero box at the origin instead of letting
                // Min/Max throw on an empty sequence.
                if (Vertices == null || Vertices.Count == 0)
                    return (new Autodesk.AutoCAD.Geometry.Point2d(0, 0), new Autodesk.AutoCAD.Geometry.Point2d(0, 0));
                double minX = Vertices.Min(v => v.X);
                double minY = Vertices.Min(v => v.Y);
                double maxX = Vertices.Max(v => v.X);
                double maxY = Vertices.Max(v => v.Y);
                return (new Autodesk.AutoCAD.Geometry.Point2d(minX, minY), new Autodesk.AutoCAD.Geometry.Point2d(maxX, maxY));
            }
        }

        public (Autodesk.AutoCAD.Geometry.Point2d min, Autodesk.AutoCAD.Geometry.Point2d max) GetExtents()
        {
            return Bounds;
        }

        /// <summary>
        /// Derived from Bounds, so the vertices above give (4, 5), and an empty tile gives (0, 0).
        /// </summary>
        public (double width, double height) GetSize()
        {
            var b = Bounds;
            return (b.max.X - b.min.X, b.max.Y - b.min.Y);
        }
    }

    internal class ManifestEntry
    {
        public string SheetId { get; set; }
        public string SheetNo { get; set; }
        public string LayoutName { get; set; }
        public string TileHandle { get; set; }
        public string ViewportHandle { get; set; }
        public string LastTileHash { get; set; }
        public long LastSyncTicks { get; set; }
        public int Flags { get; set; }
        
        public double AnchorBLX { get; set; }
        public double AnchorBLY { get; set; }
        public double MaxVpW { get; set; }
        public double MaxVpH { get; set; }
        
        /// <summary>
        /// Flags is a bit field, so values combine: Flags = 6 makes both HasMissingTile and
        /// HasMissingViewport true.
        /// </summary>
        public const int FLAG_MISSING_TILE = 2;
        public const int FLAG_MISSING_VIEWPORT = 4;
        
        public bool HasMissingTile => (Flags & FLAG_MISSING_TILE) != 0;
        public bool HasMissingViewport => (Flags & FLAG_MISSING_VIEWPORT) != 0;
    }

    internal class TopologyChanges
    {
        public int ModifiedCount { get; set; }
        public int MissingCount { get; set; }
        public int NewCount { get; set; }
        public List<string> ModifiedTiles { get; set; } = new List<string>();
        public List<string> MissingTiles { get; set; } = new List<string>();
        public List<string> NewTiles { get; set; } = new List<string>();

        /// <summary>
        /// Reads only the three counters. The name lists don't affect the result, so the counts
        /// must be kept in step with them.
        /// </summary>
        public bool HasChanges => ModifiedCount > 0 || MissingCount > 0 || NewCount > 0;
    }

    /// <summary>
    /// Being a struct, a NeighborInfo is copied on assignment, so changing a copy leaves the
    /// original unchanged.
    /// </summary>
    internal struct NeighborInfo
    {
        public string TopSheet { get; set; }
        public string BottomSheet { get; set; }
        public string LeftSheet { get; set; }
        public string RightSheet { get; set; }

        /// <summary>
        /// A name that is only whitespace counts as no neighbour on that side.
        /// </summary>
        public bool HasTop => !string.IsNullOrWhiteSpace(TopSheet);
        public bool HasBottom => !string.IsNullOrWhiteSpace(BottomSheet);
        public bool HasLeft => !string.IsNullOrWhiteSpace(LeftSheet);
        public bool HasRight => !string.IsNullOrWhiteSpace(RightSheet);
    }

    internal class SheetData
    {
        public string SheetNumber { get; set; }
        public string SheetName { get; set; }
        public string SheetTitle { get; set; }
        public string SheetArea { get; set; }
        public string Scale { get; set; }
        public bool IsOverview { get; set; } = false;

        /// <summary>
        /// Returns the part after the single colon, e.g. "1:50" gives 50 and "2:100" gives 100,
        /// since the left side is ignored. Null, empty, "50", "1:50:2" or "1:x" all give 0.
        /// </summary>
        public int GetScaleNumber()
        {
            if (string.IsNullOrEmpty(Scale))
                return 0;

            var parts = Scale.Split(':');
            if (parts.Length == 2 && int.TryParse(parts[1], out int scaleNum))
                return scaleNum;

            return 0;
        }
    }
}
