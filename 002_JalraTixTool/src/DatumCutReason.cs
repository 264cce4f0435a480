using Autodesk.AutoCAD.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcadArc = Autodesk.AutoCAD.DatabaseServices.Arc;
using AcadDb = Autodesk.AutoCAD.DatabaseServices;
using AcadLayout = Autodesk.AutoCAD.DatabaseServices.Layout;
using AcadLine = Autodesk.AutoCAD.DatabaseServices.Line;
using AcadPt = Autodesk.AutoCAD.Geometry.Point3d;
using AcadPt2 = Autodesk.AutoCAD.Geometry.Point2d;
using AcadVec = Autodesk.AutoCAD.Geometry.Vector3d;

namespace JalraTix.Tool;

/// <summary>
/// Why a datum is where it is.
/// </summary>
internal enum DatumCutReason
{
    /// <summary>
    /// WindowStart is 0, so it is also the value of any DatumCutReason that is never assigned.
    /// </summary>
    WindowStart,      // first datum in the window — start-aligned, #1
    GradeBreak,       // VertexType.Pi or Pvi
    User,             // explicit --cut station
    RoundStation,     // --every interval landed here (old Pi-preference could snap a hair early)
    MarginShifted,    // a cut was pushed off a bridge or embankment
    Reach,            // SynthesizeReachCut ran at least once
    Forced,           // the girder-supports-forbid fallback injected this datum (vertical cut)
    ContentEnds,
    Matchline,
    Potential,
}
