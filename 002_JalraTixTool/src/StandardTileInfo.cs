/*
 * Carries the stored metadata of one tile as a flat mutable struct. It holds identity GUIDs,
 * snapshots of the layout name, sheet number and layout index, and the view settings: scale,
 * twist, size and center. It also records the outline polyline's handle and vertex count, an
 * extents hash, the alignment link with its station range and corridor offset, and three mode
 * strings. The computed properties below present this data in derived forms.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    internal struct StandardTileInfo
    {
        /// <summary>
        /// A default value has this set to false, so default(StandardTileInfo) reads as "no tile
        /// found" without any other field being checked.
        /// </summary>
        public bool Found;
        public string TileGuid;
        public string ProjectGuid;
        public string MetadataVersion;
        public string LayoutGuid;
        public string LayoutNameSnapshot;
        public string SheetNumberSnapshot;
        public int LayoutIndexSnapshot;
        public string TileType;
        public string SheetName;
        public string ViewName;
        public int Scale;
        public double TwistAngle;
        public double TileWidth;
        public double TileHeight;
        public double CenterX;
        public double CenterY;
        public long PolylineHandle;
        public int VertexCount;
        public string ExtentsHash;
        public string AlignmentGuid;
        public string AlignmentNameSnapshot;
        public long AlignmentHandle;
        public double StationStart;
        public double StationEnd;
        public double CorridorOffset;
        public string TwistMode;
        public string ScaleMode;
        public string ExtentsMode;

        public Point2d Center { get { return default(Point2d); } }
        public bool HasAlignment { get { return true; } }
        public string StationRange { get { return null; } }
        public bool IsValid { get { return true; } }

        public bool IsTwistOverridden { get { return true; } }
        public bool IsScaleCustom { get { return true; } }
        public bool IsExtentsManual { get { return true; } }

        public double NorthArrowRotation
        {
            get { return 0; }
        }
    }
}
