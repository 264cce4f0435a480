/*
 * Lifts four plan-duplicate records out of the drawing and puts them back. Take reads them, blanks
 * each non-empty one and returns the values. Restore writes back only the values that were
 * non-empty, so Take's tuple must be passed to Restore once the work in between is done.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// One-shot plan-paste fix source state. Capture before the scan, restore
// after, so the scan never sees these records.
internal static class PlanDupPreStore
{
    internal static (string cirH, string cirCc, string cirCloseGrips, string cirBreakpoint) Take(Database db, Transaction tr)
    {
        // A null read becomes empty, so the length checks below and Restore's emptiness test treat
        // a missing record and a blank one alike.
        string cirH          = RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_H") ?? string.Empty;
        string cirCc         = RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CI_CHECK") ?? string.Empty;
        string cirCloseGrips = RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_CLOSE_GRIPS") ?? string.Empty;
        string cirBreakpoint = RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_BREAKPOINT") ?? string.Empty;
        // Only records holding text are blanked, so an already empty record is not rewritten.
        if (cirH.Length              > 0) RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_H", string.Empty);
        if (cirCc.Length             > 0) RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CI_CHECK", string.Empty);
        if (cirCloseGrips.Length     > 0) RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_CLOSE_GRIPS", string.Empty);
        if (cirBreakpoint.Length     > 0) RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_BREAKPOINT", string.Empty);
        return (cirH, cirCc, cirCloseGrips, cirBreakpoint);
    }

    internal static void Restore(Database db, Transaction tr,
        (string cirH, string cirCc, string cirCloseGrips, string cirBreakpoint) s)
    {
        // Empty tuple slots are skipped, matching Take, which left those records untouched.
        if (!string.IsNullOrEmpty(s.cirH))          RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_H", s.cirH);
        if (!string.IsNullOrEmpty(s.cirCc))         RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CI_CHECK", s.cirCc);
        if (!string.IsNullOrEmpty(s.cirCloseGrips)) RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_CLOSE_GRIPS", s.cirCloseGrips);
        if (!string.IsNullOrEmpty(s.cirBreakpoint)) RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PLAN_DUP_CIR_BREAKPOINT", s.cirBreakpoint);
    }
}
