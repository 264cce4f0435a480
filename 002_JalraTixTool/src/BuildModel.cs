/*
 * Holds the outcome of deriving a coverage span: whether it succeeded, Full or Custom mode, the
 * start and end, tile counts, a candidate and the reason in Why.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using AcadArc = Autodesk.AutoCAD.DatabaseServices.Arc;
using AcadDb = Autodesk.AutoCAD.DatabaseServices;
using AcadLine = Autodesk.AutoCAD.DatabaseServices.Line;
using AcadPt = Autodesk.AutoCAD.Geometry.Point3d;
using AcadPt2 = Autodesk.AutoCAD.Geometry.Point2d;
using AcadVec = Autodesk.AutoCAD.Geometry.Vector3d;

namespace JalraTix.Tool;

internal struct CoverageDerivation
{
    public bool Ok;
    public CoverageMode Mode;
    public double Start;
    public double End;
    public int LiveTiles;
    public int GeneratedTiles;
    public string Candidate;
    /// <summary>
    /// Each pair is one run, held as a start and an end value.
    /// </summary>
    public List<(double, double)> Runs;
    public string Why;
}

internal enum CoverageMode { Full, Custom }
