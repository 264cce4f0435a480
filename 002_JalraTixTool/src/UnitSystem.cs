using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using AcColor = Autodesk.AutoCAD.Colors.Color;

// AutoCAD .NET shadows these BCL types in JalraTix.Tool.
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using AppException = System.Exception;
using Exception = System.Exception;
using Math = System.Math;
using TextHorizontalMode = Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode;
using TextVerticalMode = Autodesk.AutoCAD.DatabaseServices.TextVerticalMode;
using TypedValue = Autodesk.AutoCAD.DatabaseServices.TypedValue;

namespace JalraTix.Tool;

/// <summary>String conversion of the unit system for NOD storage.</summary>
internal static class UnitSystemSerde
{
}

/// <summary>Paper-space measurement helpers per unit system.</summary>
internal static class Measurements
{
}

/// <summary>Scale ladder and unit-factor helpers.</summary>
internal static class ScaleResolver
{
}
