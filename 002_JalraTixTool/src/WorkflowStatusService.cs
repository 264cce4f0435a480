using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool;

/// <summary>Single reader of workflow state for the start-status card.</summary>
internal sealed class WorkflowStatusService : IWorkflowStatusService
{
}
