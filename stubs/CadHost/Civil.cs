// Stand-in for the civil host's Autodesk.Civil.* and Autodesk.Aec.* API: only what the plug-in calls.
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A horizontal alignment whose geometry is a polyline path, stationed from its start.</summary>
    public class Alignment : Entity
    {
        public string Name { get; set; } = "";
        public double StartingStation { get; set; }
        public Polyline Path { get; } = new Polyline();

        /// <summary>Station and offset (positive to the right) of a point projected on the path;
        /// a point that projects before the start or past the end is not on the alignment.</summary>
        public void StationOffset(double easting, double northing, ref double station, ref double offset)
        {
            var pts = Path.Segments;
            if (pts.Count < 2) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput);
            double best = double.MaxValue, along = 0, beyond = 0;
            for (int i = 1; i < pts.Count; i++)
            {
                Point2d a = pts[i - 1], b = pts[i];
                double len = Polyline.Distance(a, b);
                if (len == 0) continue;
                double ux = (b.X - a.X) / len, uy = (b.Y - a.Y) / len;
                double t = (easting - a.X) * ux + (northing - a.Y) * uy;
                double tc = Math.Max(0, Math.Min(len, t));
                double dist = Polyline.Distance(new Point2d(a.X + ux * tc, a.Y + uy * tc), new Point2d(easting, northing));
                if (dist < best)
                {
                    best = dist;
                    station = StartingStation + along + tc;
                    offset = (easting - a.X) * uy - (northing - a.Y) * ux;
                    beyond = i == 1 && t < 0 ? -t : i == pts.Count - 1 && t > len ? t - len : 0;
                }
                along += len;
            }
            if (beyond > 1e-9) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "The point is not within the alignment's station range.");
        }
    }

    public class ProfileView : Entity { }
}

namespace Autodesk.Civil.ApplicationServices
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.Civil
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.Aec.DatabaseServices
{
    internal static class NamespacePlaceholder { }
}
