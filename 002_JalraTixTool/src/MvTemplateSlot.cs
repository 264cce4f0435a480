/*
 * Holds the position, size, label text and optional label-block placement of one template viewport
 * tile as plain public fields with no logic of their own.
 */
using System;
using System.Linq;
using System.Text.Json;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace JalraTix.Tool;

/// <summary>Template-VP tile slot extracted from a sheet template.</summary>
internal class MvTemplateSlot {
	public int    Index;
	public double MinX, MinY;
	public double Width, Height;
	public double CenterX, CenterY;
	public string LabelText;
	/// <summary>
	/// These Point3d? fields start as null, so readers must check HasValue before using them.
	/// </summary>
	public Point3d? NaPosition;
	public Point3d? VlbPosition;
	public Point3d? PvlbPosition;
	public Point3d? VlbSourcePosition;
	public double VlbSourceScale;
	public double VlbSourceW;
	public double VlbSourceH;
}
