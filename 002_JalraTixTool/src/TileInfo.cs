/*
 * Immutable description of one tile: sheet id and name, 3D extents, rotation in radians both as
 * applied and raw, a true center, scale, corner points and two flags.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    internal readonly struct TileInfo
    {
        public readonly string SheetId;
        public readonly string SheetName;
        public readonly Extents3d Ext;
        public readonly double RotationRadians;
        public readonly double RawRotationRadians;
        public readonly Point2d TrueCenter;
        public readonly int Scale;
        public readonly Point2d[] Corners;
        public readonly bool IsForeign;
        public readonly bool IsOneOrder;
 
        /// <summary>
        /// Only the id, name and extents are required. An omitted rawRotationRadians arrives as
        /// NaN, which is distinct from an explicit 0, and an omitted trueCenter arrives as null.
        /// </summary>
        public TileInfo(string sheetId, string sheetName, Extents3d ext, double rotationRadians = 0, Point2d? trueCenter = null, int scale = 0, double rawRotationRadians = double.NaN, Point2d[] corners = null, bool isForeign = false, bool isOneOrder = false)
        {
        }
    }
}
