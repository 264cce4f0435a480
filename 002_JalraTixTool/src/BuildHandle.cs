/*
 * Contracts through which a build reaches its environment: the host supplies the database, target
 * path, log, editor availability, a lock and a cancel flag to poll via IsRequested, and the log
 * splits messages into info and warnings.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcadDb = Autodesk.AutoCAD.DatabaseServices;
using AcadDoc = Autodesk.AutoCAD.ApplicationServices.Document;
using AcadEd = Autodesk.AutoCAD.EditorInput.Editor;
using AcadLayout = Autodesk.AutoCAD.DatabaseServices.Layout;
using AcadLay = Autodesk.AutoCAD.DatabaseServices.LayoutManager;
using AcadPt2 = Autodesk.AutoCAD.Geometry.Point2d;
using AcadVec2 = Autodesk.AutoCAD.Geometry.Vector2d;
using AcadVec3 = Autodesk.AutoCAD.Geometry.Vector3d;
using AcadVp = Autodesk.AutoCAD.DatabaseServices.Viewport;
using WinApp = System.Windows.Forms.Application;

namespace JalraTix.Tool;

internal interface IBuildCancel { bool IsRequested { get; } }

internal interface IBuildHost
{
    Database Db { get; }
    string TargetPath { get; }
    IBuildLog Log { get; }
    bool HasEditor { get; }
    /// <summary>
    /// The lock comes back as an IDisposable, so callers scope it with using and release it by
    /// disposing.
    /// </summary>
    IDisposable Lock();
    IBuildCancel Cancel { get; }
}

internal interface IBuildLog
{
    void Info(string message);
    void Warn(string message);
}
