/*
 * Declares OverviewAsk, the flag passed to IBuildDecisions.GetOverviewElection that says whether
 * an overview was Rendered or NotRendered.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadLayout = Autodesk.AutoCAD.DatabaseServices.Layout;
using AcadLay = Autodesk.AutoCAD.DatabaseServices.LayoutManager;
using AcadPt = Autodesk.AutoCAD.Geometry.Point3d;
using AcadPt2 = Autodesk.AutoCAD.Geometry.Point2d;
using AcadVec2 = Autodesk.AutoCAD.Geometry.Vector2d;
using AcadVec3 = Autodesk.AutoCAD.Geometry.Vector3d;

namespace JalraTix.Tool;

/// <summary>
/// Rendered is the default value, 0.
/// </summary>
internal enum OverviewAsk { Rendered, NotRendered }
