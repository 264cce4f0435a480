using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool;

/// <summary>
/// Severity classification for viewport drift detection.
/// </summary>
internal enum DriftSeverity
{
    None,        // No change detected
    /// <summary>
    /// Example: on a 100-unit width, a 0.05-unit change is 0.05%, which is Negligible, while a
    /// 5-unit change is 5%, which is Major.
    /// </summary>
    Negligible,  // < 0.1% change - likely floating point noise
    Minor,       // 0.1% - 1% change - may be intentional user adjustment
    Major,       // 1% - 10% change - significant modification
    Corruption   // > 10% change or structural XData damage - needs attention
}
