/*
 * Groups a coordinate precision and two drift thresholds, minor and major, as plain mutable
 * fields. The static ForFeet, ForMeters and ForMillimeters properties each return a separate copy
 * of the struct.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    internal struct HashToleranceConfig
    {
        public double CoordinatePrecision;

        public double MinorDriftThreshold;

        public double MajorDriftThreshold;

        public static HashToleranceConfig ForFeet { get { return default(HashToleranceConfig); } }

        public static HashToleranceConfig ForMeters { get { return default(HashToleranceConfig); } }

        public static HashToleranceConfig ForMillimeters { get { return default(HashToleranceConfig); } }
    }
}
