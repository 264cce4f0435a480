using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadLayout = Autodesk.AutoCAD.DatabaseServices.Layout;
using AcadLay = Autodesk.AutoCAD.DatabaseServices.LayoutManager;
using AcadPt = Autodesk.AutoCAD.Geometry.Point3d;
using AcadPt2 = Autodesk.AutoCAD.Geometry.Point2d;
using AcadVec2 = Autodesk.AutoCAD.Geometry.Vector2d;
using AcadVec3 = Autodesk.AutoCAD.Geometry.Vector3d;

namespace JalraTix.Tool;

internal enum OverviewAsk { Rendered, NotRendered }

/// <summary>
/// As a record struct it compares by value over all three fields. The default has UseIt false,
/// Number 0 and Title null.
/// </summary>
internal record struct OverviewElection(bool UseIt, int Number, string Title);
