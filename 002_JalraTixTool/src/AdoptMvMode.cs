using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool;

/// <summary>How the adopted shape should be built.</summary>
internal enum AdoptMvMode
{
    /// <summary>
    /// No member has an explicit value, so reordering changes the integer stored for each mode.
    /// </summary>
    SingleVp, PlanPlan, PlanProfile, PlanDuplicate, Unknown
}
